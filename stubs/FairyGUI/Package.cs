// Stand-in for FairyGUI's packages and panels. A package is a plain XML view under
// Resources/UI/<name>.xml: <package name="..."> with <component> items (controllers,
// transitions, buttons, texts, lists, loaders, graphs) and <sound> items.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public class UIPackage
    {
        static readonly Dictionary<string, UIPackage> packages = new Dictionary<string, UIPackage>();
        readonly Dictionary<string, XML> items = new Dictionary<string, XML>();
        public string name { get; private set; }

        /// <summary>Reads Resources/{assetPath}.xml once; later calls return the loaded package.</summary>
        public static UIPackage AddPackage(string assetPath)
        {
            string key = Path.GetFileName(assetPath);
            if (packages.TryGetValue(key, out UIPackage loaded)) return loaded;
            var xml = new XML(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", assetPath + ".xml")));
            var package = new UIPackage { name = xml.GetAttribute("name") };
            foreach (XML item in xml.Elements()) package.items[item.GetAttribute("name")] = item;
            return packages[key] = package;
        }

        public static GObject CreateObject(string pkgName, string resName) => packages[pkgName].CreateItem(resName);

        /// <summary>The asset of a "ui://Package/Item" address: a sound item gives an NAudioClip.</summary>
        public static object GetItemAssetByURL(string url)
        {
            string[] parts = url.Substring("ui://".Length).Split('/');
            XML item = packages[parts[0]].items[parts[1]];
            return item.name == "sound" ? new NAudioClip { name = parts[1] } : null;
        }

        internal GObject CreateItem(string resName)
        {
            string url = "ui://" + name + "/" + resName;
            XML item = items[resName];
            GComponent com = UIObjectFactory.extensions.TryGetValue(url, out Type type)
                ? (GComponent)Activator.CreateInstance(type)
                : new GComponent();
            com.name = resName;
            com.resourceURL = url;
            com.package = this;
            com.ConstructFromXML(item);
            return com;
        }
    }

    public static class UIObjectFactory
    {
        internal static readonly Dictionary<string, Type> extensions = new Dictionary<string, Type>();

        /// <summary>Objects made from that item are built as the given GComponent subclass.</summary>
        public static void SetPackageItemExtension(string url, Type type) => extensions[url] = type;
    }

    public class NAudioClip
    {
        public string name;
    }

    public static class UIConfig
    {
        public static NAudioClip buttonSound;
    }

    /// <summary>A view shown on a GameObject in the 3D scene.</summary>
    public class UIPanel : MonoBehaviour
    {
        GComponent view;
        public string packageName;
        public string componentName;
        public Container container { get; } = new Container();

        /// <summary>Built from packageName and componentName when first asked for.</summary>
        public GComponent ui => view ?? (view = UIPackage.CreateObject(packageName, componentName).asCom);
    }

    public class Container
    {
        public RenderMode renderMode;
        public Vector2 scale;
        public float rotationX;
    }
}

namespace FairyGUI.Utils
{
    /// <summary>An XML element, read with System.Xml.Linq.</summary>
    public class XML
    {
        readonly XElement element;

        public XML(string text) : this(XElement.Parse(text)) { }
        XML(XElement element) { this.element = element; }

        public string name => element.Name.LocalName;
        public string GetAttribute(string attrName) => element.Attribute(attrName)?.Value;
        public int GetAttributeInt(string attrName) => int.Parse(GetAttribute(attrName) ?? "0");
        public float GetAttributeFloat(string attrName) => float.Parse(GetAttribute(attrName) ?? "0", System.Globalization.CultureInfo.InvariantCulture);
        public IEnumerable<XML> Elements() => element.Elements().Select(e => new XML(e));
    }
}
