// Stand-in for the Unity engine's assets and Resources folder. A file under the Resources folder
// loads as a blank placeholder asset named after it (a TextAsset holds the file's text).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_text;

        public TextAsset(string text)
        {
            m_text = text;
        }

        public string text
        {
            get { return m_text; }
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        internal float m_length;

        /// <summary>Seconds; a placeholder clip is silent but keeps the length its file gives.</summary>
        public float length
        {
            get { return m_length; }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        /// <summary>The Resources folder beside the build.</summary>
        public static string RootPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>Null when no file has that path (without extension) or it is not of that type.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = FindFile(path);
            if (file == null)
                return null;
            Type natural = NaturalType(file);
            // Any image file loads as a Sprite when one is asked for. Unity returns a Sprite only
            // for a texture imported as one.
            Type type = systemTypeInstance == typeof(Sprite) && natural == typeof(Texture2D) ? typeof(Sprite) : natural;
            if (!systemTypeInstance.IsAssignableFrom(type))
                return null;
            string key = file + "|" + type.FullName;
            lock (s_loaded)
            {
                Object asset;
                if (!s_loaded.TryGetValue(key, out asset))
                {
                    asset = Create(type, file);
                    asset.name = Path.GetFileNameWithoutExtension(file);
                    s_loaded[key] = asset;
                }
                return asset;
            }
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            lock (s_loaded)
            {
                foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(s_loaded))
                {
                    // Any object is dropped from the cache here, including a loaded prefab. Unity
                    // rejects GameObjects and Components with an error.
                    if (ReferenceEquals(pair.Value, assetToUnload))
                        s_loaded.Remove(pair.Key);
                }
            }
        }

        static string FindFile(string path)
        {
            string dir = Path.Combine(RootPath, Path.GetDirectoryName(path) ?? "");
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir))
                return null;
            foreach (string file in Directory.GetFiles(dir))
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase))
                    return file;
            }
            return null;
        }

        static Type NaturalType(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png":
                case ".jpg":
                case ".tga":
                    return typeof(Texture2D);
                case ".wav":
                case ".mp3":
                case ".ogg":
                    return typeof(AudioClip);
                case ".prefab":
                    return typeof(GameObject);
                default:
                    return typeof(TextAsset);
            }
        }

        /// <summary>A canonical PCM .wav: data bytes over bytes per second; 0 for other files.</summary>
        static float WavLength(string file)
        {
            byte[] head = new byte[44];
            using (FileStream stream = File.OpenRead(file))
            {
                if (stream.Read(head, 0, head.Length) < head.Length || Encoding.ASCII.GetString(head, 0, 4) != "RIFF")
                    return 0f;
            }
            uint byteRate = BitConverter.ToUInt32(head, 28);
            return byteRate == 0 ? 0f : BitConverter.ToUInt32(head, 40) / (float)byteRate;
        }

        static Object Create(Type type, string file)
        {
            if (type == typeof(TextAsset))
                return new TextAsset(File.ReadAllText(file));
            if (type == typeof(GameObject))
                return new GameObject(Path.GetFileNameWithoutExtension(file), true);
            // Only a .wav file gets a length. An .mp3 or .ogg clip reports 0 here, while Unity
            // gives the clip's real length.
            if (type == typeof(AudioClip))
                return new AudioClip() { m_length = WavLength(file) };
            return (Object)Activator.CreateInstance(type);
        }
    }
}
