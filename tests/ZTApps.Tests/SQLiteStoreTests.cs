/*
 * Checks the SQLite wrapper: a table built from column definitions, a wrapper-built insert, and
 * the value read back. It also checks that decimal and DateTime defaults written into the schema
 * come back unchanged under a comma-decimal culture.
 */
using System;
using System.IO;
using System.Globalization;
using System.Threading;
using SQLiteDBManager;
using Xunit;

namespace ZTApps.Tests
{
    public class SQLiteStoreTests
    {
        [Fact]
        public void TableCreatedRowWrittenAndReadBack()
        {
            TestEnvironment.Init();
            var table = new SQLiteTable("STORE_TEST");
            table.CreateTable(new[] { new SQLiteColumn("ID", SQLiteDBType.Int) { PrimaryKey = true }, new SQLiteColumn("NAME", SQLiteDBType.Varchar) });
            // The Replace clause lets a repeated run overwrite ID 7, and EscapeCommand fills in 7
            // and "seven".
            SQLiteDatabase.ExecuteNonQuery(DBUtils.EscapeCommand(table.GetInsertStatement(OptionalConflictClause.Replace), 7, "seven"));

            Assert.Equal("seven", SQLiteDatabase.ExecuteScalar("SELECT NAME FROM STORE_TEST WHERE ID = 7"));
            Assert.True(File.Exists(SQLiteDatabasePaths.GetDBPath()));
        }

        [Fact]
        public void DecimalDefaultWrittenWithADotUnderACommaCulture()
        {
            TestEnvironment.Init();
            var culture = Thread.CurrentThread.CurrentCulture;
            // fi-FI uses a comma as the decimal separator, so a default formatted with this
            // culture would read "1,5" instead of 1.5.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fi-FI");
            try
            {
                var table = new SQLiteTable("DEFAULT_TEST");
                table.CreateTable(new[] { new SQLiteColumn("ID", SQLiteDBType.Int) { PrimaryKey = true }, new SQLiteColumn("PRICE", SQLiteDBType.Decimal) { DefaultValue = 1.5m }, new SQLiteColumn("SINCE", SQLiteDBType.DateTime) { DefaultValue = new DateTime(2024, 3, 1, 10, 20, 30) } });
                // Only ID is given, so PRICE and SINCE take their defaults.
                SQLiteDatabase.ExecuteNonQuery("INSERT OR REPLACE INTO DEFAULT_TEST (ID) VALUES (1)");

                Assert.Equal(1.5m, SQLiteDatabase.ExecuteScalar("SELECT PRICE FROM DEFAULT_TEST WHERE ID = 1"));
                // The DateTime default is stored as "yyyy-MM-dd HH:mm:ss" text.
                Assert.Equal("2024-03-01 10:20:30", SQLiteDatabase.ExecuteScalar("SELECT CAST(SINCE AS TEXT) FROM DEFAULT_TEST WHERE ID = 1"));
            }
            finally
            {
                // The thread's culture is restored even if an assert fails.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
