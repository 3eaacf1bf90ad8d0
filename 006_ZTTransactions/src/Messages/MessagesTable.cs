/*
 * Stores push messages in the SQLite table PUSHMESSAGES and provides the queries the processor
 * needs. These cover inserting with de-duplication by CpRowNum, updating the acknowledgement,
 * sent, processed and retry fields, selecting by filter, and purging by age. CreateTable must run
 * before EnqueueMessage, because it fills the cached insert statement. A row goes from
 * MSGPROCESSED=0 (GetAllToBeProcessed) to MSGPROCESSED=1 with ACKSENT=0 (GetAllToBeSent), then to
 * ACKSENT=1 through SetSentByIdMessage. The update and delete methods pass exceptions to
 * ExceptionManager instead of throwing them.
 */
using System;
using System.Collections.Generic;
using SQLiteDBManager;
using BravoNor;
using ZTUtilities;
using ZTUtilities.WebServiceHandling;

namespace ZTTransactions.Messages {

    internal class MessagesTable {

        private const string TABLE_NAME = "PUSHMESSAGES";

        #region Create, Delete and check Table

        /// <summary>
        /// Method to create the PUSHMESSAGES table
        /// </summary>
        public static void CreateTable() {
            List<SQLiteColumn> lstColumns = new List<SQLiteColumn>();
            SQLiteColumn column;
            // ID is the auto-incremented primary key and becomes the IdMessage that every update
            // method targets.
            column = new SQLiteColumn("ID", SQLiteDBType.Integer);
            column.AutoIncrement = true;
            column.PrimaryKey = true;
            SQLiteColumn column1 = new SQLiteColumn("CPROWNUM", SQLiteDBType.Integer);
            SQLiteColumn column2 = new SQLiteColumn("MNMESSAGE", 200);
            SQLiteColumn column3 = new SQLiteColumn("RECEIVEDTS", SQLiteDBType.DateTime);
            SQLiteColumn column4 = new SQLiteColumn("ACKSENT", SQLiteDBType.Boolean);
            SQLiteColumn column5 = new SQLiteColumn("MSGPROCESSED", SQLiteDBType.Boolean);
            SQLiteColumn column6 = new SQLiteColumn("MSGACKNOWLEDGEMENT", SQLiteDBType.Integer);
            SQLiteColumn column7 = new SQLiteColumn("RETRYCOUNT", SQLiteDBType.Integer);
            lstColumns.Add(column);
            lstColumns.Add(column1);
            lstColumns.Add(column2);
            lstColumns.Add(column3);
            lstColumns.Add(column4);
            lstColumns.Add(column5);
            lstColumns.Add(column6);
            lstColumns.Add(column7);

            SQLiteTable messageTable = new SQLiteTable(TABLE_NAME);

            // table creation
            messageTable.CreateTable(lstColumns);

            // The insert statement is cached here; until CreateTable runs it stays empty.
            insertStatement = messageTable.GetInsertStatement();
        }
        #endregion


        #region Insert Methods

        private static string insertStatement = string.Empty;

        /// <summary>
        /// Inserts a PushMessage  
        /// </summary>
        /// <param name="message">PushMessage to insert</param>
        /// <returns>Always true</returns>
        public static bool EnqueueMessage(Message message) {
            // A CpRowNum of 0 is always inserted. Any other value is inserted only when no row
            // already has it, processed or not, so a repeated row number is dropped until the old
            // row is purged.
            if (message.CpRowNum == 0 || !IsCpRowNumInQueue(message.CpRowNum)) {
                // The values follow the CreateTable column order after ID. The four trailing zeros
                // start the row unsent and unprocessed, with acknowledgement 0 and no retries.
                string query = DBUtils.EscapeCommand(insertStatement,
                                message.CpRowNum,
                                message.MnMessage,
                                message.ReceivedTs,
                                0,
                                0,
                                0,
                                0);

                SQLiteDatabase.ExecuteNonQuery(query);
            }
            // Returns true whether or not a row was written.
            return true;
        }
        #endregion


        #region Update Methods

        /// <summary>
        /// Updates the operation acknowledgement received by id
        /// </summary>
        /// <returns></returns>
        public static void SetAcknowledgementByIdMessage(long idMessage, Message.Acknowledgement acknowledgement) {
            // Stores the acknowledgement's integer value. Errors are logged and swallowed, so the
            // caller gets no sign of a failure.
            try {
                string query = string.Format("UPDATE PUSHMESSAGES SET MSGACKNOWLEDGEMENT={1} WHERE ID={0}",
                                                idMessage,
                                                (int)acknowledgement);
                SQLiteDatabase.ExecuteNonQuery(query);
            } catch (Exception ex) {
                ExceptionManager.ManageClassException(ex);
            }
        }

        /// <summary>
        /// Marks the message acknowledgement as sent
        /// </summary>
        /// <returns></returns>
        public static void SetSentByIdMessage(long idMessage) {
            try {
                string query = string.Format("UPDATE PUSHMESSAGES SET ACKSENT=1 WHERE ID={0}",
                                                idMessage);
                SQLiteDatabase.ExecuteNonQuery(query);
            } catch (Exception ex) {
                ExceptionManager.ManageClassException(ex);
            }
        }

        /// <summary>
        /// Marks the message as processed
        /// </summary>
        /// <returns></returns>
        public static void SetProcessedByIdMessage(long idMessage) {
            try {
                string query = string.Format("UPDATE PUSHMESSAGES SET MSGPROCESSED=1 WHERE ID={0}",
                                                idMessage);
                SQLiteDatabase.ExecuteNonQuery(query);
            } catch (Exception ex) {
                ExceptionManager.ManageClassException(ex);
            }
        }

        /// <summary>
        /// Marks the other unprocessed messages with the same name as processed, with the given acknowledgement
        /// </summary>
        /// <returns></returns>
        public static void SetAllSimilarMessageAsProcessedAndAcknoledgment(long idMessage, string mnMessage, Message.Acknowledgement acknowledgement) {
            try {
                // Closes, with the given acknowledgement, only the other rows (different ID) that
                // are still unprocessed and share the name. Single quotes in the name are doubled
                // and a null name becomes empty, e.g. a'b becomes a''b.
                string query = string.Format("UPDATE PUSHMESSAGES SET MSGPROCESSED=1, MSGACKNOWLEDGEMENT={2} "
                                                + "WHERE ID<>{0} AND MNMESSAGE='{1}' AND MSGPROCESSED=0",
                                                idMessage,
                                                (mnMessage ?? string.Empty).Replace("'", "''"),
                                                (int)acknowledgement);
                SQLiteDatabase.ExecuteNonQuery(query);
            } catch (Exception ex) {
                ExceptionManager.ManageClassException(ex);
            }
        }

        public static void IncrementRetry(long idMessage) {
            try {
                // The increment happens inside SQLite, so it does not depend on any count held in
                // memory.
                string query = string.Format("UPDATE PUSHMESSAGES SET RETRYCOUNT=RETRYCOUNT+1 WHERE ID={0}",
                                                idMessage);

                SQLiteDatabase.ExecuteNonQuery(query);
            } catch (Exception ex) {
                ExceptionManager.ManageClassException(ex);
            }
        }
        #endregion


        #region Get Methods

        /// <summary>
        /// Gets all the PushMessages that meet the constraint imposed by the "filter"
        /// </summary>
        /// <param name="filter">string with the filter to be applied (SELECT * FROM PushMessage + filter)</param>
        public static List<Message> GetAllBy(string filter) {
            List<Message> messageList = new List<Message>();
            // An empty filter selects every row; any other text is appended after WHERE exactly as
            // given.
            string whereStatment = filter == string.Empty ? string.Empty : " WHERE " + filter;
            string sqlCommand = "SELECT * FROM PUSHMESSAGES" + whereStatment;
            System.Data.SQLite.SQLiteDataReader reader = SQLiteDatabase.ExecuteReader(sqlCommand);
            // The using block disposes the reader after the loop, including when parsing a row
            // throws.
            using (reader)
            while (reader.Read()) {
                Message msg = GetOneFromReader(reader);
                messageList.Add(msg);
            }

            return messageList;
        }

        public static List<Message> GetAllToBeSent() {
            // Selects processed rows whose acknowledgement has not been sent yet.
            return GetAllBy("ACKSENT=0 AND MSGPROCESSED=1");
        }

        public static List<Message> GetAllToBeProcessed() {
            return GetAllBy("MSGPROCESSED=0");
        }
        #endregion


        #region Check PushMessages

        /// <summary>
        /// Checks if a message is in queue
        /// </summary>
        /// <param name="CpRowNum">Row number of the PushMessage to check</param>
        /// <returns>True if the PushMessage is in-queue, otherwise false</returns>
        private static bool IsCpRowNumInQueue(long CpRowNum) {
            // Counts every row with this row number, whatever its processed or sent flags.
            string query = "SELECT count(*) as NR FROM PUSHMESSAGES WHERE CPROWNUM = " + CpRowNum.ToString();
            object result = SQLiteDatabase.ExecuteScalar(query);

            // The scalar is parsed from its text form; a count of 0 gives false.
            return (int.Parse(result.ToString()) > 0);
        }
        #endregion


        #region Delete Methods

        /// <summary>
        /// Clean messages queue keeping the messages that are unsent.
        /// </summary>
        public static StatusValues CleanMessagesQueue() {
            // Keeps PushMessagesPersistence days of messages; a failed delete maps to ClientError.
            if (DeleteFromMessagesQueue(Configuration.GetValueAsInt(SectionDef.TransactionsManager, ParamDef.PushMessagesPersistence)))
                return StatusValues.OK;

            return StatusValues.ClientError;
        }

        /// <summary>
        /// Deletes all the PushMessages older than "olderThanDays"
        /// </summary>
        private static bool DeleteFromMessagesQueue(int olderThanDays) {
            try {
                // Deletes by receive time alone, using the cutoff formatted as text. Example: with
                // 30 days, rows received more than 30 days before now are removed whatever their
                // flags; 0 removes everything received before now.
                string sqlDel = string.Format("DELETE FROM PUSHMESSAGES WHERE RECEIVEDTS < '{0:yyyy-MM-dd HH:mm:ss}'",
                                    DateTime.Now.AddDays(-olderThanDays));
                SQLiteDatabase.ExecuteNonQuery(sqlDel);

                // if successfull
                return true;
            } catch (Exception ex) {
                ExceptionManager.ManageClassException(ex);

                // if error
                return false;
            }
        }
        #endregion


        #region Aux Methods

        /// <summary>
        /// Gets a PushMessage from a reader
        /// </summary>
        /// <param name="reader">Reader from which the information will be extracted</param>
        /// <returns>Message</returns>
        private static Message GetOneFromReader(System.Data.SQLite.SQLiteDataReader reader) {
            // Each column is read through its string form and then parsed. A value that does not
            // parse, such as an empty RETRYCOUNT, throws out of GetAllBy.
            return new Message {
                IdMessage = long.Parse(reader["ID"].ToString()),
                CpRowNum = int.Parse(reader["CPROWNUM"].ToString()),
                MnMessage = reader["MNMESSAGE"].ToString(),
                AckSent = bool.Parse(reader["ACKSENT"].ToString()),
                MsgAcknowledgement = (Message.Acknowledgement)int.Parse(reader["MSGACKNOWLEDGEMENT"].ToString()),
                ReceivedTs = DateTime.Parse(reader["RECEIVEDTS"].ToString()),
                Processed = bool.Parse(reader["MSGPROCESSED"].ToString()),
                RetryCount = int.Parse(reader["RETRYCOUNT"].ToString())
            };
        }
        #endregion
    }
}
