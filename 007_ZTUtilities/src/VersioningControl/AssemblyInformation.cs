/*
 * Reports the name, version and file creation time of the main application assembly.
 * SetMainAssemblyInformation must be called first, because every property reads the stored
 * assembly.
 */
using System;
using System.IO;
using System.Reflection;

namespace ZTUtilities.VersioningControl
{
    class AssemblyInformation
    {
        static Assembly _mainAssembly;


        

        public static string MainApplicationName
        {
            get
            {
                // The name is the file name from the assembly's CodeBase, without its extension.
                return Path.GetFileNameWithoutExtension(_mainAssembly.GetName().CodeBase);
            }
        }

        public static string MainApplicationVersion
        {
            get
            {
                return GetAssemblyVersion();
            }
        }

        public static UInt32 MainApplicationVersionNumeric
        {
            get
            {
                return GetAssemblyVersionNumeric();
            }
        }

        public static DateTime MainAssemblyCreationTime
        {
            get
            {
                // Location is the file path; CodeBase is a file URI that the file calls do not take.
                return File.GetCreationTime(_mainAssembly.Location);
            }
        }

        public static string MainApplicationDisplayNameVersion
        {
            get
            {
                return MainApplicationName + " [" + MainApplicationVersion + "]";
            }
        }

        private static string GetAssemblyVersion()
        {
            // Version 1.2.3 becomes "01.02.03"; the revision is passed but has no place in the
            // format.
            return GetFormattedAssemblyVersion("{0:00}.{1:00}.{2:00}");
        }

        private static UInt32 GetAssemblyVersionNumeric()
        {
            // The same parts without dots, so 1.2.3 gives 10203; a part above 99 adds digits.
            return UInt32.Parse(GetFormattedAssemblyVersion("{0:00}{1:00}{2:00}"));
        }

        private static string GetFormattedAssemblyVersion(string format)
        {
            Version ver = _mainAssembly.GetName().Version;
            return String.Format(format, ver.Major, ver.Minor, ver.Build, ver.Revision);
        }

        /// <summary>
        /// Initialize main assembly values
        /// </summary>
        /// <param name="assembly"></param>
        public static void SetMainAssemblyInformation(Assembly assembly)
        {            
            _mainAssembly = assembly;
        }

    }
}
