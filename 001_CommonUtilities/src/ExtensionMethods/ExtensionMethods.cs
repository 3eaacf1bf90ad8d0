using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonUtilities.OS;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Drawing;
using file = System.IO.File;
using directory = System.IO.Directory;
using System.IO;

namespace CommonUtilities.ExtensionMethods
{
  #region "Class StringBuilder"
  static class ExtensionMethods
  {
    /// <summary>
    /// When number exceeds the length, sb is left untouched and a new empty builder is returned;
    /// otherwise sb itself is shortened and returned.
    /// </summary>
    public static StringBuilder RemoveLast(this StringBuilder sb, int number)
    {
      if (sb.Length < number)
        return new StringBuilder();
      return sb.Remove(sb.Length - number, number);
    }


    /// <summary>
    /// Remove last x characters from string
    /// </summary>
    public static string RemoveLast(this string str, int number)
    {
      // For example, "abcd".RemoveLast(1) gives "abc", and asking for more than the length gives
      // an empty string.
      if (str.Length < number)
        return string.Empty;
      str = str.Remove(str.Length - number, number);
      return str;
    }

    public static string LastSubstringFromFirstSeparator(this string str, char separator)
    {
      return LastSubstringFromFirstSeparator(str, separator.ToString());
    }

    public static string LastSubstringFromFirstSeparator(this string str, string separator)
    {
      // When the separator is missing, IndexOf gives -1, so a one-character separator returns the
      // whole string. For example, "a=b=c" with "=" gives "b=c".
      string lastStr = str.Substring(str.IndexOf(separator) + separator.Length);
      return lastStr;
    }

    public static string LastSubstringFrom(this string str, string separator)
    {
      // For example, "a/b/c" with "/" gives "c", and a string without the separator comes back
      // whole for a one-character separator.
      string lastStr = str.Substring(str.LastIndexOf(separator) + separator.Length);
      return lastStr;
    }

    public static string LastSubstringFrom(this string str, char separator)
    {
      return LastSubstringFrom(str, separator.ToString());
    }

    public static string FirstSubstringTo(this string str, string separator)
    {
      if (str.Contains(separator))
      {
        // This is the text before the first separator; without a separator the input is returned
        // unchanged.
        string lastStr = str.Substring(0, str.IndexOf(separator));
        return lastStr;
      }
      else
      {
        return str;
      }
    }

    public static string FirstSubstringTo(this string str, char separator)
    {
      return FirstSubstringTo(str, separator.ToString());
    }


    public static string FirstSubstringToLastSeparator(this string str, string separator)
    {
      if (str.Contains(separator))
      {
        // This is the text before the last separator, so "a/b/c" with "/" gives "a/b".
        string lastStr = str.Substring(0, str.LastIndexOf(separator));
        return lastStr;
      }
      else
      {
        return str;
      }
    }

    public static string FirstSubstringToLastSeparator(this string str, char separator)
    {
      return FirstSubstringToLastSeparator(str, separator.ToString());
    }


    public static string OutlineWithChar(this string str, char outlineChar, int sideMargin, int fullRowOutLineNumber)
    {
      // The border width is the text plus both margins plus the two padding spaces; for "ab" with
      // margin 3 it is 10 characters.
      string strBorder = string.Empty.PadRight(str.Length + sideMargin * 2 + 2, outlineChar);
      string preBorderString = string.Empty;
      for (int i = 0; i < fullRowOutLineNumber; i++)
      {
        preBorderString += strBorder + Environment.NewLine;
      }

      str = str.Insert(0, preBorderString + string.Empty.PadRight(sideMargin, outlineChar) + " ");
      str = str + " " + string.Empty.PadRight(sideMargin, outlineChar) + preBorderString;
      return str;
    }

    /// <summary>
    /// Escape all string delimeter characters('')
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static object SQLiteEscape(this object obj)
    {
      // Only strings are escaped, by doubling each single quote; other values pass through as they
      // are.
      if (obj is string)
      {
        return obj.ToString().Replace("'", "''");
      }
      else
      {
        return obj;
      }
    }

    #region "Strings Conversions and Encodings"
    public static bool IsHex(this string hexStr, int length)
    {
      // reg exp pattern to recognize an hexadecimal string
      return Regex.IsMatch(hexStr, @"^[0-9A-Fa-f]" + ((length == 0) ? "*" : "{" + length + "}") + "$");
    }

    public static string ReplaceFirstOccurence(this string text, string search, string replace)
    {
      // Only the first match is replaced; text without a match comes back unchanged.
      int pos = text.IndexOf(search);
      if (pos < 0) return text;
      return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
    }

    public static string FromBase64(this string base64Str)
    {
      // An empty string maps to an empty string. Invalid Base64 throws FormatException, and the
      // decoded text is trimmed.
      if (base64Str == string.Empty) return string.Empty;
      byte[] decoded = Convert.FromBase64String(base64Str);
      string str = Encoding.UTF8.GetString(decoded, 0, decoded.Length);
      return str.Trim();
    }

    public static string ToBase64(this string originalStr)
    {
      if (originalStr == string.Empty) return string.Empty;
      byte[] decoded = Encoding.UTF8.GetBytes(originalStr);
      return Convert.ToBase64String(decoded);
    }
    #endregion

    #region "Strings"
    public static bool Contains(this string source, string strToCheck, StringComparison comparison)
    {
      return source.IndexOf(strToCheck, comparison) >= 0;
    }
    #endregion

    #region "Files"
    /// <summary>
    /// Rename a file by inserting a suffix just before the extension. If there was an old suffix with
    /// oldSuffixLength length, it will be replaced.
    /// </summary>
    /// <param name="oldFile"></param>
    /// <param name="suffix"></param>
    /// <param name="oldSuffixLength"></param>
    public static void RenameInsertSuffix(this FileInfo oldFile, string suffix, int oldSuffixLength)
    {
      string newFileName = Path.GetFileNameWithoutExtension(oldFile.Name);
      //If last char is a number, we assume that the old file has got a suffix,
      //so we remove the counter(oldSuffixLength). 
      int foo;
      // Only the last character of the name is tested. A file whose name is only an extension
      // makes Substring throw, and oldSuffixLength characters are removed whatever the real suffix
      // length is.
      if (ParseHelper.TryParse(newFileName.Substring(newFileName.Length - 1, 1), out foo))
      {
        newFileName = RemoveLast(newFileName, oldSuffixLength);
      }
      oldFile.MoveTo(
        Path.GetDirectoryName(oldFile.FullName)
        + Path.DirectorySeparatorChar
        + newFileName + suffix + oldFile.Extension);
    }
    #endregion

    #region "DateTime"
    /// <summary>
    /// Truncate the DateTime value to a second accuracy
    /// </summary>
    /// <param name="dateTime"></param>
    /// <returns></returns>
    public static DateTime TruncateMilliseconds(this DateTime dateTime)
    {
      // Only the Millisecond component is subtracted; ticks finer than a millisecond are kept.
      return dateTime.AddMilliseconds(-dateTime.Millisecond);
    }

    /// <summary>
    /// Returns the next date forward corrensponding to the weekday passed.<see cref="DayOfWeek"/>
    /// </summary>
    /// <param name="dateTime"></param>
    /// <param name="weekday"></param>
    /// <returns></returns>
    public static DateTime NextWeekday(this DateTime dateTime, DayOfWeek weekday)
    {
      // A date already on that weekday is returned as is; at most six days are added, and the time
      // of day is kept.
      while (dateTime.DayOfWeek != weekday)
      {
        dateTime = dateTime.AddDays(1);
      }

      return dateTime;
    }

    /// <summary>
    /// Return the previous date corrensponding to the weekday passed.<see cref="DayOfWeek"/>
    /// </summary>
    /// <param name="dateTime"></param>
    /// <param name="weekday"></param>
    /// <returns></returns>
    public static DateTime PreviousWeekday(this DateTime dateTime, DayOfWeek weekday)
    {
      while (dateTime.DayOfWeek != weekday)
      {
        dateTime = dateTime.AddDays(-1);
      }

      return dateTime;
    }

    /// <summary>
    /// If the DateTime object is e.g. 2012-12-08 14:35:22, this method retuns
    /// 2012-12-01 14:35:22
    /// </summary>
    /// <param name="dateTime"></param>
    /// <returns></returns>
    public static DateTime FirstDayOfMonth(this DateTime dateTime)
    {
      // For example, day 8 subtracts 7 days; the time of day is kept.
      return dateTime.AddDays(1 - dateTime.Day);
    }

    /// <summary>
    /// If the DateTime object is e.g. 2012-12-08, this method retuns
    /// 2012-12-31 00:00:00
    /// </summary>
    /// <param name="dateTime"></param>
    /// <returns></returns>
    public static DateTime LastDayOfMonth(this DateTime dateTime)
    {
      // AddMonths(1) would throw in December 9999, so that month returns MaxValue.
      if (dateTime >= DateTime.MaxValue.FirstDayOfMonth())
        return DateTime.MaxValue;

      DateTime firstDayOfTheMonth = dateTime.FirstDayOfMonth();
      // The time of day is carried over from the input, so 14:35 on the 8th gives 14:35 on the
      // last day.
      return firstDayOfTheMonth.AddMonths(1).AddDays(-1);
    }

    /// <summary>
    /// Verify if a datetime is between two boundaries(boundaries included)
    /// </summary>
    /// <param name="input"></param>
    /// <param name="date1"></param>
    /// <param name="date2"></param>
    /// <returns></returns>
    public static bool IsBetween(this DateTime input, DateTime date1, DateTime date2)
    {
      // Both bounds are included. When date1 is later than date2, the result is always false.
      return (input >= date1 && input <= date2);
    }
    #endregion

    /// <summary>
    /// Provides a timespam to string with specified format
    /// </summary>
    /// <param name="ts">TimeSpan from which the value will be taken</param>
    /// <param name="format"></param>
    /// <returns></returns>
    public static string ToString(this TimeSpan ts, string format)
    {
      DateTime dtZero = DateTime.MinValue;
      // The span is added to DateTime.MinValue so date format strings apply; 1h30m with "HH:mm"
      // gives "01:30". A negative span throws.
      DateTime dt = dtZero.Add(ts);
      return dt.ToString(format);
    }

    public static TimeSpan FromDBValue(this TimeSpan ts, string value)
    {
      // Only four-character values are parsed: "0930" becomes "09:30". Other lengths return ts
      // unchanged, and non-digits make Parse throw.
      if (value.Length == 4)
      {
        value = value.Insert(2, ":");
        return TimeSpan.Parse(value);
      }
      else
      {
        return ts;
      }
    }

    public static YearMonth GetYearMonth(this DateTime dt)
    {
      return new YearMonth(dt.Year, dt.Month);
    }

    public static Point TopLeft(this Rectangle rect)
    {
      return new Point(rect.Left, rect.Top);
    }

    public static Point BottomLeft(this Rectangle rect)
    {
      return new Point(rect.Left, rect.Bottom);
    }

    public static Point BottomRight(this Rectangle rect)
    {
      return new Point(rect.Right, rect.Bottom);
    }

    public static Point TopRight(this Rectangle rect)
    {
      return new Point(rect.Right, rect.Top);
    }

    public static string ToHex(this byte b)
    {
      return b.ToString("X2");
    }

    public static string ByteArrayToHexString(this byte[] ba)
    {
      // Two uppercase digits per byte, so {0x0A, 0xFF} gives "0AFF".
      return string.Concat(ba.Select(b => b.ToHex()).ToArray());
    }

    public static string ByteArrayToCharString(this byte[] ba)
    {
      // With ASCII decoding, bytes above 0x7F do not come back as their original characters.
      return Encoding.ASCII.GetString(ba, 0, ba.Length);
    }

    public static byte[] HexStringToByteArray(this string s)
    {
      // Non-hex text and odd lengths give null; an empty string gives an empty array.
      if (!s.IsHex(0))
      {
        return null;
      }
      if (s.Length % 2 != 0)
      {
        return null;
      }
      var lstByte = new List<byte>();
      for (int i = 0; i < s.Length; i += 2)
      {
        // Each pair of digits is read as one base-16 byte, so "0AFF" gives {0x0A, 0xFF}.
        lstByte.Add(Convert.ToByte(s.Substring(i, 2), 16));
      }

      return lstByte.ToArray();
    }

    public static UInt16 ByteArrayToUInt16(this byte[] ba)
    {
      var lst = ba.ToList();
      // The input is read as big-endian and left-padded with zeros: {0x01, 0x02} gives 258 and
      // {0x05} gives 5. Longer arrays use their last two bytes, since the reversal puts them
      // first.
      while (lst.Count < 2)
      {
        lst.Insert(0, 0);
      }

      byte[] baFiltered = lst.ToArray();
      System.Array.Reverse(baFiltered);

      return BitConverter.ToUInt16(baFiltered, 0);
    }

    public static byte[] UInt16ToByteArray(this UInt16 i)
    {
      byte[] ba = BitConverter.GetBytes(i);
      // The output is big-endian on a little-endian BitConverter: 258 gives {0x01, 0x02}.
      System.Array.Reverse(ba);
      return ba;
    }

    #region "Arrays"

    /// <summary>
    /// Returns the part of the array that starts at index and has the given length.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="data"></param>
    /// <param name="length"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static T[] SubArray<T>(this T[] data, int index, int length)
    {
      // Only running past the end is checked here.
      if (index + length > data.Length)
      {
        throw new IndexOutOfRangeException(string.Format("index + length = {0} > input array length = {1}",
          index + length, data.Length));
      }
      return data.Skip(index).Take(
        length).ToArray();
    }
    #endregion

    #region "Windows Registry"
    /// <summary>
    /// If the value is already present in the registry, this method replace it.
    /// </summary>
    /// <param name="key"></param>
    /// <param name="name"></param>
    /// <param name="value"></param>
    /// <returns>True if the value has been modified, False otherwise</returns>
    public static bool CreateOrReplaceValue(this RegistryKey key, string name, object value,
      RegistryValueKind valueKind)
    {
      object currentValue = key.GetValue(name);
      // An absent value counts as changed. Equals compares the boxed objects, so int 1 and string
      // "1" also count as changed. The value is written either way.
      bool isChanged = currentValue == null ? true : !currentValue.Equals(value);
      key.SetValue(name, value, valueKind);
      return isChanged;
    }

    public static bool CreateOrReplaceValue(this RegistryKey key, string name, object value)
    {
      // The value is stored as a plain string.
      return CreateOrReplaceValue(key, name, value, RegistryValueKind.String);
    }
    #endregion
  }

  #endregion

}
