using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace CommonUtilities.BSP
{
    /// <summary>
    /// Wrapper for UxCore.dll
    /// </summary>
    public class BspReaders
    {
        #region Private constants

        /// <summary>
        /// Used both as the StringBuilder capacity and as the length passed to native calls, so the
        /// two always match.
        /// </summary>
        private const int MAX_READER_DATA_LENGTH = 64;

        /// <summary>
        /// Zero makes the native read return at once instead of waiting for a badge, so callers
        /// poll.
        /// </summary>
        private const int GET_DATA_TIMEOUT = 0;

        #endregion

        #region Private UxCore Dll Methods

        /// <summary>
        /// Opens a reader device using the default values.
        /// </summary>
        /// <param name="readerId">Reader identifier</param>
        /// <param name="readerTech">The reader's technology</param>
        /// <returns>Integer value</returns>
        [DllImport("UxCore.dll")] 
        private static extern int OpenReader([In]READER_ID readerId, [In]READER_TECHNOLOGY readerTech);

        /// <summary>
        /// Full-parameter open; OpenDevice passes zero for parity, terminator, fixed length and
        /// timeout.
        /// </summary>
        [DllImport("UxCore.dll")]
        private static extern int OpenReaderEx([In]READER_ID readerId, [In]READER_TECHNOLOGY readerTech,
            [In]READER_SERIAL_PROTOCOL protocol, [In]int comPort, [In]int baudrate, [In]int parity, [In]int terminator, [In]int fixedLen, [In]int timeout,
            [In]bool restoreConfig, [In]bool useReaderQueue);

        /// <summary>
        /// Read any data the reader sends into the reader-specific buffer.
        /// </summary>
        /// <param name="timeout">The time in milliseconds that will be spent waiting for input. If 0, will return immediately. If bigger than 0, waits the input.</param>
        /// <param name="badgeData">If success, will contain the data read from the reader. If failure, will be unchanged.</param>
        /// <param name="badgeDataLength">Allocated length of characters for the badgeData variable</param>
        /// <param name="readerVersus">Reader version</param>
        /// <param name="readerId">If success, will report which reader sent data. If failure, the value will be unchanged.</param>
        /// <param name="readerTech">Will returns the technology supported by the reader.</param>
        /// <returns>If success, any value greater than or equal 0. If failure, a value less than 0.</returns>
        [DllImport("UxCore.dll")]
        private static extern int GetReaderData(int timeout, [MarshalAs(UnmanagedType.LPTStr, SizeParamIndex = 2), Out] StringBuilder badgeData, [In]int badgeDataLength, out int readerVersus, out READER_ID readerId, READER_TECHNOLOGY readerTech);

        /// <summary>
        /// Closes the specified reader device and stops all processing. This method will wait for any reader processing to stop.
        /// </summary>
        /// <param name="readerId">The ID of the reader to close. If no reader is specified and forceAll is false, the function call will fail.</param>
        /// <param name="forceAll">
        /// Whether or not to force all readers to close. This will only apply if readerId is equal to RDR_ID_UNKNOWN.
        /// If forceAll and readerId are set to RDR_ID_UNKNOWN, all devices will be closed. This function will wait until they have all stopped. After this function is called I/O can no longer be performed with any files previously opened via the read(s) that were interruopted.
        /// </param>
        /// <returns>If successful returns true. If failure, returns false.</returns>
        [DllImport("UxCore.dll")]
        private static extern bool CloseReader(READER_ID readerId, bool forceAll);

        /// <summary>
        /// Each output buffer is followed by its length argument, and SizeParamIndex points at that
        /// length.
        /// </summary>
        [DllImport("UxCore.dll", CharSet = CharSet.Unicode, ExactSpelling = false)]
        private static extern bool ReadValnotiaData(READER_ID readerId, 
            string uid,
            [MarshalAs(UnmanagedType.LPTStr, SizeParamIndex = 3), Out] StringBuilder idPlant,
            [In]int idPlantLength,
            [MarshalAs(UnmanagedType.LPTStr, SizeParamIndex = 5), Out] StringBuilder idSystem, 
            [In]int idSystemLength ,
            [MarshalAs(UnmanagedType.LPTStr, SizeParamIndex = 7), Out] StringBuilder idTicket,
            [In]int idTicketlength,
            [MarshalAs(UnmanagedType.LPTStr, SizeParamIndex = 9), Out] StringBuilder name,
            [In]int nameLength); 

        /// <summary>
        /// Decode the string passed in 'InCode'. readerCodeDecodingType specifies the required decoding process...
        /// </summary>
        [DllImport("UxCore.dll")]
        private static extern int Decode([MarshalAs(UnmanagedType.LPTStr, SizeParamIndex = 1), Out] StringBuilder lptOutCode, [In]int dwCountOfOutCode, [In]string lptInCode, [In]int dwDecode);

        /// <summary>
        /// Public, unlike the other imports, so callers use it directly.
        /// </summary>
        [DllImport("UxCore.dll")]
        public static extern void RefreshCore();

        #endregion

        #region Public methods

        public static bool OpenDevice(READER_ID readerId, READER_TECHNOLOGY technology)
        {
            return OpenDevice(readerId, technology, 0);
        }

        /// <summary>
        /// Only the Serial TTL technology uses the ASCII protocol and the given baudrate; every
        /// other technology opens with the custom protocol, baudrate 0 and COM port 0.
        /// </summary>
        public static bool OpenDevice(READER_ID readerId, READER_TECHNOLOGY technology, int serialReaderBaudrate)
        {
            READER_SERIAL_PROTOCOL protocol = READER_SERIAL_PROTOCOL.READER_PROTOCOL_CUSTOM;
            int baudrate = 0;
            uint comPort = BspReaders.GetSerialPortFromReader(readerId, technology);

            // parameterization for SerialTTL connections
            if (technology == READER_TECHNOLOGY.RDR_TECH_SERIAL_TTL)
            {
                protocol = READER_SERIAL_PROTOCOL.READER_PROTOCOL_ASCII;
                baudrate = serialReaderBaudrate;
            }

            // Native OpenReaderEx reports success as 0.
            return (OpenReaderEx(readerId, technology, protocol, (int)comPort, baudrate, 0, 0, 0, 0, false, true) == 0);
        }

        /// <summary>
        /// Closes only this reader; forceAll false keeps the others open.
        /// </summary>
        public static bool CloseDevice(READER_ID readerId)
        {
            return CloseReader(readerId, false);
        }

        /// <summary>
        /// RDR_ID_UNKNOWN together with forceAll true closes every reader.
        /// </summary>
        public static bool CloseAllDevices()
        {
            return CloseReader(READER_ID.RDR_ID_UNKNOWN, true);
        }

        /// <summary>
        /// Returns false when no data is waiting or the call fails; rawData is then empty.
        /// </summary>
        public static bool GetDataFromReader(out string rawData, out int readVersus, out READER_ID readerId)
        {
            StringBuilder coreData = new StringBuilder(MAX_READER_DATA_LENGTH);

            // Initialize out variables
            rawData = string.Empty;

            // Any nonzero code, negative or positive, counts as "no data".
            if (GetReaderData(GET_DATA_TIMEOUT, coreData, MAX_READER_DATA_LENGTH, out readVersus, out readerId, READER_TECHNOLOGY.RDR_TECH_UNKNOWN) != 0)
                return false;

            // Sanitize data
            rawData = Regex.Replace(coreData.ToString(), "[^A-Za-z0-9]", string.Empty).ToUpper();

            return true;
        }

        /// <summary>
        /// With decoding off the input is returned unchanged, without calling the native decoder.
        /// </summary>
        public static bool DecodeData(string inRawData, int decodeType, out string outDecodedData)
        {
            // Initialize out variables
            outDecodedData = string.Empty;

            // No decode is needed, return same data
            if (decodeType == (int)READER_DECODE_TYPE.RDR_DECODE_OFF)
            {
                outDecodedData = inRawData;
                return true;
            }

            StringBuilder coreData = new StringBuilder(MAX_READER_DATA_LENGTH);

            bool result = (Decode(coreData, MAX_READER_DATA_LENGTH, inRawData, decodeType) == 0);
            if (!result)
                return false;

            outDecodedData = coreData.ToString();

            // Keep only the low nibble of each character for several data types
            if (decodeType == (int)READER_DECODE_TYPE.RDR_DECODE_CASTELSILCA_BADGE || decodeType == (int)READER_DECODE_TYPE.RDR_DECODE_ABB_BADGE)
            {
                StringBuilder newData = new StringBuilder(MAX_READER_DATA_LENGTH);

                for (int i = 0; i < outDecodedData.Length; i++)
                    newData.Append(Convert.ToChar((Convert.ToUInt16(outDecodedData[i]) & 0x0F) + '0'));

                outDecodedData = newData.ToString();
            }

            return true;
        }

        public static bool DecodeValnotiaData(READER_ID readerId, string rawData, out string plant, out string ticket, out string name)
        {
            StringBuilder plantCode = new StringBuilder(MAX_READER_DATA_LENGTH);
            StringBuilder systemCode = new StringBuilder(MAX_READER_DATA_LENGTH);
            StringBuilder ticketCode = new StringBuilder(MAX_READER_DATA_LENGTH);
            StringBuilder userName = new StringBuilder(MAX_READER_DATA_LENGTH);

            // Initialize out variables
            plant = string.Empty;
            ticket = string.Empty;
            name = string.Empty;

            // The system code is read into a buffer but never returned to the caller.
            bool result = ReadValnotiaData(readerId, rawData, plantCode, MAX_READER_DATA_LENGTH, systemCode, MAX_READER_DATA_LENGTH, ticketCode, MAX_READER_DATA_LENGTH, userName, MAX_READER_DATA_LENGTH);

            if (result)
            {
                plant = plantCode.ToString();
                ticket = ticketCode.ToString();
                name = userName.ToString();
            }

            return result;
        }

        /// <summary>
        /// Reverses the byte order of a 10-digit decimal UID. For example 0000000001 is hex
        /// 00000001 and becomes 01000000, which is 0016777216.
        /// </summary>
        public static bool DecodeValnotiaUID(string rawData, out string outDecodedData)
        {
            string hexDigits;
            string valnotiaUid;

            try
            {
                // Anything but exactly 10 characters, a non-numeric string or a null ends up in
                // the catch and returns false.
                if (rawData.Length != 10)
                    throw new Exception();

                ulong iRawData = ulong.Parse(rawData);
                // Values above 0xFFFFFFFF give more than 8 hex digits, and only the last 8 are
                // swapped while the leading digits are dropped.
                hexDigits = iRawData.ToString("X").PadLeft(8,'0');
                valnotiaUid = String.Empty;
                valnotiaUid += hexDigits.Substring(6, 2);
                valnotiaUid += hexDigits.Substring(4, 2);
                valnotiaUid += hexDigits.Substring(2, 2);
                valnotiaUid += hexDigits.Substring(0, 2);
                outDecodedData = ulong.Parse(valnotiaUid, System.Globalization.NumberStyles.HexNumber).ToString().PadLeft(10,'0');

                return true;
            }
            catch
            {
                outDecodedData = string.Empty;
                return false;
            }
        }

        public static uint GetSerialPortFromReader(READER_ID readerId)
        {
            return GetSerialPortFromReader(readerId, READER_TECHNOLOGY.RDR_TECH_SERIAL_TTL);
        }

        /// <summary>
        /// Only Serial TTL readers have a COM port: reader 1 uses 3, reader 3 uses 2, and every
        /// other reader or technology gets 0.
        /// </summary>
        public static uint GetSerialPortFromReader(READER_ID readerId, READER_TECHNOLOGY technology)
        {
            if (technology != READER_TECHNOLOGY.RDR_TECH_SERIAL_TTL)
                return 0;

            switch (readerId)
            {
                case READER_ID.RDR_ID_READER1:
                    return 3;
                case READER_ID.RDR_ID_READER3:
                    return 2;
                default:
                    return 0;
            }
        }

        #endregion

    }
}
