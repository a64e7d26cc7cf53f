// Stand-in for Unity: renderers, animator, particles, sound, time, log, attributes and the small
// types the interfaces name. Nothing is drawn; a sound is a line "[sound] <clip name>".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public bool flipX;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
    }

    /// <summary>Plays nothing: the stand-in draws nothing.</summary>
    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }

    /// <summary>Alive for main.duration seconds after it wakes.</summary>
    public class ParticleSystem : Component
    {
        [Serializable]
        public class MainModule
        {
            public float duration = 1f;
            public float startSize = 1f;
        }

        public MainModule main = new MainModule();
        double startedAt;

        internal override void Wake() { startedAt = Time.now; }

        public bool IsAlive() => Time.now < startedAt + main.duration - 1e-4;
    }

    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        double playedAt = double.NegativeInfinity;

        public void Play()
        {
            playedAt = Time.now;
            Console.WriteLine("[sound] " + clip.name);
        }

        /// <summary>Until the clip's length has passed.</summary>
        public bool isPlaying => clip != null && Time.now < playedAt + clip.length;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        internal static double now;

        public static float deltaTime { get; internal set; }
    }

    public enum LogType { Log }

    public static class Debug
    {
        /// <summary>Prints the message on its own line and raises Application.logMessageReceived.</summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
            Application.Raise(message?.ToString());
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Always false in this stub; Unity gives true while the game runs inside the editor.
        /// </summary>
        public static bool isEditor => false;

        /// <summary>
        /// The stack trace passed to listeners is always empty in this stub; Unity passes the trace
        /// of the logging call.
        /// </summary>
        internal static void Raise(string message) { logMessageReceived?.Invoke(message, "", LogType.Log); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute { }

    public struct Resolution { }

    public class AsyncOperation { }

    public class Texture : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}
