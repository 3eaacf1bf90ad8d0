using System;

using System.Reflection;
using System.IO;

namespace CommonUtilities
{
    class Paths
    {
        public static String GetExePath()
        {
            // CodeBase is the assembly location; GetDirectoryName removes the file name and leaves
            // the folder.
            String path = @Assembly.GetExecutingAssembly().GetName().CodeBase;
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
