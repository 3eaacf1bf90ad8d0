using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.WindowsCE.Forms;
using System.Runtime.InteropServices;

namespace CommonUtilities.RAS
{
    /// <summary>
    /// A MessageWindow, so its window handle can receive the asynchronous dial notifications in
    /// WndProc.
    /// </summary>
    public class RasEntry: MessageWindow
    {
        #region Events

        public event DialConnectionStatusChangedEventHandler DialConnectionStatusChanged;

        #endregion

        #region ras stuff

        /// <summary>
        /// These sizes and offsets mirror the native RAS structure layouts in bytes; names are
        /// UTF-16, two bytes per character.
        /// </summary>
        private const int RAS_MAX_ENTRY_NAME = 21;
        private const int ENTRY_NAME_OFFSET = 4;
        private const int ENRTY_SIZE = 48;
        private const int CONNECTION_HANDLE_OFFSET = 4;
        private const int CONNECTION_NAME_OFFSET = 8;
        private const int CONNECTION_SIZE = 52;

        private const int DIAL_PARAMS_SIZE = 1464;
        private const int DIAL_PARAMS_USERNAME_OFFSET = 404;
        private const int DIAL_PARAMS_PASSWORD_OFFSET = 918;
        private const int DIAL_PARAMS_DOMAIN_OFFSET = 1432;

        /// <summary>
        /// Notifier type used together with a window handle. WM_RASDIALEVENT is the message number
        /// that WndProc matches.
        /// </summary>
        private const uint DIAL_TYPE = 0xffffffff;
        private const int WM_RASDIALEVENT = 0xCCCD;
        private const int HANGUP_TIMEOUT = 20000;

        #region ras API

        [DllImport("coredll")]
        static extern RasResult RasDial(
            IntPtr dialExtensions,
            string phoneBookPath,
            byte[] rasDialParam,
            UInt32 NotifierType,
            IntPtr notifier,
            ref IntPtr pRasConn);

        [DllImport("coredll")]
        static extern RasResult RasEnumEntries(
            string sReserved,
            string sPhoneBook,
            byte[] pEntries,
            ref int lpcb,
            out int lpcEntries);

        [DllImport("coredll")]
        static extern RasResult RasEnumConnections(
            Byte[] lprasconn,
            ref Int32 lpcb,
            ref Int32 lpcConnections);

        [DllImport("coredll")]
        static extern RasResult RasGetEntryDialParams(
            string lpszPhoneBook,
            byte[] lpRasDialParams,
            ref int lpfPassword);

        [DllImport("coredll")]
        static extern RasResult RasSetEntryDialParams(
            string lpszPhoneBook,
            byte[] lpRasDialParams,
            bool fRemovePassword);
        #endregion

        #endregion 

        #region Properties

        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
        }

        private RasConnection _connection;
        public RasConnection Connection
        {
            get
            {
                return _connection;
            }
        }

        /// <summary>
        /// Lists only the live connections whose name equals this entry. A fresh native query runs
        /// on every read.
        /// </summary>
        private List<RasConnection> Connections
        {
            get
            {
                int cb = CONNECTION_SIZE;
                int nConnections = 0;
                List<RasConnection> connections = new List<RasConnection>();
                byte[] pEntries = new byte[cb];

                // The first four bytes hold the structure size, which the native API expects
                // before it fills the buffer.
                BitConverter.GetBytes(CONNECTION_SIZE).CopyTo(pEntries, 0);

                // Call the function once to determine the size of the RAS_CONN_SIZE array.
                RasEnumConnections(pEntries, ref cb, ref nConnections);

                // If the current buffer size is not zero.
                if (cb != 0)
                {
                    // Make call to get the RAS_CONN_SIZE array.
                    pEntries = new byte[cb];
                    BitConverter.GetBytes(CONNECTION_SIZE).CopyTo(pEntries, 0);

                    // If the function fails, return an empty list.
                    if (RasEnumConnections(pEntries, ref cb, ref nConnections) != 0)
                        return connections;

                    // Look through the RAS_CONN_SIZE array for the RAS_CONN_SIZE for the specified entry.
                    for (int i = 0; i < nConnections; i++)
                    {
                        // Copy an RAS_CONN_SIZE structure back from the pEntries byte array.
                        byte[] entry = new byte[CONNECTION_SIZE];
                        Buffer.BlockCopy(pEntries, CONNECTION_SIZE * i, entry, 0, entry.Length);

                        // create a connection class for this entry if it matches our entry name
                        string name = Encoding.Unicode.GetString(entry, CONNECTION_NAME_OFFSET, RAS_MAX_ENTRY_NAME * 2);
                        // The name field is padded with NULs, so trimming them is needed before
                        // comparing.
                        if (name.TrimEnd('\0') == this._name)
                        {
                            connections.Add(new RasConnection(BitConverter.ToInt32(entry, CONNECTION_HANDLE_OFFSET)));
                        }
                    }
                }

                // if no connection, return blank list
                return connections;
            }
        }

        /// <summary>
        /// Always starts with "None", so the list is never empty.
        /// </summary>
        static public List<string> Entries
        {
            get
            {
                List<string> entryNames = new List<string>();
                entryNames.Add("None");

                int lpcb = 0;
                int lpcEntries = 0;


                // Call the function once to determine the size of the RAS_ENTRY array.
                byte[] pEntries = new byte[ENRTY_SIZE];
                Buffer.BlockCopy(BitConverter.GetBytes(pEntries.Length), 0, pEntries, 0, 4);
                // The first call passes a null buffer only to learn the needed size in lpcb. Its
                // nonzero result is what triggers the second call.
                RasResult result = RasEnumEntries(null, null, null, ref lpcb, out lpcEntries);

                // If the current buffer size is not zero.
                if (0 != result)
                {
                    // Make call to get the RAS_ENTRY array.
                    pEntries = new byte[lpcb];
                    Buffer.BlockCopy(BitConverter.GetBytes(pEntries.Length), 0, pEntries, 0, 4);
                    result = RasEnumEntries(null, null, pEntries, ref lpcb, out lpcEntries);


                }

                for (int i = 0; i < lpcEntries; i++)
                {
                    // Copy an RAS_ENTRY structure back from the pEntries byte array.
                    byte[] entry = new byte[ENRTY_SIZE];
                    Buffer.BlockCopy(pEntries, i * ENRTY_SIZE, entry, 0, entry.Length);
                    // Offset 4 and 42 bytes are the same values as ENTRY_NAME_OFFSET and
                    // RAS_MAX_ENTRY_NAME*2.
                    entryNames.Add(Encoding.Unicode.GetString(entry, 4, 42).TrimEnd('\0'));
                }

                return entryNames;

            }
        }

        #endregion

        #region Constructors

        public RasEntry(string entryName):
            this(entryName, false)
        {
        }

        public RasEntry(string entryName, bool asynchDial)
        {
            _name = entryName;
            _asynchDial = asynchDial;
            GetExistingConnection();
        }

        #endregion

        private void GetExistingConnection()
        {
            List<RasConnection> connections = this.Connections;

            // if there are no connections, leave
            if (connections.Count == 0)
            {
                return;
            }

            // get a list of all connections with 'Connected' state
            // for now grab the first connection that is connected
            _connection = connections.Find(delegate(RasConnection conn) { return (conn.CurrentStatus == RasConnectionStatus.Connected); });

            // if none is connected, just set it to the first one in the list
            if (_connection == null)
            {
                _connection = connections[0];
            }
        }

        /// <summary>
        /// This method gets our RasDialParams data and checks to
        /// see if we actually got a result back since this won't fail
        /// so long as the entry exists.
        /// </summary>
        /// <param name="dialData"></param>
        /// <returns></returns>
        private RasResult GetDialParamsData(out byte[] dialData)
        {
            dialData = new byte[DIAL_PARAMS_SIZE];
            BitConverter.GetBytes(DIAL_PARAMS_SIZE).CopyTo(dialData, 0);
            // The entry name is written with its NUL terminator right after the four-byte size.
            Encoding.Unicode.GetBytes(_name + '\0').CopyTo(dialData, 4);
            int pfPassword = 0;
            RasResult result = RasGetEntryDialParams(null, dialData, ref pfPassword);

            if (RasResult.Success != result)
            {
                // we didn't get a return value corresponding
                // to a valid Entry Name so null out explicitly
                byte[] empty = new byte[2];
                empty.CopyTo(dialData, DIAL_PARAMS_USERNAME_OFFSET);
                empty.CopyTo(dialData, DIAL_PARAMS_PASSWORD_OFFSET);
                empty.CopyTo(dialData, DIAL_PARAMS_DOMAIN_OFFSET);

                // do the null out (create an 'empty' entry)
                result = RasSetEntryDialParams(String.Empty, dialData, false);
                
                if (RasResult.Success != result)
                {
                    return result;
                }

                // call the result again - this time it'll work
                result = RasGetEntryDialParams(null, dialData, ref pfPassword);

                if (RasResult.Success != result)
                {
                    return result;
                }
            }

            return result;
        }

        private bool _dialing;
        private bool _asynchDial;
        public RasResult TryDial()
        {
            IntPtr pConnection = IntPtr.Zero;
            // Guards against starting a second dial while an asynchronous one has not finished.
            if (_dialing)
            {
                return RasResult.DialAlreadyInProgress;
            }

            byte[] dialData;
            RasResult dialDataResult = GetDialParamsData(out dialData);
            if (RasResult.Success != dialDataResult)
            {
                return dialDataResult;
            }

            // Stays true after an asynchronous dial until a callback reports a state above 3 or an
            // error.
            _dialing = true;
            RasResult result = RasResult.Unknown;

            if (_asynchDial)
            {
                // an async dial call pass in our Window handle
                result = RasDial(IntPtr.Zero, null, dialData, DIAL_TYPE, this.Hwnd, ref pConnection);
                // A dial refused at once posts no callback
                if (result != RasResult.Success)
                    _dialing = false;
            }
            else
            {
                // a non-async/ sync dial call pass in a 0 for the window handle
                result = RasDial(IntPtr.Zero, null, dialData, DIAL_TYPE, IntPtr.Zero, ref pConnection);
                _dialing = false;
            }
            // Replaced even when the dial fails, using whatever handle RasDial returned (possibly
            // zero).
            _connection = new RasConnection((int)pConnection);
            return result;
        }

        public RasResult Hangup()
        {
            // Hangup is refused while an asynchronous dial is pending.
            if (_dialing)
                return RasResult.DialAlreadyInProgress;

            List<RasResult> results = new List<RasResult>();

            foreach (RasConnection c in Connections)
            {
                results.Add(c.Hangup(HANGUP_TIMEOUT));
            }

            if (results.Count > 0)
            {
                // Returns the highest result code, so any failure outranks Success if Success is
                // the lowest value.
                return results.Max();
            }
            else
            {
                return RasResult.Success;
            }
        }

        #region callback stuff

        protected virtual void OnConnectionStatusChanged(RasConnectionStatus currentState, RasResult result)
        {
            // States above 3, or an error in any state, are taken as the end of dialing and allow a
            // new dial or a hangup.
            if ((int)currentState > 3 || result != RasResult.Success)
            {
                _dialing = false;
            }
            if (this.DialConnectionStatusChanged != null)
                DialConnectionStatusChanged(this, currentState, result);
        }

        /// <summary>
        /// handle async messages coming from Ras.
        /// </summary>
        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message pMsg)
        {
            if (pMsg.Msg == WM_RASDIALEVENT)
            {
                RasConnectionStatus state = (RasConnectionStatus)(int)pMsg.WParam;
                RasResult result = (RasResult)(int)pMsg.LParam;
                OnConnectionStatusChanged(state, result);
            }
            // Passed on to the base class after handling, so other messages keep working.
            base.WndProc(ref pMsg);
        }
        #endregion
    }
}
