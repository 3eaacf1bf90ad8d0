using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommonUtilities;
using System.Runtime.InteropServices;
using System.ComponentModel;
using BravoNor;
using ZTUtilities.Logging;

namespace ZTUtilities.Queues
{
    /// <summary>
    /// Wraps a named native message queue that is opened for reading or for writing only; messages
    /// are sent and received as ASCII text.
    /// </summary>
    public class MessageQueue
    {
        #region Options constants
        /// <summary>
        /// Timeout error code; a read that times out returns false without logging an error.
        /// </summary>
        private const int ERROR_TIMEOUT = 1460;
        #endregion

        #region Options structures
        /// <summary>
        /// This is a class rather than a struct, so it is passed to the native calls by reference,
        /// as a pointer to the options block; dwSize must match the native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class MsgQueueOptions
        {
            private const int MSGQUEUE_ALLOW_BROKEN = 0x00000002;
            private const int MSGQUEUE_NOPRECOMMIT = 0x00000001;

            public int dwSize;
            public int dwFlags;
            public int dwMaxMessages;
            public int cbMaxMessage;
            public int bReadAccess;

            public MsgQueueOptions(bool readAccess, int maxmsg, int maxlength)
            {
                this.dwSize = Marshal.SizeOf(typeof(MsgQueueOptions));
                // A queue marked "allow broken" stays usable when the other side has closed its
                // handle. "No precommit" means message memory is allocated as needed rather than
                // all at creation.
                this.dwFlags = MSGQUEUE_ALLOW_BROKEN | MSGQUEUE_NOPRECOMMIT;
                this.dwMaxMessages = maxmsg;
                this.cbMaxMessage = maxlength;
                // Sets whether the handle reads or writes; a handle opened for reading cannot
                // write, and the reverse.
                this.bReadAccess = Convert.ToInt32(readAccess);
            }
        }

        /// <summary>
        /// Field order and sizes must match the native structure; dwSize is set before each query.
        /// </summary>
        private struct MsgQueueInfo
        {
            public int dwSize;
            public int dwFlags;
            public int dwMaxMessages;
            public int cbMaxMessage;
            public int dwCurrentMessages;
            public int dwMaxQueueMessages;
            public Int16 wNumReaders;
            public Int16 wNumWriters;
        }
        #endregion

        #region Private members
        /// <summary>
        /// Name of the Queue.
        /// For this project is CNS_QUEUE
        /// </summary>
        private String _name;

        /// <summary>
        /// Rights to access the queue. (Read or write)
        /// </summary>
        private MessageQueueAccess _accessRights;

        /// <summary>
        /// Handler for the queue.
        /// </summary>
        private IntPtr _queueHandler;

        /// <summary>
        /// Maximum message length of a queue message.
        /// </summary>
        private int _maxMessageLength;
        #endregion

        #region Native routines
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern IntPtr CreateMsgQueue(String lpszName, MsgQueueOptions lpOptions);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool GetMsgQueueInfo(IntPtr hMsgQ, ref MsgQueueInfo lpInfo);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern IntPtr OpenMsgQueue(IntPtr hSrcProc, IntPtr hMsgQ, MsgQueueOptions lpOptions);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool ReadMsgQueue(IntPtr hMsgQ, byte[] lpBuffer, int cbBufferSize, out int lpNumberOfBytesRead, int dwTimeout, out int pdwFlags);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool WriteMsgQueue(IntPtr hMsgQ, byte[] lpBuffer, int cbDataSize, int dwTimeout, int dwFlags);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool CloseMsgQueue(IntPtr hMsgQ);

        #endregion

        #region Public Properties

        /// <summary>
        /// Get the queue name
        /// </summary>
        public String QueueName
        {
            get { return _name; }
        }

        /// <summary>
        /// Get the accesss rights for the queue
        /// </summary>
        public MessageQueueAccess AccessRights
        {
            get { return _accessRights; }
        }

        /// <summary>
        /// Get the number of messages currently 
        /// in the queue
        /// </summary>
        public int CurrentMessages
        {
            // Every property call queries the native queue and throws Win32Exception on failure,
            // unlike the Boolean methods.
            get { return GetInfo().dwCurrentMessages; }
        }


        /// <summary>
        /// Get the number of write handles currently opened
        /// </summary>
        public int NumWriters
        {
            get { return GetInfo().wNumWriters; }
        }

        /// <summary>
        /// Get the number of read handles currently opened
        /// for this queue
        /// </summary>
        public int NumReaders
        {
            get { return GetInfo().wNumReaders; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Create a new instance of a MessageQueue with name name and
        /// with the specified access rights
        /// </summary>
        /// <param name="name">Name of the queue</param>
        /// <param name="accessRights">Rights to access the queue</param>
        public MessageQueue(String name, MessageQueueAccess accessRights)
        {
            _name = name;
            _accessRights = accessRights;
            _queueHandler = IntPtr.Zero;
        }
        #endregion

        #region Public Routines

        /// <summary>
        /// Create the MessageQueue
        /// </summary>
        /// <param name="maxMessages">Max number of messages</param>
        /// <param name="maxMessageLength">Max message lenght</param>
        /// <returns>True if the queue has been created</returns>
        public Boolean Create(int maxMessages, int maxMessageLength)
        {
            try
            {
                // Read sizes its buffer from this value, so Read depends on Create having been
                // called first.
                _maxMessageLength = maxMessageLength;

                MsgQueueOptions options = 
                    new MsgQueueOptions(_accessRights == MessageQueueAccess.Read,
                        maxMessages, maxMessageLength);

                // Queues with the same name share one native queue, so a reader and a writer in
                // different processes meet by name.
                _queueHandler = CreateMsgQueue(_name, options);
                if (_queueHandler == IntPtr.Zero)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }


                LogWriter.WriteLogEntry(
                        String.Format("Created queue {0} with access {1}. Queue handler {2}",
                        _name, _accessRights.ToString(), _queueHandler.ToString()),
                        LogLevel.Debug
                );

                return true;
            }
            catch (Win32Exception w32)
            {
                LogWriter.WriteLogEntry(String.Format("Error creating queue {0} with access {1}->{2}-{3}", _name, _accessRights.ToString(), w32.NativeErrorCode, w32.Message), LogLevel.Error);

                return false;
            }
        }

        /// <summary>
        /// Close the MessageQueue.
        /// </summary>
        public Boolean Close() 
        {
            try
            {

                // Close does not reset the handle, so a later Read or Write uses a closed handle.
                if (!CloseMsgQueue(_queueHandler))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }


                LogWriter.WriteLogEntry(
                        String.Format("Closed  queue {0}. Queue handler {1}",
                        _name, _queueHandler),
                        LogLevel.Debug
                );

                return true;
            }
            catch (Win32Exception w32)
            {
                LogWriter.WriteLogEntry(String.Format("Error closing queue {0}->{1}-{2}", _name, w32.NativeErrorCode, w32.Message), LogLevel.Error);
                return false;
            }
        }

        /// <summary>
        /// Read a message from the queue.
        /// </summary>
        /// <param name="timeout">Time in ms to wait</param>
        /// <param name="message">Return txt message</param>
        /// <returns>True/False if anything has gone wrong</returns>
        public Boolean Read(int timeout, out String message)
        {
            int messageSize;
            byte[] buffer;
            int wflags;

            try
            {
                // The buffer size is the maximum message length given to Create; with no prior
                // Create it is zero.
                buffer = new byte[_maxMessageLength];

                if (!ReadMsgQueue(_queueHandler, buffer, buffer.Length, out messageSize, timeout, out wflags))
                {
                    int lastW32Error = Marshal.GetLastWin32Error();
                    if(lastW32Error != ERROR_TIMEOUT)
                        throw new Win32Exception(lastW32Error);

                    message = String.Empty;
                    return false;
                }
                //Workaround due to bad size given by Cisco.
                message = Encoding.ASCII.GetString(buffer, 0, messageSize).TrimEnd('\0');

                String log = String.Format("Q<{0}>R<{1}>", _name, message);
                LogWriter.WriteLogEntry(log, LogLevel.Debug);

                return true;
            }
            catch (Win32Exception w32)
            {
                message = String.Empty;
                LogWriter.WriteLogEntry(String.Format("Error reading from queue {0}->{1}-{2}", 
                    _name,w32.NativeErrorCode, w32.Message), LogLevel.Error);

                return false;
            }
        }

        /// <summary>
        /// Writes a message to the queue
        /// </summary>
        /// <param name="message">Message to be writen</param>
        /// <param name="timeout">How long does it wait (in ms) for a place in the queue</param>
        /// <returns>True/False if anything has gone wrong</returns>
        public Boolean Write(int timeout, String message)
        {
            try
            {
                // Characters outside ASCII become "?". A message longer than the queue's maximum
                // makes the write fail.
                byte[] buffer = Encoding.ASCII.GetBytes(message);
                // The timeout here is how long to wait for space while the queue is full.
                if (!WriteMsgQueue(_queueHandler, buffer, buffer.Length, timeout, 0))
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }

                LogWriter.WriteLogEntry(String.Format("Q: {0} :W: {1}", _name, message), LogLevel.Debug);

                return true;
            }
            catch (Win32Exception w32)
            {
                LogWriter.WriteLogEntry(String.Format("Error writing on queue {0}->{1}-{2}", 
                    _name,w32.NativeErrorCode, w32.Message), LogLevel.Error);
                return false;
            }
        }
        #endregion

        #region Private Methods
        private MsgQueueInfo GetInfo()
        {
            MsgQueueInfo msg;

            msg = new MsgQueueInfo();
            msg.dwSize = Marshal.SizeOf(typeof(MsgQueueInfo));

            if (!GetMsgQueueInfo(_queueHandler, ref msg))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            return msg;
        }
        #endregion
    }

}
