// Stand-in for ZTAppsLauncher.exe, the terminal's outside launcher that ZTApps hands a restart,
// reboot or power-off to when it closes (arguments "-kill <seconds> -apprestart|-systemrestart|
// -poweroff"). It waits the given seconds, records the request in launcher.log in the folder of
// the setting ZT_STUB_DIR (default /tmp/ztapps-stubs) and, for -apprestart, starts ZTApps.exe
// from its own folder again; a system restart or power-off is only recorded.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

static class ZTAppsLauncher
{
    static int Main(string[] args)
    {
        int delay = 0;
        int kill = Array.IndexOf(args, "-kill");
        if (kill >= 0 && kill + 1 < args.Length)
            int.TryParse(args[kill + 1], out delay);
        Thread.Sleep(delay * 1000);

        string dir = Environment.GetEnvironmentVariable("ZT_STUB_DIR");
        if (string.IsNullOrEmpty(dir))
            dir = "/tmp/ztapps-stubs";
        Directory.CreateDirectory(dir);
        File.AppendAllText(Path.Combine(dir, "launcher.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + string.Join(" ", args) + Environment.NewLine);

        if (Array.IndexOf(args, "-apprestart") >= 0)
            Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZTApps.exe"));
        return 0;
    }
}
