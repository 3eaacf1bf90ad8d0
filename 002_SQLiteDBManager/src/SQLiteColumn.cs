/*
 * Describes one table column and renders it as a column definition for CREATE TABLE. SQLiteTable
 * builds its statement from these definitions and passes whether the table has a composite key.
 * When it does, the per-column PRIMARY KEY clause is left out and the key is declared at table
 * level instead. SQLiteTable.FillInfo fills the same properties back in from an existing table.
 */
using System;
using System.Globalization;

namespace SQLiteDBManager
{
    internal class SQLiteColumn : IEquatable<SQLiteColumn>
    {
        public const int DEFAULT_VARCHAR_COLUMN_SIZE = 255;

        private string _columnName = string.Empty;
        private SQLiteDBType _dataType = SQLiteDBType.Varchar;
        private bool _nullable = true;
        private bool _autoincrement = false;
        private bool _primaryKey = false;
        private object _defaultValue = null;
        /// <summary>
        /// The default size is written into the definition only for Varchar and NVarchar columns.
        /// </summary>
        private int _colSize = DEFAULT_VARCHAR_COLUMN_SIZE;

        public string Name { get { return _columnName; } }
        public SQLiteDBType DataType { get { return _dataType; } set { _dataType = value; } }
        public object DefaultValue { get { return _defaultValue; } set { _defaultValue = value; } }
        public bool Nullable { get { return _nullable; } set { _nullable = value; } }
        public bool AutoIncrement { get { return _autoincrement; } set { _autoincrement = value; } }
        public bool PrimaryKey { get { return _primaryKey; } set { _primaryKey = value; } }
        public int ColumnSize { get { return _colSize; } set { _colSize = value; } }

        public SQLiteColumn(string columnName)
        {
            _columnName = columnName;
        }

        public SQLiteColumn(string columnName, int columnSize) : this(columnName)
        {
            _colSize = columnSize;
        }

        public SQLiteColumn(string columnName, SQLiteDBType type) : this(columnName)
        {
            _dataType = type;
        }

        /// <summary>
        /// Fragments are joined in a fixed order: name, type, PRIMARY KEY, DEFAULT, null rule,
        /// AUTOINCREMENT. Empty fragments leave extra spaces. Example: Id as Integer with
        /// PrimaryKey and AutoIncrement, and no composite key, gives "Id INTEGER PRIMARY KEY
        /// AUTOINCREMENT", because both flags clear the NULL rule.
        /// </summary>
        public string CreateColumn(bool isMultiplePrimaryKey)
        {
            string primaryKey = string.Empty;
            string autoincrement = string.Empty;
            string defaultValue = string.Empty;
            string nullable = string.Empty;
            string colName = string.Empty;
            string dbType = string.Empty;

            colName = this.Name;
            dbType = DBUtils.GetDBTypeAsString(this.DataType);

            if (DataType == SQLiteDBType.Varchar || DataType == SQLiteDBType.NVarchar)
                dbType += string.Format("({0})", ColumnSize);

            if (this.Nullable)
                nullable = "NULL";
            else
                nullable = "NOT NULL";

            if (this.AutoIncrement)
            {
                nullable = string.Empty;
                autoincrement = "AUTOINCREMENT";
            }

            if (DefaultValue != null)
            {
                switch(this.DataType)
                {
                    case SQLiteDBType.DateTime:
                    case SQLiteDBType.Date:
                    case SQLiteDBType.TimeStamp:
                    case SQLiteDBType.Time:
                        // This is an unboxing cast, so DefaultValue must hold a DateTime here (and
                        // a bool for Boolean below); otherwise an InvalidCastException is thrown.
                        DateTime date = (DateTime) DefaultValue;
                        defaultValue = "DEFAULT '" + date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                        break;

                    case SQLiteDBType.Char:
                    case SQLiteDBType.Varchar:
                    case SQLiteDBType.NVarchar:
                    case SQLiteDBType.Text:
                        // Single quotes are doubled so the text stays one SQL literal: it's
                        // becomes 'it''s'.
                        defaultValue = "DEFAULT '" + DefaultValue.ToString().Replace("'", "''") + "'";
                        break;

                    case SQLiteDBType.Boolean:
                        bool b = (bool) DefaultValue;
                        // Boolean.GetHashCode is 1 for true and 0 for false, so the default is
                        // written as an integer.
                        defaultValue = "DEFAULT " + b.GetHashCode();
                        break;

                    default:
                        // The invariant culture gives, for example, 1.5 rather than a locale's
                        // 1,5.
                        defaultValue = "DEFAULT " + Convert.ToString(this.DefaultValue, CultureInfo.InvariantCulture);
                        break;

                }
                
            }

            if (!isMultiplePrimaryKey && this.PrimaryKey)
            {
                nullable = string.Empty;
                primaryKey = "PRIMARY KEY";
            }
            return string.Format("{0} {1} {2} {3} {4} {5}", colName, dbType, primaryKey, defaultValue, nullable, autoincrement);
        }

        /// <summary>
        /// Columns are equal when their names match exactly and case-sensitively; type and flags
        /// are ignored.
        /// </summary>
        public bool Equals(SQLiteColumn other)
        {
            return this.Name == other.Name;
        }


    }
}
