// Stand-in for the social network SDK (namespace Facebook.Unity, FB): an uploaded picture is written
// to a local folder and its path printed.
using System.IO;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static string UploadPicture(byte[] png, string caption)
        {
            string dir = Path.Combine(Application.persistentDataPath, "facebook_uploads");
            Directory.CreateDirectory(dir);
            int n = 1;
            while (File.Exists(Path.Combine(dir, n + ".png")))
                n++;
            string path = Path.Combine(dir, n + ".png");
            File.WriteAllBytes(path, png);
            Debug.Log("[Social] picture uploaded to " + path + " (" + png.Length + " bytes, caption \"" + caption + "\")");
            return path;
        }
    }
}
