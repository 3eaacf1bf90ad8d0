/*
 * Registers every .ttf file in a directory with the system, and does nothing if the directory is
 * missing. Each file is copied into \Temp\Fonts\ unless a file of that name is already there, and
 * the copy, not the source, is passed to AddFontResource.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace CommonUtilities.OS
{
  class FontsManager
  {

    [DllImport("coredll.dll", EntryPoint = "AddFontResource", SetLastError = true)]
    static extern private int AddFontResourceCE(string lpName);

    public static void AddResourcesStoredFonts(string fontDirPath)
    {
      if (Directory.Exists(fontDirPath) == false) return;
      string[] files = Directory.GetFiles(fontDirPath, "*.ttf");
      foreach (string file in files)
      {
        const string tempFolder = @"\Temp\Fonts\";
        //Create the temp fonts folder if not exists
        if (Directory.Exists(tempFolder) == false)
        {
          Directory.CreateDirectory(tempFolder);
        }
        string tempFontFileName = Path.Combine(tempFolder, Path.GetFileName(file));
        // An existing copy is kept even if the source has changed, because File.Copy without
        // overwrite would throw on an existing target.
        if (File.Exists(tempFontFileName) == false)
        {
          File.Copy(file, tempFontFileName);
        }
        // The return value is ignored, so a font that fails to register is skipped without notice.
        AddFontResourceCE(tempFontFileName);
      }
    }
  }
}
