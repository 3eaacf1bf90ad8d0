/*
 * Reports total and available physical memory from the Windows CE GlobalMemoryStatus call in
 * CoreDll, as two lines of text in megabytes.
 */
using System.Linq;
using System.Text;

namespace CommonUtilities.OS
{
    /// <summary>
    /// Encapsulates status information for the Windows CE memory subsystem.
    /// </summary>
    internal static class MemoryStatus
    {
        /// <summary>
        /// Field order and uint sizes must match the native MEMORYSTATUS layout, because the struct
        /// is passed by reference for the native side to fill.
        /// </summary>
        struct MEMORYSTATUS
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public uint dwTotalPhys;
            public uint dwAvailPhys;
            public uint dwTotalPageFile;
            public uint dwAvailPageFile;
            public uint dwTotalVirtual;
            public uint dwAvailVirtual;
        }

        [System.Runtime.InteropServices.DllImport("CoreDll.dll")]
        private extern static void GlobalMemoryStatus(ref MEMORYSTATUS lpBuffer);

        [System.Runtime.InteropServices.DllImport("CoreDll.dll")]
        private static extern int GetSystemMemoryDivision(ref uint lpdwStorePages, ref uint lpdwRamPages, ref uint lpdwPageSize);

        public static string GetMemory()
        {
            uint dwStorePages = 0, dwRamPages = 0, dwPageSize = 0;
            GetSystemMemoryDivision(ref dwStorePages, ref dwRamPages, ref dwPageSize);

            MEMORYSTATUS memStatus = new MEMORYSTATUS();
            GlobalMemoryStatus(ref memStatus);

            StringBuilder str = new StringBuilder();

            // Bytes become MB by dividing twice by 1024; 33554432 bytes gives 32.00.
            double TotalPhys = memStatus.dwTotalPhys / 1024.0 / 1024.0;
            double AvailPhys = memStatus.dwAvailPhys / 1024.0 / 1024.0;

            // The lines are separated by \n alone, and nothing follows the Avail line.
            str.Append("Total " + TotalPhys.ToString("0.00") + " MB\n");
            str.Append("Avail " + AvailPhys.ToString("0.00") + " MB");

            return str.ToString();
        }

    }
}
