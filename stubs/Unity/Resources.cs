// Stand-in for the Unity engine (UnityEngine): Resources and assets. Art is missing, so a sprite, clip or sheet
// is a blank placeholder named after its path. Prefabs come from a table the start fills; one the table lacks is
// a blank GameObject named after the path.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
    }

    public static class Resources
    {
        /// <summary>How many frames a placeholder sheet has: more than any index the code uses.</summary>
        public const int SheetFrames = 512;
        /// <summary>The start's prefab table: builds the prefab at a path under Resources, or gives null.</summary>
        public static Func<string, GameObject> prefabs = path => null;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Sprite[]> sheets = new Dictionary<string, Sprite[]>();

        public static Object Load(string path) => Load(path, typeof(GameObject));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (loaded.TryGetValue(key, out Object o)) return o;
            if (type == typeof(Sprite)) o = new Sprite(path);
            else if (type == typeof(AudioClip)) o = new AudioClip(path);
            else if ((o = prefabs(path)) != null) Engine.MarkPrefab((GameObject)o);
            else o = Engine.Prefab(path.Substring(path.LastIndexOf('/') + 1));
            loaded[key] = o;
            return o;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(Sprite)) return new T[0];
            if (!sheets.TryGetValue(path, out Sprite[] sheet))
                sheets[path] = sheet = Enumerable.Range(0, SheetFrames).Select(i => new Sprite(path + "_" + i)).ToArray();
            return sheet.Cast<T>().ToArray();
        }
    }
}
