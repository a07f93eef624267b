// Stand-in for the Unity engine API (UnityEngine): Resources.Load from the Resources folder beside the program, and TextAsset.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        // <base>/Resources/<path>.*: text files give a TextAsset, images a blank placeholder Texture2D (art is not decoded); else null.
        public static Object Load(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".png" || ext == ".svg" || ext == ".jpg" || ext == ".jpeg" || ext == ".tga" || ext == ".psd")
                {
                    Texture2D tex = new Texture2D(2, 2);
                    tex.name = Path.GetFileName(path);
                    return tex;
                }
                if (ext == ".txt" || ext == ".json" || ext == ".bytes" || ext == ".xml" || ext == ".csv")
                {
                    TextAsset text = new TextAsset(File.ReadAllBytes(file));
                    text.name = Path.GetFileName(path);
                    return text;
                }
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }   // host: a text asset made in code

        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text { get { return new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd(); } }
    }
}
