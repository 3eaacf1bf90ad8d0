/*
 * Lists running processes through the toolhelp snapshot API and answers questions about them by
 * name. GetProcesses fills a raw byte buffer laid out as a process entry, reads id and name from
 * it at fixed offsets for each entry, and returns the list; IsProcessRunning and
 * GetIdProcessByName search that list ignoring case. KillProcessByName runs an external program,
 * then waits on IsProcessRunning. Every query takes a fresh snapshot, so results reflect the
 * moment of the call.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
namespace CommonUtilities
{
    /// <summary>
    /// Immutable pair of process id and executable name, filled once from a snapshot entry.
    /// </summary>
    class ProcessInfo
    {
        int _id;
        string _name ;

        public int Id
        {
            get { return this._id; }
        }

        public string Name
        {
            get { return this._name; }
        }

        public ProcessInfo(int id, string name)
        {
            this._id = id;
            this._name = name;
        }
    }

    class ProcessManager
    {
        /// <summary>
        /// Snapshot flag that asks the toolhelp API for the process list.
        /// </summary>
        const int TH32CS_SNAPPROCESS = 0x2;

        [DllImport("toolhelp.dll", EntryPoint = "CreateToolhelp32Snapshot")]
        private static extern IntPtr CreateSnapshot(int flags, int processid);

        [DllImport("toolhelp.dll", EntryPoint = "CloseToolhelp32Snapshot")]
        private static extern int CloseSnapshot(IntPtr handle);

        [DllImport("toolhelp.dll", EntryPoint = "Process32First")]
        private static extern int FirstProcess(IntPtr handle, byte[] pe);

        [DllImport("toolhelp.dll", EntryPoint = "Process32Next")]
        private static extern int NextProcess(IntPtr handle, byte[] pe);


        private static List<ProcessInfo> GetProcesses()
        {
            try
            {
                List<ProcessInfo> processList = new List<ProcessInfo>();

                // A zero handle means no snapshot could be made.
                IntPtr handle = CreateSnapshot(TH32CS_SNAPPROCESS, 0);
                if (handle == IntPtr.Zero)
                    throw new Exception("Error creating Snapshot");

                const int MAX_PATH = 260;
                // Size of the raw process entry: 36 bytes of fixed fields plus 260 two-byte
                // characters, 36 + 520 = 556.
                const int SIZEOF_PROCESSENTRY32W = 36 + (MAX_PATH * sizeof(char));

                byte[] pe = new byte[SIZEOF_PROCESSENTRY32W];
                // The API reads the first four bytes as the structure size, so they are set before
                // FirstProcess is called.
                Buffer.BlockCopy(BitConverter.GetBytes(SIZEOF_PROCESSENTRY32W), 0, pe, 0, 4);

                int ret = FirstProcess(handle, pe);
                // A result of 1 means an entry was written; any other value ends the walk. The
                // buffer is reused, so each entry is decoded before the next call overwrites it.
                while (ret == 1)
                {
                    const int PROCESS_ID_OFFSET = 8;
                    const int MODULE_FILE_NAME_OFFSET = 36;
                    int processId = BitConverter.ToInt32(pe, PROCESS_ID_OFFSET);
                    // The name is stored as UTF-16 padded with NUL characters, hence
                    // Encoding.Unicode and the trim.
                    string processName = Encoding.Unicode.GetString(pe, MODULE_FILE_NAME_OFFSET, MAX_PATH).TrimEnd('\0');

                    processList.Add(new ProcessInfo(processId, processName));

                    ret = NextProcess(handle, pe);
                }

                CloseSnapshot(handle);

                return processList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static bool IsProcessRunning(string applicationName)
        {
            var plist = GetProcesses();

            // Both sides go through ToLower, so the match ignores case.
            return (plist.Count(delegate(ProcessInfo pi) { return pi.Name.ToLower() == applicationName.ToLower(); }) > 0);
            
        }

        public static int GetIdProcessByName(string applicationName)
        {
            var plist = GetProcesses();

            // Matched regardless of case, as IsProcessRunning does; -1 when no process matches.
            ProcessInfo process = plist.Find(delegate(ProcessInfo pi) { return pi.Name.ToLower() == applicationName.ToLower(); });
            return (process != null) ? process.Id : -1;

        }

        public static void KillProcessByName(string processName)
        {
            // Starts an external program named processes with the name as its argument and waits
            // for it to exit, then polls fresh snapshots while pumping UI messages, returning only
            // once no process of that name is listed.
            Process proc = Process.Start("processes", processName);

            proc.WaitForExit();

            while (IsProcessRunning(processName))
            {
                Application.DoEvents();
            }
        }
    }
}
