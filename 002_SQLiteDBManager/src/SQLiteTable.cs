using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;

using CommonUtilities.ExtensionMethods;

namespace SQLiteDBManager
{
    
    internal class SQLiteTable
    {
        private string _tableName = string.Empty;
        /// <summary>
        /// Null until CreateTable or FillInfo runs, so Columns returns null before then.
        /// </summary>
        private List<SQLiteColumn> _columns;

        public string TableName { get { return _tableName; } }
        public IEnumerable<SQLiteColumn> Columns { get { return _columns; } }

        public SQLiteTable(string tableName)
        {
            _tableName = tableName;
        }

        public void CreateTable(IEnumerable<SQLiteColumn> columns)
        {
            try
            {
                // Copied to a list so the input is enumerated once, and the count and filter
                // passes in CreateTableQuery see the same columns.
                _columns = columns.ToList();
                string statement = CreateTableQuery();
                SQLiteDatabase.ExecuteNonQuery(statement);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool CreateIndex(IEnumerable<SQLiteColumn> idxColumns, bool isUnique, string suffix)
        {
            try
            {
                StringBuilder command = new StringBuilder("CREATE ");

                if (isUnique)
                    command.Append("UNIQUE ");

                // The index name is IDX_<table>_<suffix>. IF NOT EXISTS makes a repeat call with
                // the same name do nothing.
                command.Append("INDEX IF NOT EXISTS IDX_"+_tableName+"_"+suffix);
                command.Append(" ON " + _tableName + "(");

                foreach(var column in idxColumns)
                {
                    command.Append(column.Name + " ASC, ");
                }

                // Strips the trailing ", " after the last column, so at least one column is
                // expected.
                command = command.RemoveLast(2);

                command.Append(")");

                SQLiteDatabase.ExecuteNonQuery(command.ToString());

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool FillInfo()
        {
            try
            {
                var reader = SQLiteDatabase.ExecuteReader(string.Format("PRAGMA table_info({0})", _tableName));
                if (_columns == null)
                    _columns = new List<SQLiteColumn>();

                while (reader.Read())
                {
                    var column = new SQLiteColumn(reader["name"].ToString());
                    var dbType = reader["type"].ToString();

                    column.DataType = DBUtils.GetDBTypeFromString(dbType);
                    column.ColumnSize = DBUtils.GetColumnSizeFromString(dbType);
                    column.Nullable = reader["notnull"].ToString() == "0";
                    column.DefaultValue = reader["dflt_value"];
                    column.PrimaryKey = reader["pk"].ToString() == "1";

                    _columns.Add(column);
                }

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private string CreateTableQuery()
        {
            StringBuilder statement = new StringBuilder();
            // More than one key column switches to a table-level PRIMARY KEY clause, and each
            // column then omits its own.
            bool multiplePk = _columns.Count((col) => col.PrimaryKey) > 1;

            statement.Append("CREATE TABLE IF NOT EXISTS [" + _tableName + "](");

            foreach (var column in _columns)
            {
                statement.Append(column.CreateColumn(multiplePk) + ", ");
            }

            if (multiplePk)
            {
                statement.Append("PRIMARY KEY (");
                foreach(var column in _columns.Where((c) => c.PrimaryKey))
                {
                    statement.Append(column.Name + ", ");
                }
                // Example with key columns A and B: "...B ..., PRIMARY KEY (A, B, " loses its last
                // two characters and gets "))", which closes both the key list and the column
                // list.
                statement = statement.RemoveLast(2);
                statement.Append("))");
            }
            else
            {
                statement = statement.RemoveLast(2);
                statement.Append(")");
            }


            return statement.ToString();
        }

        public string GetInsertStatement()
        {
            return GetInsertStatement(OptionalConflictClause.None);
        }

        public string GetInsertStatement(OptionalConflictClause conflictClause)
        {
            if (_columns == null)
                FillInfo();

            StringBuilder result = new StringBuilder();

            result.Append("INSERT ");

            string action = string.Empty;

            // None matches no case and leaves action empty, which gives a plain INSERT.
            switch(conflictClause)
            {
                case OptionalConflictClause.Replace:
                    action = "OR REPLACE ";
                    break;
                case OptionalConflictClause.Rollback:
                    action = "OR ROLLBACK ";
                    break;
                case OptionalConflictClause.Abort:
                    action = "OR ABORT ";
                    break;
                case OptionalConflictClause.Fail:
                    action = "OR FAIL ";
                    break;
                case OptionalConflictClause.Ignore:
                    action = "OR IGNORE ";
                    break;
            }

            result.Append(action);

            result.Append("INTO " + _tableName + " (");

            // AutoIncrement columns are left out so that SQLite assigns their values.
            foreach (var column in _columns.Where((c) => !c.AutoIncrement))
            {
                result.Append(column.Name + ", ");
            }

            result = result.RemoveLast(2);

            result.Append(") VALUES (");

            {
                // Counts only the placeholders actually emitted, so argument i goes to the i-th
                // non-AutoIncrement column. Example: Id (AutoIncrement), Name as Varchar, Created
                // as DateTime and Qty as Integer give "INSERT INTO T (Name, Created, Qty) VALUES
                // ('{0}', '{1:yyyy-MM-dd HH:mm:ss}', {2})".
                int paramCount = 0;
                foreach (var column in _columns)
                {
                    if (!column.AutoIncrement)
                    {
                        switch(column.DataType)
                        {
                            case SQLiteDBType.DateTime:
                            case SQLiteDBType.Date:
                            case SQLiteDBType.TimeStamp:
                            case SQLiteDBType.Time:
                                // Date and text slots are quoted here. For a null argument,
                                // EscapeCommand strips these quotes and the format so the slot
                                // becomes a bare NULL.
                                result.Append("'{" + paramCount + ":yyyy-MM-dd HH:mm:ss}'");
                                break;
                            case SQLiteDBType.Char:
                            case SQLiteDBType.Varchar:
                            case SQLiteDBType.NVarchar:
                            case SQLiteDBType.Text:
                                result.Append("'{" + paramCount + "}'");
                                break;
                            default:
                                result.Append("{" + paramCount + "}");
                                break;
                        }
                        paramCount++;
                        result.Append(", ");
                    }
                }
            }
            result = result.RemoveLast(2);
            result.Append(")");

            return result.ToString();
        }
    }
}
