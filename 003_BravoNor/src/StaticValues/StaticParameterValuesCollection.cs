/*
 * Keeps the in-memory list of static parameter definitions and mirrors it into the
 * STATIC_CONFIG_VALUES SQLite table. Add fills the list, and GetStaticValues serves Parameter
 * constructors from it. CreateStaticConfigValuesTable creates the table and caches its insert
 * statement. SyncDBValues rewrites every row from the list and needs the table to have been
 * created first, because it uses that cached statement.
 */
using SQLiteDBManager;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace BravoNor.StaticValues
{
    internal static class StaticParameterValuesCollection
    {
        #region DB Methods
        private const string TABLE_NAME = "STATIC_CONFIG_VALUES";
        private static string insertStatement;

        public static void CreateStaticConfigValuesTable()
        {
            try
            {
                List<SQLiteColumn> columnsList = new List<SQLiteColumn>();
                // SECTION and KEY together form the primary key, matching the pair that
                // GetStaticValues searches on.
                SQLiteColumn columnSection = new SQLiteColumn("SECTION", 50) { PrimaryKey = true };
                SQLiteColumn columnKey = new SQLiteColumn("KEY", 50) { PrimaryKey = true };
                SQLiteColumn columnOrderBy = new SQLiteColumn("ORDERBY", SQLiteDBType.Int);
                SQLiteColumn columnType = new SQLiteColumn("TYPE");
                SQLiteColumn columnMeasure = new SQLiteColumn("MEASURE", 200);
                SQLiteColumn columnValidationRule = new SQLiteColumn("VALIDATION_RULE", 255);
                SQLiteColumn columnOptions = new SQLiteColumn("OPTIONS");
                SQLiteColumn columnReadMinLevel = new SQLiteColumn("READ_MIN_LEVEL", SQLiteDBType.Int);
                SQLiteColumn columnWriteMinLevel = new SQLiteColumn("WRITE_MIN_LEVEL", SQLiteDBType.Int);
                SQLiteColumn columnDefault = new SQLiteColumn("DEFAULT_VALUE", 200);
                SQLiteColumn columnIsExportable = new SQLiteColumn("IS_EXPORTABLE", SQLiteDBType.Boolean);

                columnsList.Add(columnSection);
                columnsList.Add(columnKey);
                columnsList.Add(columnOrderBy);
                columnsList.Add(columnType);
                columnsList.Add(columnMeasure);
                columnsList.Add(columnValidationRule);
                columnsList.Add(columnOptions);
                columnsList.Add(columnReadMinLevel);
                columnsList.Add(columnWriteMinLevel);
                columnsList.Add(columnDefault);
                columnsList.Add(columnIsExportable);

                SQLiteTable table = new SQLiteTable(TABLE_NAME);
                table.CreateTable(columnsList);

                // With the REPLACE conflict clause, an insert with an existing SECTION and KEY
                // overwrites that row instead of failing.
                insertStatement = table.GetInsertStatement(OptionalConflictClause.Replace);
            } catch(Exception exc)
            {
                throw exc;
            }
        }

        public static void SyncDBValues()
        {
            SQLiteTransaction transaction = null;
            try
            {
                // The delete and all inserts share one transaction. A failure on any row rolls the
                // table back to its previous contents instead of leaving it empty or partial.
                transaction = SQLiteDatabase.Connection.BeginTransaction();

                string sql = "DELETE FROM STATIC_CONFIG_VALUES";
                SQLiteDatabase.ExecuteNonQuery(sql, transaction);
                
                foreach (StaticParameterValues staticValue in _collection.OrderBy(staticValue => staticValue.OrderBy))
                {
                    // The arguments follow the column order used at table creation. Type is stored
                    // by enum name, and IsExportable is stored as 1 or 0 through bool.GetHashCode.
                    sql = DBUtils.EscapeCommand(insertStatement, staticValue.Section, staticValue.Key, staticValue.OrderBy, staticValue.Type.ToString(), staticValue.Measure, staticValue.ValidationRegex, staticValue.StrOptions, staticValue.ReadMinLevel, staticValue.WriteMinLevel, staticValue.DefaultValue, staticValue.IsExportable.GetHashCode());
                    SQLiteDatabase.ExecuteNonQuery(sql, transaction);
                }

                transaction.Commit();
            }
            catch (Exception exc)
            {
                transaction?.Rollback();
                throw exc;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// This list is shared by all callers. Add accepts duplicate pairs.
        /// </summary>
        private static List<StaticParameterValues> _collection = new List<StaticParameterValues>();
        public static void Add(StaticParameterValues values)
        {
            _collection.Add(values);
        }

        public static StaticParameterValues GetStaticValues(SectionDef section, ParamDef key)
        {
            // Each call searches the whole list linearly, and Find returns the earliest added
            // match.
            Predicate<StaticParameterValues> predicate = delegate (StaticParameterValues f) { return f.Section == section && f.Key == key; };
            StaticParameterValues staticValues = _collection.Find(predicate);

            if (staticValues == null)
            {
                throw new Exception(string.Format("Missing static data for {0}.{1}", section.ToString(), key.ToString()));
            }

            return staticValues;
        }
        #endregion
    }
}
