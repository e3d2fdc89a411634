// Stand-in for Unity's Resources and its asset types. Assets are files under Resources/ beside the
// program, named by path without extension: a TextAsset from .json, an AudioClip from .wav and a
// prefab GameObject from .prefab (plain text, one component a line, "Field=path,path" after the
// type name for a field of assets; an empty file is a blank object). A missing file gives null.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds of sound: the data bytes of a RIFF/WAVE file over its byte rate; 0 for an empty file.</summary>
        public float length { get; internal set; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type systemTypeInstance)
        {
            string bare = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (systemTypeInstance == typeof(TextAsset))
                return File.Exists(bare + ".json") ? new TextAsset { name = name, text = File.ReadAllText(bare + ".json") } : null;
            if (systemTypeInstance == typeof(AudioClip))
                return File.Exists(bare + ".wav") ? LoadClip(name, File.ReadAllBytes(bare + ".wav")) : null;
            if (systemTypeInstance == typeof(GameObject))
                return File.Exists(bare + ".prefab") ? LoadPrefab(name, File.ReadAllLines(bare + ".prefab")) : null;
            throw new ArgumentException("No asset kind for " + systemTypeInstance);
        }

        static AudioClip LoadClip(string name, byte[] data)
        {
            var clip = new AudioClip { name = name };
            if (data.Length >= 44 && System.Text.Encoding.ASCII.GetString(data, 0, 4) == "RIFF")
                clip.length = (data.Length - 44) / (float)BitConverter.ToInt32(data, 28);
            return clip;
        }

        static Type[] TypesOf(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        static GameObject LoadPrefab(string name, string[] lines)
        {
            var prefab = new GameObject(name, true);
            foreach (string[] words in lines.Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length > 0))
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(TypesOf)
                    .First(t => t.Name == words[0] && typeof(Component).IsAssignableFrom(t));
                Component component = prefab.AddComponent(type);
                foreach (string[] field in words.Skip(1).Select(w => w.Split('=', 2)))
                {
                    FieldInfo info = type.GetField(field[0]);
                    Type kind = info.FieldType.IsArray ? info.FieldType.GetElementType() : info.FieldType;
                    Object[] assets = field[1].Split(',').Select(p => Load(p, kind)).ToArray();
                    if (!info.FieldType.IsArray) { info.SetValue(component, assets[0]); continue; }
                    Array array = Array.CreateInstance(kind, assets.Length);
                    Array.Copy(assets, array, assets.Length);
                    info.SetValue(component, array);
                }
            }
            return prefab;
        }
    }
}
