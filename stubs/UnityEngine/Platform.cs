// Stands in for the Unity engine's platform services: Application, Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Every address the game asked to open, in order.</summary>
        public static readonly List<string> OpenedURLs = new List<string> ();

        public static void OpenURL (string url) => OpenedURLs.Add (url);
    }

    /// <summary>A text or binary file loaded from the resources.</summary>
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// Loads assets from the repository's data/Resources folder (or the Resources folder of the one
    /// named by COLORSWITCH_DATA): .json, .txt and .bytes files as TextAssets, .png images as
    /// Texture2D (or as one Sprite covering the image).
    /// </summary>
    public static class Resources
    {
        static string root;

        static string Root => Environment.GetEnvironmentVariable ("COLORSWITCH_DATA") is string data && data.Length > 0 ? Path.Combine (data, "Resources") : root ??= new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory () }
            .SelectMany (Ancestors).Select (d => Path.Combine (d, "data", "Resources")).FirstOrDefault (Directory.Exists) ?? "";

        static IEnumerable<string> Ancestors (string dir)
        {
            for (var d = new DirectoryInfo (dir); d != null; d = d.Parent) {
                yield return d.FullName;
            }
        }

        public static Object Load (string path) => Load<Object> (path);

        public static T Load<T> (string path) where T : Object
        {
            string full = Path.Combine (Root, path);
            string dir = Path.GetDirectoryName (full);
            if (!Directory.Exists (dir)) {
                return null;
            }
            return Directory.GetFiles (dir, Path.GetFileName (full) + ".*").Select (f => LoadFile<T> (f)).FirstOrDefault (a => a != null);
        }

        /// <summary>Every asset of type T in the folder at path, or the asset at path itself.</summary>
        public static T[] LoadAll<T> (string path) where T : Object
        {
            string full = Path.Combine (Root, path);
            if (!Directory.Exists (full)) {
                T single = Load<T> (path);
                return single == null ? new T[0] : new[] { single };
            }
            return Directory.GetFiles (full).OrderBy (f => f).Select (f => LoadFile<T> (f)).Where (a => a != null).ToArray ();
        }

        static T LoadFile<T> (string file) where T : Object
        {
            string name = Path.GetFileNameWithoutExtension (file);
            byte[] bytes = File.ReadAllBytes (file);
            Object asset = null;
            switch (Path.GetExtension (file).ToLowerInvariant ()) {
            case ".json":
            case ".txt":
            case ".bytes":
                asset = new TextAsset { name = name, text = File.ReadAllText (file) };
                break;
            case ".png":
                // The PNG header holds the width and height as big-endian ints at bytes 16 and 20.
                var tex = new Texture2D (BigEndian (bytes, 16), BigEndian (bytes, 20)) { name = name };
                asset = typeof (T) == typeof (Sprite) ? new Sprite { name = name, rect = new Rect (0f, 0f, tex.width, tex.height) } : tex;
                break;
            }
            return asset as T;
        }

        static int BigEndian (byte[] b, int i) => b.Length < i + 4 ? 0 : (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
    }
}
