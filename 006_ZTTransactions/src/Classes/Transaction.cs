/*
 * Represents one clock stamp (ticket, reason, direction, time and type) and renders it as a text
 * line. The line uses a format shared by all instances. FormattedTransaction reads that static
 * format, which is empty until UpdateFormat runs and keeps the last mode's layout until it runs
 * again, so UpdateFormat must be called after the client mode changes. ExportOnFile loads stored
 * transactions for a day range and writes their formatted lines to the export file.
 */
using CommonUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BravoNor;
using ZTUtilities;
using ZTTransactions.ClassDbWrappers;

namespace ZTTransactions.Classes
{
    public class Transaction
    {
        /// <summary>
        /// Being static, one UpdateFormat call changes the output of every instance, including ones
        /// already created.
        /// </summary>
        private static String format = String.Empty;

        private long _uniqueIdTransaction;
        private DateTime _dateTime = DateTime.MinValue;
        private Direction _dir;
        private string _codReason = String.Empty;
        private string _idTicket = String.Empty;
        /// <summary>
        /// Defaults to the attendance type code, the same code GetTransactionTypeAsString gives for
        /// Attendance.
        /// </summary>
        private string _type = "P";
        private bool _sent;

        internal string FormattedTransaction
        {
            get
            {
                return DataFormatter.FormatTransaction(format, _dateTime, _dir, _codReason, _idTicket, _type);
            }
        }
        /// <summary>
        /// Each read returns a new default instance, never a shared one.
        /// </summary>
        internal static Transaction Empty
        {
            get { return new Transaction(); }
        }

        public long UniqueIdTransaction
        {
            get { return _uniqueIdTransaction; }
            internal set { _uniqueIdTransaction = value; }
        }
        public DateTime TimeStamp
        {
            get { return _dateTime; }
            internal set { _dateTime = value; }
        }
        public Direction Direction
        {
            get { return _dir; }
            internal set { _dir = value; }
        }
        public String CodReason
        {
            get { return _codReason; }
            internal set { _codReason = value; }
        }
        public String IdTicket
        {
            get { return _idTicket; }
            internal set { _idTicket = value; }
        }
        public String Type
        {
            get { return _type; }
            internal set { _type = value; }
        }
        internal bool Sent
        {
            get { return _sent; }
            set { _sent = value; }
        }

        internal Transaction(string idTicket, string idReason, Direction direction, DateTime timeStamp, TransactionType type)
        {
            _idTicket = idTicket;
            _codReason = idReason;
            _dir = direction;
            _dateTime = timeStamp;
            _type = GetTransactionTypeAsString(type);
        }
        internal Transaction()
        {

        }

        internal static void UpdateFormat()
        {
            // Both mode uses the GalnoVo format; an unknown mode gives an empty format.
            if (ZTTransactionsManager.CurrentMode == TandAClientMode.GalnoVo || ZTTransactionsManager.CurrentMode == TandAClientMode.Both)
            {
                format = Configuration.GetValue(SectionDef.GalnoVo, ParamDef.TransactionFormat);
            }
            else if (ZTTransactionsManager.CurrentMode == TandAClientMode.HRPortal)
            {
                format = Configuration.GetValue(SectionDef.HRPortal, ParamDef.TransactionFormat);
            }
            else
            {
                format = String.Empty;
            }
        }

        /// <summary>
        /// Only Canteen maps to "M". Attendance and every other value map to "P".
        /// </summary>
        private String GetTransactionTypeAsString(TransactionType type)
        {
            switch (type)
            {
                case TransactionType.Canteen:
                    return "M";
                case TransactionType.Attendance:
                default:
                    return "P";
            }
        }

        /// <summary>
        /// Scrive le transazioni comprese tra le due date in un file di testo
        /// </summary>
        public static bool ExportOnFile(DateTime dateFrom, DateTime dateTo)
        {
            try
            {
                // Both bounds use whole days. If dateFrom is 10:30 and dateTo is 09:00 on the same
                // day, the range becomes that day's midnight up to the next midnight. BETWEEN
                // includes both ends, so a stamp exactly at the next midnight is also exported.
                String where = String.Format("TSTRANSACTION BETWEEN '{0:yyyy-MM-dd HH:mm:ss}' AND '{1:yyyy-MM-dd HH:mm:ss}'", dateFrom.Date, dateTo.Date.AddDays(1));
                List<Transaction> transactions = TransactionDbWrapper.GetAllBy(where).ToList();
                // When nothing matches, no file is opened, so any earlier export file stays as it
                // was.
                if (transactions.Count == 0)
                {
                    return false;
                }
                // This StreamWriter constructor overwrites an existing file instead of appending
                // to it.
                using (StreamWriter sw = new StreamWriter(CommonUtilities.ConstantValues.Cvd.TRANSACTIONS_EXPORT_FILE))
                {
                    foreach (Transaction tr in transactions)
                    {
                        sw.WriteLine(tr.FormattedTransaction);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, in the query or while writing, is reported and returns false. A
                // write failure can leave a partly written file.
                ExceptionManager.ManageClassException(ex);
                return false;
            }
        }
    }
}
