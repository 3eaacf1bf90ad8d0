/*
 * Reads an identification string once from a native library, splits it on spaces and caches the
 * parts in static fields. Version calls the loader on every access, but the infoLoaded flag makes
 * every call after the first reuse the cached values.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace CommonUtilities.BSP
{
  class BspVersion
  {
    static private bool infoLoaded = false;

    [DllImport("uxcore.dll", EntryPoint = "WinCeBspVersion", SetLastError = false)]
    private static extern void GetVersion(StringBuilder pBuffer, int dwLenIn, out int pdwActualOut);

    private static string _platform;
    private static string _version;
    private static string _releaseDate;

    public static string Version
    {
      get
      {
        LoadBspInformations();
        return _platform + " " + _version;
      }
    }

    private static void LoadBspInformations()
    {
      const int BUFFER = 128;
      if (infoLoaded)
        return;
      StringBuilder buffer = new StringBuilder(BUFFER);
      string[] v;
      int size;
      GetVersion(buffer, BUFFER, out size);
      string str = buffer.ToString();
      // Fields are filled by position: word 0 is the platform, word 1 the version, and words 2 to
      // 4 the release date, which is set only when there are at least five words.
      v = str.Split(' ');
      if (v.Length > 0)
        _platform = v[0];
      if (v.Length > 1)
        _version = v[1];
      if (v.Length > 4)
      {
        _releaseDate = v[2] + " " + v[3] + " " + v[4];
      }
      infoLoaded = true;
    }
  }
}
