/*
 * Stores maintenance users with a username, a numeric level and an encrypted password in a SQLite
 * table, and looks up a user's level by password. CreateTable must run before Insert, since it
 * builds the cached insert statement that Insert fills in; until then that statement is empty.
 * Update and InsertDefaultUsers change the table, then reload every row and call SaveUser on each
 * user. All reads go through GetAllUserInfo, which turns each row into an NTLMUser.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommonUtilities;


namespace ZTUtilities
{
    public class MaintenanceUsers
    {
        private const String TABLE_NAME = "MAINTENANCE_USERS";
        private static String insertStatement = String.Empty;


        public static void CreateTable()
        {
            List<SQLiteDBManager.SQLiteColumn> columns = new List<SQLiteDBManager.SQLiteColumn>();
            SQLiteDBManager.SQLiteColumn usernameColumn = new SQLiteDBManager.SQLiteColumn("USERNAME", SQLiteDBManager.SQLiteDBType.NVarchar) { ColumnSize = 50 };
            // USERNAME is the primary key, so each username appears at most once.
            usernameColumn.PrimaryKey = true;
            SQLiteDBManager.SQLiteColumn levelColumn = new SQLiteDBManager.SQLiteColumn("LEVEL", SQLiteDBManager.SQLiteDBType.Int);
            SQLiteDBManager.SQLiteColumn passwordColumn = new SQLiteDBManager.SQLiteColumn("PASSWORD", SQLiteDBManager.SQLiteDBType.Char) { ColumnSize = 30 };
                        
            columns.Add(usernameColumn);
            columns.Add(levelColumn);
            columns.Add(passwordColumn);

            SQLiteDBManager.SQLiteTable table = new SQLiteDBManager.SQLiteTable(TABLE_NAME);
            table.CreateTable(columns);
            // Creates index for levels and passwords
            table.CreateIndex(new SQLiteDBManager.SQLiteColumn[] { levelColumn }, true, "1");
            table.CreateIndex(new SQLiteDBManager.SQLiteColumn[] { passwordColumn }, true, "2");
            // The statement requests the Ignore conflict clause, so in SQLite an insert that
            // breaks a constraint, such as an existing username, is skipped without an error.
            insertStatement = table.GetInsertStatement(SQLiteDBManager.OptionalConflictClause.Ignore);            
        }

        /// <summary>
        /// Inserts the given user into database
        /// </summary>
        /// <param name="username"></param>
        /// <param name="level"></param>
        /// <param name="password"></param>
        public static void Insert(String username, Int32 level, String password)
		{
			try
			{								
                // Values are escaped into the statement in column order: username, level, then the
                // encrypted password.
                String command = SQLiteDBManager.DBUtils.EscapeCommand(insertStatement,
                    new object[] { username, level, CommonUtilities.PasswordEncryptor.Encrypt(password) });
                SQLiteDBManager.SQLiteDatabase.ExecuteNonQuery(command);                
			}
			catch (Exception ex)
			{
				// Failures are logged and not rethrown, so callers cannot tell whether the row was
				// stored.
				ExceptionManager.ManageClassException(ex);
			}
		}

        public static void Update(Int32 level, String password)
        {
            try
            {
                // Every user with the given level gets the new password; this uses SQL parameters
                // rather than the escaped insert statement.
                using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(
                    "UPDATE MAINTENANCE_USERS SET PASSWORD=@password WHERE LEVEL=@level", SQLiteDBManager.SQLiteDatabase.Connection))
                {
                    command.Parameters.AddWithValue("@password", CommonUtilities.PasswordEncryptor.Encrypt(password));
                    command.Parameters.AddWithValue("@level", level);
                    command.ExecuteNonQuery();
                }
                // Each stored user is reloaded and saved again so the change reaches SaveUser.
                GetAllUserInfo().ForEach(usr => usr.SaveUser());
            }
            catch (Exception ex)
            {
                ExceptionManager.ManageClassException(ex);
            }
        }       

        public static void ResetAllToDefault()
        {
            // All rows are removed first, so only the three default users remain.
            SQLiteDBManager.SQLiteDatabase.ExecuteNonQuery("DELETE FROM MAINTENANCE_USERS");
            InsertDefaultUsers();
        }

        /// <summary>
        /// Gets the level of an user given its password
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool GetLevelByPassword(String password, out int level)
        {
            List<CommonUtilities.OS.NTLMUser> users = GetAllUserInfo();
            level = -1;
            // With several matches, Find returns the first user read; with none, level stays -1
            // and the result is false.
            if (users.Count(usr => usr.Password == password) == 0)
            {
                return false;
            }
            level = users.Find(usr => usr.Password == password).Level;
            return true;
        }
        
        /// <summary>
        /// Loads all the maintenance users
        /// </summary>
        /// <returns></returns>
        public static List<CommonUtilities.OS.NTLMUser> GetAllUserInfo()
        {
            try
            {
                String sqlQuery = "SELECT * FROM MAINTENANCE_USERS";
                System.Data.SQLite.SQLiteDataReader reader = SQLiteDBManager.SQLiteDatabase.ExecuteReader(sqlQuery);
                List<CommonUtilities.OS.NTLMUser> users = new List<CommonUtilities.OS.NTLMUser>();
                // The using block disposes the reader once every row has been read.
                using (reader)
                while (reader.Read())
                {
                    CommonUtilities.OS.NTLMUser user = new CommonUtilities.OS.NTLMUser(
                        reader["USERNAME"].ToString(),
                        int.Parse(reader["LEVEL"].ToString()),
                        reader["PASSWORD"].ToString());
                    users.Add(user);
                }                
                return users;
            }catch(Exception ex)
            {
                ExceptionManager.ManageClassException(ex);
                // A failed query or a non-numeric LEVEL yields an empty list, so
                // GetLevelByPassword then reports no match.
                return new List<CommonUtilities.OS.NTLMUser>();
            }
        }

        public static void InsertDefaultUsers()
        {
            // With the Ignore clause, calling this again leaves existing usernames as they are.
            Insert("ztbase", 2, "<BASE_USER_PASSWORD>");
            Insert("ztadmin", 5, "<ADMIN_USER_PASSWORD>");
            Insert("ztsuperuser", 8, "<SUPERUSER_PASSWORD>");
            GetAllUserInfo().ForEach(usr => usr.SaveUser());
        }
    }
}
