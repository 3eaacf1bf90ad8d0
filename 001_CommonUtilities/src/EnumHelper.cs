using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CommonUtilities
{
  /// <summary>
  /// Provides easy methods for managing enumerations especially if the enum type is not defined
  /// during compiling.
  /// </summary>
  static class EnumHelper
  {
    /// <summary>
    /// The public static fields of an enum type are exactly its named members.
    /// </summary>
    public static String[] GetNames(Type enumType)
    {
      // Get the FieldInfo structures for the enum type:
      var fi = enumType.GetFields(BindingFlags.Public | BindingFlags.Static);

      return fi.Select(f => f.Name).ToArray();
    }

    public static List<Enum> GetValues(Type enumType)
    {
      var fi = enumType.GetFields(BindingFlags.Public | BindingFlags.Static);
      // For a static field, GetValue ignores its argument, so passing the type is harmless.
      return fi.Select(f => (Enum)f.GetValue(enumType)).ToList();
    }

    public static List<string> GetValuesAsStrings(Type enumType)
    {
      return GetValues(enumType).Select(en => en.ToString()).ToList();
    }

    public static Enum GetEnumFromString(Type enumType, string value)
    {
      var enums = GetValues(enumType);
      // The comparison ignores case. Returns null when no member matches and throws when value is
      // null.
      return enums.Find(val => val.ToString().ToUpper() == value.ToUpper());
    }
  }
}
