/*
 * Wraps the handle of an active RAS dial-up connection from coredll, reports its state and hangs
 * it up. CurrentStatus fills a 304-byte status buffer through RasGetConnectStatus and reads the
 * state from it as an Int32. Hangup issues RasHangUp, then polls CurrentStatus until the link
 * reports Disconnected or the timeout runs out. While one hangup is waiting, _hangingup makes a
 * second call return AlreadyDisconnecting.
 */
using System;

namespace CommonUtilities.RAS
{
    public class RasConnection
    {
        // PUBLIC MEMBERS --------------------------------------------------------------
        public IntPtr Handle { get { return _handle; } }
        public RasConnectionStatus CurrentStatus
        {
            get
            {
                // A zero handle and a failed status query both count as Disconnected, so the wait
                // loop in Hangup ends on either.
                if (_handle == IntPtr.Zero) return RasConnectionStatus.Disconnected;
                Byte[] status = new Byte[STATUS_SIZE];
                // dwSize
                BitConverter.GetBytes(STATUS_SIZE).CopyTo(status, 0);
                RasResult result = RasGetConnectStatus(_handle, status);
                if (result != RasResult.Success) return RasConnectionStatus.Disconnected;
                return (RasConnectionStatus)BitConverter.ToInt32(status, RAS_CONNECTION_STATE_OFFSET);
            }
        }

        // CONSTRUCTOR/DESTRUCTOR ------------------------------------------------------
        public RasConnection(Int32 connectionHandle)
        {
            // The Int32 handle is widened into an IntPtr; every member treats zero as no
            // connection.
            _handle = new IntPtr(connectionHandle);
        }

        // PUBLIC METHODS --------------------------------------------------------------
        public RasResult Hangup(Int32 hangupTimeout)
        {
            if (_handle == IntPtr.Zero) return RasResult.NoConnection;
            if (_hangingup) return RasResult.AlreadyDisconnecting;
            _hangingup = true;

            RasResult result = RasHangUp(_handle);
            // Polls every 100 ms, subtracting 100 from the timeout each time. With 250, the loop
            // sleeps three times (150, 50, then -50) and returns Disconnection if the link is
            // still up. A timeout of 0 or less still sleeps once before giving up.
            while (this.CurrentStatus != RasConnectionStatus.Disconnected)
            {
                System.Threading.Thread.Sleep(100);
                hangupTimeout -= 100;
                if (hangupTimeout <= 0)
                {
                    _hangingup = false;
                    return RasResult.Disconnection;
                }
            }
            // On success the method returns the result of RasHangUp itself, not the polled status.
            _hangingup = false;
            return result;
        }

        // DLL IMPORT ------------------------------------------------------------------
        [System.Runtime.InteropServices.DllImport("coredll", EntryPoint = "RasGetConnectStatus")]
        private static extern RasResult RasGetConnectStatus(IntPtr rasconn, Byte[] lprasconnstatus);
        [System.Runtime.InteropServices.DllImport("coredll", EntryPoint = "RasHangUp")]
        private static extern RasResult RasHangUp(IntPtr session);

        // PRIVATE MEMBERS -------------------------------------------------------------
        private const Int32 STATUS_SIZE = 304;
        /// <summary>
        /// Offset of the connection state Int32, right after the 4-byte size.
        /// </summary>
        private const Int32 RAS_CONNECTION_STATE_OFFSET = 4;
        private const Int32 RAS_CONNECTION_ERROR_OFFSET = 8;

        private IntPtr _handle;
        private Boolean _hangingup;
    }
}
