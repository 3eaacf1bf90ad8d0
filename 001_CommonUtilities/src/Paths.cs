using System;

using System.Reflection;
using System.IO;

namespace CommonUtilities
{
    class Paths
    {
        public static String GetExePath()
        {
            // CodeBase is the assembly location as a URI; LocalPath makes it a file path and
            // GetDirectoryName removes the file name and leaves the folder.
            String path = new Uri(@Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath;
            path = Path.GetDirectoryName(path);
            return path;
        }

        public static void CheckFolder(String path)
        {
            //esiste già? non faccio nulla
            if (Directory.Exists(path)) return;

            Directory.CreateDirectory(path);
        }
    }
}
