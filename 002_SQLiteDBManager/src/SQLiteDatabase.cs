using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;

using CommonUtilities.ConstantValues;
using CommonUtilities.ExtensionMethods;

namespace SQLiteDBManager
{
    public class DBException : Exception
    {
        public DBException(string command, string message) : base(string.Format("Error executing query '{0}':{1}", command, message)) { }
        public DBException(string command, string message, Exception innerException) : base(string.Format("Error executing query '{0}':{1}", command, message), innerException) { }
    }

    internal static class SQLiteDatabase 
    {
        /// <summary>
        /// Shared by all callers. CloseConnection keeps the object, so a later call reopens the
        /// same connection.
        /// </summary>
        private static SQLiteConnection _connection = null;
        private static string _connectionString = string.Empty;

        public delegate void CommandEventHandler(string command, bool isError);

        public static event CommandEventHandler QueryCommandNotify;

        public static void CreateDbFile()
        {
            var filePath = SQLiteDatabasePaths.GetDBPath();
            // An existing database file is left untouched.
            if (File.Exists(filePath))
                return;

            SQLiteConnection.CreateFile(filePath);

        }

        public static SQLiteConnection Connection { get { return GetConnection(); } }

        public static void CloseConnection()
        {
            if (_connection != null)
                _connection.Close();
        }

        private static SQLiteConnection GetConnection()
        {
            if (_connectionString == string.Empty)
                _connectionString = SQLiteDatabasePaths.GetConnectionString();

            if (_connection == null)
                _connection = new SQLiteConnection(_connectionString);

            if (_connection.State != System.Data.ConnectionState.Open)
            {
                _connection.Open();
                var pragmaStatements = ReadPragmaStatements();
                if (pragmaStatements != string.Empty)
                {
                    ExecuteNonQuery(pragmaStatements);
                }
            }
            return _connection;
        }

        private static string ReadPragmaStatements()
        {
            string statements = string.Empty;

            using (var sr = new StreamReader(Cvd.CONNECTION_PRAGMAS_FILE_NAME))
            {
                statements = sr.ReadToEnd();
            }

            return statements;
        }

        public static int ExecuteNonQuery(string command)
        {
            try
            {
                SQLiteCommand cmd = new SQLiteCommand(GetConnection());
                cmd.CommandText = command;
                var result = cmd.ExecuteNonQuery();

                // Success notifications are prefixed with the method name, while error
                // notifications pass the bare command.
                OnNotifyCommandExecuted("ExecuteNonQuery -> "+command);

                return result;
            }
            catch (Exception ex)
            {
                OnNotifyCommandError(command);
                // The original exception is kept as the inner exception, and its message is added
                // to the DBException text.
                throw new DBException(command, ex.Message, ex);
            }
        }

        public static int ExecuteNonQuery(string command, SQLiteTransaction trans)
        {
            try
            {
                // This is thrown inside the try, so a null transaction also ends up as a
                // DBException with an error notification.
                if (trans == null)
                    throw new SQLiteException("SQLiteTransaction is null");

                SQLiteCommand cmd = new SQLiteCommand(GetConnection());
                cmd.Transaction = trans;
                cmd.CommandText = command;
                var result = cmd.ExecuteNonQuery();

                OnNotifyCommandExecuted("ExecuteNonQuery -> " + command);

                return result;
            }
            catch (Exception ex)
            {
                OnNotifyCommandError(command);
                throw new DBException(command, ex.Message, ex);
            }

        }

        public static SQLiteDataReader ExecuteReader(string command)
        {
            try
            {
                
                SQLiteCommand cmd = new SQLiteCommand(GetConnection());
                cmd.CommandText = command;
                // The returned reader reads over the shared connection, so that connection must
                // stay open until the caller has finished with the reader.
                var result = cmd.ExecuteReader();

                OnNotifyCommandExecuted("ExecuteReader -> " + command);
                return result;
            }
            catch (Exception ex)
            {
                OnNotifyCommandError(command);
                throw new DBException(command, ex.Message, ex);
            }
            
        }

        public static object ExecuteScalar(string command)
        {
            try
            {
                SQLiteCommand cmd = new SQLiteCommand(GetConnection());
                cmd.CommandText = command;
                var result = cmd.ExecuteScalar();

                OnNotifyCommandExecuted("ExecuteScalar -> " + command);

                return result;
            }
            catch (Exception ex)
            {
                OnNotifyCommandError(command);
                throw new DBException(command, ex.Message, ex);
            }
        }

        public static bool CleanDb()
        {
            // VACUUM rebuilds the database file to reclaim free space. The method either returns
            // true or throws.
            var command = "VACUUM";

            try
            {
                ExecuteNonQuery(command);
                return true;
            }
            catch (Exception ex)
            {
                throw new DBException(command, ex.Message, ex);
            }
        }

        private static void OnNotifyCommandExecuted(string command)
        {
            // With no subscribers the event is null, and nothing is raised.
            if (QueryCommandNotify != null)
                QueryCommandNotify(command, false);
        }

        private static void OnNotifyCommandError(string command)
        {
            if (QueryCommandNotify != null)
                QueryCommandNotify(command, true);
        }

        internal static void BackupDatabase(string destPath)
        {
            CloseConnection();
            var f = new FileInfo(SQLiteDatabasePaths.GetDBPath());
            f.CopyTo(destPath, true);
        }
    }
}
