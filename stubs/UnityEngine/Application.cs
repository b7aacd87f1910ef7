// Stand-in for Unity's Application: the save folder (env GAME_DATA_DIR or ~/.lanebattle) and OpenURL.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lanebattle");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Unity opens the URL in the system browser; this stub only prints it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }
}
