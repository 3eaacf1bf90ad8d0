/*
 * Resolves the database file location from the first line of an info file and caches it. The
 * connection string and the timestamped backup file names are both derived from that location.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Permissions;

using CommonUtilities.ConstantValues;

namespace SQLiteDBManager
{
    public class SQLiteDatabasePaths
    {
        private static string _db_path;

        public static string GetConnectionString()
        {
            return string.Format("Data Source={0}; FailIfMissing=True;", GetDBPath());
        }

        public static string GetDBPath()
        {
            if (!string.IsNullOrEmpty(_db_path))
                return _db_path;

            using (StreamReader sr = new StreamReader(Cvd.DATABASE_INFO_FILE_NAME))
            {
                _db_path = sr.ReadLine().Trim();
            }

            if (_db_path == string.Empty)
                throw new Exception("Impossible to retrieve database name from " + Cvd.DATABASE_INFO_FILE_NAME);

            // The cached value is the full path under the database directory, so later calls skip
            // reading the file.
            return _db_path = Path.Combine(Cvd.DIR_APP_DB, _db_path);
        }

        public static string GetBackupPath(string version)
        {

            // Dots are removed from the version so that ChangeExtension does not treat part of it
            // as an extension. For a database app.db, "app_1.2.3_..." would lose everything after
            // its last dot. "app_123_" plus the yyyyMMddHHmmss local time keeps its full name and
            // gains ".db".
            var backupFile = Path.ChangeExtension(string.Format("{0}_{1}_{2:yyyyMMddHHmmss}",    
                                                                        Path.GetFileNameWithoutExtension(GetDBPath()),
                                                                        version.Replace(".", string.Empty),
                                                                        DateTime.Now),
                                                                Path.GetExtension(GetDBPath()));

            return Path.Combine(Cvd.DIR_APP_EXPORT, backupFile);
        }
    }
}
