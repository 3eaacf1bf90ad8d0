/*
 * Routes class exceptions to the log writer and tracks a connection status shared across threads
 * behind one lock.
 */
using System;

using CommonUtilities;

using BravoNor;
using ZTUtilities.Logging;

using SQLiteDBManager;

namespace ZTUtilities {
	static class ExceptionManager {
       
        public static void ManageClassException(Exception ex)
        {
            // Without a friendly message, the exception's own message is logged.
            ManageClassException(ex, ex.Message);
        }

        public static void ManageClassException(Exception ex, String friendlyMessage)
        {
            LogWriter.WriteLogEntryUnexpectedException(ex, friendlyMessage);
        }
	}    

    public static class GarriRexConnectionStatus
    {        
        /// <summary>
        /// Starts as Offline until SetNewStatus reports otherwise.
        /// </summary>
        private static ConnectionStatus status = ConnectionStatus.Offline;
        private static object locker = new object();
        public static ConnectionStatus Status
        {
            get
            {
                ConnectionStatus curStatus = ConnectionStatus.Unknown;
                lock (locker)
                {
                    curStatus = status;
                }
                return curStatus;
            }
            private set
            {
                lock (locker)
                {
                    status = value;
                }
            }
        }
        /// <summary>
        /// Only an actual change is stored and logged. The check and the write happen under one
        /// lock, so each change is stored and logged once.
        /// </summary>
        internal static void SetNewStatus(ConnectionStatus status)
        {
            lock (locker)
            {
                // C# locks are reentrant for the same thread, so the Status accessors can take the
                // same lock again here without blocking.
                if (Status == status)
                {
                    return;
                }
                Status = status;
            }
            // Logging happens after the lock is released and uses the new value passed in.
            LogWriter.WriteLogEntry("Online status has changed to " + status.ToString().ToUpper(), LogLevel.Info);            
        }
        
    }
}
