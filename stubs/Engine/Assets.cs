// Stand-in for Unity's assets: ScriptableObject, Sprite, AudioClip, Texture2D, and Resources.Load over what the
// host registered (art that nobody registered comes back as a blank placeholder with that name).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Serializer.FillDefaults(so);
            return so;
        }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }
    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; } = new Rect(0, 0, 1, 1);
        /// <summary>A blank sprite: the art is not part of the scripts.</summary>
        public static Sprite Create(string name) => new Sprite { name = name };
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; } = 1f;
        /// <summary>A silent clip of the given length in seconds.</summary>
        public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
        internal static void Reset() => _assets.Clear();

        /// <summary>Host side: what Resources.Load(path) gives.</summary>
        public static void Register(string path, Object asset) => _assets[path] = asset;

        public static Object Load(string path) => _assets.TryGetValue(path, out var a) ? a : null;
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (_assets.TryGetValue(path, out var a))
            {
                if (type.IsInstanceOfType(a)) return a;
                if (a is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return null;
            }
            if (type == typeof(Sprite)) return Sprite.Create(path);
            if (type == typeof(AudioClip)) return AudioClip.Create(path, 1f);
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = path };
            return null;
        }
    }
}
