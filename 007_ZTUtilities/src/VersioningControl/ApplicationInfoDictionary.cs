/*
 * Keeps version and path information for each web application in a SQLite table and in a static
 * in-memory list that the lookup methods read. CreateTable must run before
 * InsertApplicationVersion, because it builds the cached insert statement, and
 * LoadDictionaryFromDB must run before any lookup, since the list is null until then. Writes do
 * not touch the list, so after inserting, LoadDictionaryFromDB has to be called again before
 * lookups and IsDictionaryEquals see the new rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

using CommonUtilities;

using BravoNor;
using ZTUtilities;
using ZTUtilities.Logging;

using SQLiteDBManager;


namespace ZTUtilities.VersioningControl
{
    internal class ApplicationInfoDictionary
    {
        private const string TABLE_NAME = "APPLICATIONS";
        private static List<ApplicationInfo> _internalDictionary;
        private static string insertStatement = string.Empty;
        

        public static void CreateTable()
        {
            try
            {
                List<SQLiteColumn> columns = new List<SQLiteColumn>();
                // The web application is stored by its code and the update as given, both text.
                SQLiteColumn webappColumn = new SQLiteColumn("WEBAPP", SQLiteDBType.Char) { ColumnSize = 10 };
                // WEBAPP is the key, so the table holds at most one row per web application.
                webappColumn.PrimaryKey = true;
                SQLiteColumn releaseColumn = new SQLiteColumn("WEBAPP_VERSION_RELEASE", SQLiteDBType.Char) { ColumnSize = 10 };
                SQLiteColumn updateColumn = new SQLiteColumn("WEBAPP_VERSION_UPDATE", SQLiteDBType.Char) { ColumnSize = 10 };
                SQLiteColumn webAppPathColumn = new SQLiteColumn("WEBAPP_PATH", SQLiteDBType.NVarchar) { ColumnSize = 255 };

                columns.Add(webappColumn);
                columns.Add(releaseColumn);
                columns.Add(updateColumn);
                columns.Add(webAppPathColumn);

                SQLiteTable table = new SQLiteTable(TABLE_NAME);
                table.CreateTable(columns);

                // With the Replace conflict clause, inserting a WEBAPP that already exists
                // replaces its row in SQLite instead of failing.
                insertStatement = table.GetInsertStatement(OptionalConflictClause.Replace);
            }
            catch (Exception ex)
            {
                ExceptionManager.ManageClassException(ex, "Error creating APPLICATIONS table");
            }
        }


        public static void InsertApplicationVersion(IEnumerable<ApplicationInfo> applicationInfo, bool deleteAllBeforeInsert)
        {
            // A null sequence does nothing; an empty one still runs the optional delete and
            // commits.
            if (applicationInfo != null)
            {
                SQLiteTransaction transaction = null;
                try
                {
                    transaction = SQLiteDatabase.Connection.BeginTransaction();
                    if (deleteAllBeforeInsert)
                    {
                        // The delete runs in the same transaction, so on failure the old rows come
                        // back with the rollback.
                        SQLiteDatabase.ExecuteNonQuery("DELETE FROM APPLICATIONS", transaction);
                    }
                    foreach (ApplicationInfo appInfo in applicationInfo)
                    {
                        String command = DBUtils.EscapeCommand(insertStatement,
                            new object[] { appInfo.WebApp, appInfo.VersionRelease, appInfo.VersionUpdate, appInfo.WebAppPath });
                        SQLiteDatabase.ExecuteNonQuery(command, transaction);                        
                    }
                    // Nothing is kept unless every row inserts; any exception rolls back the
                    // delete and all inserts together.
                    transaction.Commit();                    
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    ExceptionManager.ManageClassException(ex);
                }
            }
        }


        public static void LoadDictionaryFromDB()
        {
            // A fresh list replaces the old one, so the cache holds only what the table holds now.
            _internalDictionary = new List<ApplicationInfo>();
            String sqlQuery = "SELECT * FROM APPLICATIONS";
            SQLiteDataReader reader = SQLiteDatabase.ExecuteReader(sqlQuery);

            using (reader)
            while (reader.Read())
            {
                ApplicationInfo appInfo = GetOneFromReader(reader);
                _internalDictionary.Add(appInfo);
            }
        }


        private static ApplicationInfo GetOneFromReader(SQLiteDataReader reader)
        {
            ApplicationInfo appInfo = new ApplicationInfo();
            // The stored text is turned back into the WebApp enum value.
            appInfo.WebApp = (WebApp) EnumHelper.GetEnumFromString(typeof(WebApp), reader["WEBAPP"].ToString());
            appInfo.VersionRelease = reader["WEBAPP_VERSION_RELEASE"].ToString();
            appInfo.VersionUpdate = reader["WEBAPP_VERSION_UPDATE"].ToString();
            appInfo.WebAppPath = reader["WEBAPP_PATH"].ToString();
            return appInfo;
        }

        public static bool ExistsWebApp(WebApp webApp)
        {
            return ( _internalDictionary.Count(i => i.WebApp == webApp) > 0 );
        }


        public static ApplicationInfo GetApplicationInfo(WebApp webApp)
        {
            ApplicationInfo appInfo = _internalDictionary.Find(i => i.WebApp == webApp);
            if (appInfo == null)
            {
                // A missing application is logged as an error and null is returned, so callers
                // must check for null.
                LogWriter.WriteLogEntry("WebApp " + webApp.ToString() + " not found", LogLevel.Error);
            }
            return appInfo;
        }


        public static string GetWebAppPath(params WebApp[] webApps)
        {
            // Applications are tried in the given order and the first with a non-empty absolute
            // path wins. Example: for (A, B) where A is not stored and B has a path, A is logged
            // as not found and B's path is returned; if none qualifies the result is empty.
            foreach (WebApp webApp in webApps)
            {
                ApplicationInfo appInfo = GetApplicationInfo(webApp);
                if(appInfo != null && appInfo.WebAppAbsolutePath != String.Empty)
                {
                    return appInfo.WebAppAbsolutePath;
                }
            }
            return String.Empty;
        }


        public static bool IsDictionaryEquals(List<ApplicationInfo> newAppInfo)
        {
            // Different counts mean the sets differ; two empty lists compare equal.
            if (newAppInfo.Count != _internalDictionary.Count)
            {
                return false;
            }

            foreach (ApplicationInfo appInfo in newAppInfo)
            {
                // Each new entry must match, by Equals, the stored entry for the same WebApp.
                ApplicationInfo storedInfo = _internalDictionary.Find(i => i.WebApp == appInfo.WebApp);
                if (storedInfo == null || !storedInfo.Equals(appInfo))
                {
                    return false;
                }
            }

            return true;
        }
    }    
}
