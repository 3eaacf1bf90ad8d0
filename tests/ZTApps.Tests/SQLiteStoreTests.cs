using System.IO;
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
            SQLiteDatabase.ExecuteNonQuery(DBUtils.EscapeCommand(table.GetInsertStatement(OptionalConflictClause.Replace), 7, "seven"));

            Assert.Equal("seven", SQLiteDatabase.ExecuteScalar("SELECT NAME FROM STORE_TEST WHERE ID = 7"));
            Assert.True(File.Exists(SQLiteDatabasePaths.GetDBPath()));
        }
    }
}
