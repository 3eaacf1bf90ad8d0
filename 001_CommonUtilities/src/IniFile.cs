/*
 * Parses INI text into a map from section and key to value, and also keeps every raw line read in
 * a list. LoadFromFile fills both, and GetValue reads a value back, returning an empty string for
 * any missing section or key. On load, the {LF}, {HT} and {CR} placeholders in values become
 * control characters. A key repeated within a section keeps its last value.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using CommonUtilities.ExtensionMethods;

namespace CommonUtilities
{
  /// <summary>
  /// Class for managing Windows INI files
  /// </summary>
  class IniFile 
    : DoubleKeyDictionary<string, string, string>
  {
    #region "Private constants"
    private const string KEY_VALUE_SEPARATOR = "=";
    //Not consider the beginning space(s)
    private const string SECTION_PATTERN = @"^\[(.*?)\]$";
    #endregion

    #region "Private members"
    private List<string> allLinesIniFile;
    #endregion

    #region "Public members"
    /// <summary>
    /// Constructor 
    /// </summary>
    public IniFile()
    {
      allLinesIniFile = new List<string>();
    }
    #endregion

    #region "Public methods"
    public string GetValue(string section, string key)
    {
      string val;
      if (TryGetValue(section, key, out val))
        return val;
      return string.Empty;
    }

    public void LoadFromFile(string filepath)
    {
      // Each call appends to the same line list and map, so loading a second file merges it over
      // the first.
      using (var fs = new StreamReader(filepath, TextEncoding.Encoding))
      {
        string currSection = String.Empty;
        while (!fs.EndOfStream)
        {
          string line = fs.ReadLine();
          // Every line, comments included, is stored raw before any filtering.
          allLinesIniFile.Add(line);
          if (line.StartsWith("#")) continue;
          if (Regex.IsMatch(line, SECTION_PATTERN))
          {
            // Trim strips all leading and trailing brackets, so [main] becomes main; keys that
            // appear before any header go under the empty section.
            currSection = line.Trim('[', ']');
          }
          else if (line.Contains("="))
          {
            // Splits at the first =, so a=b=c gives key a and value b=c. Nothing is trimmed, so
            // spaces around = stay part of the key and the value.
            string key = line.FirstSubstringTo(KEY_VALUE_SEPARATOR);
            string value = line.LastSubstringFromFirstSeparator(KEY_VALUE_SEPARATOR);

            // A line starting with = yields an empty key and is dropped.
            if (key != String.Empty)
            {
              AddOrReplace(currSection, key, ReplaceStringToControlChars(value));
            }
          }
        }
      }
    }

    /// <summary>
    /// Replace the placeholders {LF}, {HT} and {CR} in <paramref name="str"/> with the relative control characters
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    private static string ReplaceStringToControlChars(string str)
    {
      StringBuilder sb = new StringBuilder(str);
      sb.Replace("{LF}", "\n");
      sb.Replace("{HT}", "\t");
      sb.Replace("{CR}", "\r");
      return sb.ToString();
    }

    #endregion
  }
}
