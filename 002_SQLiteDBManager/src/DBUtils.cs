/*
 * Converts between SQLiteDBType values and SQLite declared type text, and fills numbered statement
 * templates with values. Types are written as upper-cased enum names. On reading, a trailing size
 * such as "(50)" is split off, which gives the type and the column size separately. EscapeCommand
 * fills the placeholders that SQLiteTable.GetInsertStatement produces.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

using CommonUtilities;
using CommonUtilities.ExtensionMethods;

namespace SQLiteDBManager
{
    internal enum SQLiteDBType
    {
        Char,
        DateTime,
        Date,
        TimeStamp,
        Time,
        Decimal,
        Varchar,
        NVarchar,
        Text,
        Integer,
        Int,
        Float,
        Boolean,
        Clob,
        Blob,
        Numeric
    }

    internal enum OptionalConflictClause
    {
        None,
        Replace,
        Rollback,
        Abort,
        Fail,
        Ignore
    }

    internal class DBUtils
    {
        /// <summary>
        /// Digits in parentheses at the very end of the text, e.g. "(50)" in "VARCHAR(50)".
        /// </summary>
        private const string SIZE_MATCHING_PATTERN = @"\((\d+)\)$";

        internal static string GetDBTypeAsString(SQLiteDBType type)
        {
            return type.ToString().ToUpper();
        }

        public static SQLiteDBType GetDBTypeFromString(string dbType)
        {
            // "VARCHAR(50)" becomes "VARCHAR" before the enum lookup; text with no trailing size
            // passes through unchanged.
            var justType = Regex.Replace(dbType, SIZE_MATCHING_PATTERN, string.Empty);
            return (SQLiteDBType)EnumHelper.GetEnumFromString(typeof(SQLiteDBType), justType);
        }

        public static int GetColumnSizeFromString(string dbType)
        {
            var m = Regex.Match(dbType, SIZE_MATCHING_PATTERN);
            if (m.Success)
                return int.Parse(m.Value.Trim(new char[] { '(', ')' }));

            // Text with no trailing size, such as "INTEGER", yields the default of 255.
            return SQLiteColumn.DEFAULT_VARCHAR_COLUMN_SIZE;
        }

        public static string EscapeCommand(string statement, params object[] fieldsValues)
        {
            var valuesFixed = fieldsValues.Select((v) =>
            {
                if (v != null)
                    return v.SQLiteEscape();
                else
                    return "NULL";
            });

            // A null in a quoted slot would give 'NULL'; removing the quotes around its slot turns
            // it back into a real SQL NULL, while a text value NULL stays quoted.
            for (int i = 0; i < fieldsValues.Length; i++)
                if (fieldsValues[i] == null)
                    statement = Regex.Replace(statement, @"'\{" + i + @"(:[^}]*)?\}'", "{" + i + "}");

            // Example: the template "'{0}', {1}" with null and 5 first becomes "{0}, {1}", then
            // NULL followed by the escaped form of 5. The invariant culture keeps locale-specific
            // separators out of formatted values.
            return string.Format(CultureInfo.InvariantCulture, statement, valuesFixed.ToArray());
        }
    }


        
}
