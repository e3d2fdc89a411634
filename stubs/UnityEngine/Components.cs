// Stand-in for Unity's built-in components. Physics objects hold values only: no simulation runs,
// AddForce keeps a velocity and contacts come from the host through SendMessage. Audio and
// particles keep their play state; nothing is heard or drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse, Acceleration }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePosition = 14,
        FreezeRotationX = 16,
        FreezeRotationZ = 64,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public bool freezeRotation { get; set; }

        /// <summary>Mass 1; Force and Acceleration act over one physics step of 0.02 s.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.Impulse ? force : force * 0.02f;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        /// <summary>A contact with the other object's collider at one point.</summary>
        public Collision(Collider other, Vector3 point)
        {
            collider = other;
            contacts = new[] { new ContactPoint { point = point } };
        }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public ContactPoint[] contacts { get; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The camera of the first live object tagged MainCamera.</summary>
        public static Camera main => EngineHost.objects.Where(o => o.tag == "MainCamera" && o)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    /// <summary>Nothing is heard: playing a clip writes its name as a line.</summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying => playing && clip != null;
        public void Pause() => playing = false;

        public void Play()
        {
            playing = true;
            if (clip != null) Console.WriteLine("[Audio] " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public enum RenderMode { WorldSpace }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public static class Application
    {
        /// <summary>Raises EngineHost.QuitRequested, which the host's loop reads.</summary>
        public static void Quit() => EngineHost.QuitRequested = true;
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.Events
{
    /// <summary>A zero-argument callback, as Unity's events take.</summary>
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    /// <summary>A UI text: only its string is kept.</summary>
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the current frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => EngineHost.pendingScene = sceneBuildIndex;
    }
}
