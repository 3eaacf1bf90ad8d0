using System;
using System.Collections.Generic;
using System.Linq;
using CommonUtilities.ExtensionMethods;
using CommonUtilities.BSP;

namespace CommonUtilities.SmartCard
{
    /// <summary>
    /// Wraps ISO 7816 APDU exchange over a serial reader and keeps the EF attributes decoded by the
    /// last Select, which ReadFile, ReadRecords, UpdateRecord and UpdateFile rely on for their
    /// bounds.
    /// </summary>
    public class SmartCard_ISO7816
    {
        #region Properties

        private const uint SERIAL_TIMEOUT_MSEC = 1000;

        protected const byte MAX_CMD_SIZE = 248;
        /// <summary>
        /// Le travels in one byte, so responses are capped at 252 (0xFC) bytes; ReadFile splits
        /// longer reads into chunks of this size.
        /// </summary>
        protected const byte MAX_RSP_SIZE = 252;
        
        /// <summary>
        /// Zero means no reader: ExecCommand then fails without touching the port, and IsRealCard
        /// reports false.
        /// </summary>
        private uint SerialPort;

            /// <summary>
            /// Gets the type of the EF (the ISO7816_EF_TYPE immediately after a SELECT, or LINEAR_FIXED/TRANSPARENT if read_record/write_record reveals the EF_type)
            /// </summary>
        public ISO7816_EF_TYPE EF_Type { get; private set; }

            /// <summary>
            /// Gets the EF identifier found after a SELECT
            /// </summary>
        public ushort EF_Identif { get; private set; }

            /// <summary>
            /// Gets the EF size found after a SELECT
            /// </summary>
        public ushort EF_FileSize { get; private set; }

            /// <summary>
            /// Gets the size of the record after a SELECT (for LINEAR_FIXED EF types)
            /// </summary>
        public ushort EF_RecordSize { get; private set; }

            /// <summary>
            /// Gets the total number of record inside the selected EF (for LINEAR_FIXED EF types)
            /// </summary>
        public ushort EF_RecordCapacity { get { return (ushort)(EF_FileSize / EF_RecordSize); } }

            /// <summary>
        /// Gets the hexadecimal representation of the EF identifier
            /// </summary>
        public string EF_IdentifHex { get { return "0x" + EF_Identif.ToString("X4"); } }

        /// <summary>
        /// Gets a value indicating whether a ISO7816 card is present
        /// </summary>
        /// <value>
        /// 	<c>true</c> if a ISO7816 card is present, 
        /// 	<c>false</c> if we are just talking about the unit tests environment
        /// </value>
        public bool IsRealCard { get { return SerialPort != 0; } }

            #endregion

        /// <summary>
        /// EF_Type starts as UNKNOWN, so ReadFile refuses to run until a Select has decoded an FCI.
        /// </summary>
        public SmartCard_ISO7816(uint serial_port)
        {
            SerialPort = serial_port;
            EF_Type = ISO7816_EF_TYPE.UNKNOWN;
        }

        /// <summary>
        /// Exchange APDUs with the Card using a serial stream
        /// </summary>
        /// <param name="CLA">The ISO7816 type of instruction (always 0, unless it's a private one)</param>
        /// <param name="INS">The instruction (select, read, write, ...)</param>
        /// <param name="P1">The byte 1 of the command parameters</param>
        /// <param name="P2">The byte 2 of the command parameters</param>
        /// <param name="CmdData">An array containing the data to be sent to the card</param>
        /// <param name="MaxRspSize">The Le length (the max response size the launcher wants to get)</param>
        /// <param name="RspData">The returned data, without terminal response header. Might be an empty array or null if the request is not a valid transaction or the card is not present</param>
        public APDUResponse ExecCommand(byte CLA, byte INS, byte P1, byte P2, byte[] CmdData, byte MaxRspSize, out byte[] RspData)
        {
            RspData = null;
            // RspData stays null on this path and on every early return before the status bytes
            // are parsed, so callers must test Result before using it.
            if(SerialPort == 0) return new APDUResponse("unable to resolve the serial port to be used");
            if(CmdData == null) CmdData = new byte[0];

            if (CmdData.Length > MAX_CMD_SIZE) return new APDUResponse("Command data size = " + CmdData.Length + " exceed MAX_CMD_SIZE = " + MAX_CMD_SIZE);
            if (MaxRspSize > MAX_RSP_SIZE) return new APDUResponse("Max response size = " + MaxRspSize + " exceed MAX_RSP_SIZE = " + MAX_RSP_SIZE);

                // build buffer to be sent via serial
            string buffer_out_asc = CLA.ToHex() + INS.ToHex() + P1.ToHex() + P2.ToHex();
            // Lc and its data are only appended when there is data, and Le only when it is
            // non-zero, so a command with neither is just the four header bytes.
            byte LC = (byte)CmdData.Length;
            if (LC > 0) buffer_out_asc += LC.ToHex() + CmdData.ByteArrayToHexString();
            byte LE = MaxRspSize;
            if (LE > 0) buffer_out_asc += LE.ToHex();

                // Send serial command
            string buffer_in_asc;
            // The reader is sent "u", the hex APDU and a carriage return; the expected reply
            // length is the response bytes plus SW1 and SW2, doubled because each byte is two hex
            // characters: Le 252 gives (252 + 2) * 2 = 508.
            BspSerialPorts.SERIAL_RESULT serial_result = BspSerialPorts.SerialCommand(SerialPort,
                "u" + buffer_out_asc + "\r", out buffer_in_asc,
                SERIAL_TIMEOUT_MSEC, (MaxRspSize + 2) * 2);

            if (serial_result == BspSerialPorts.SERIAL_RESULT.TIMEOUT)
                return new APDUResponse(APDU_RESULT.COM_TIMEOUT, buffer_out_asc, buffer_in_asc);

            if (serial_result == BspSerialPorts.SERIAL_RESULT.ERROR)
                return new APDUResponse(APDU_RESULT.COM_ERROR, buffer_out_asc, buffer_in_asc);

            // A bare "F" from the reader is taken to mean no card, and is tested before the length
            // check that would otherwise class it as a malformed reply.
            if (buffer_in_asc == "F")
                return new APDUResponse(APDU_RESULT.CARD_NOT_PRESENT, buffer_out_asc, buffer_in_asc);

                // sanity check
            if (buffer_in_asc.Length < 4 || !buffer_in_asc.IsHex(0))
                return new APDUResponse(APDU_RESULT.RESPONSE_FAILURE, buffer_out_asc, buffer_in_asc);

                // read the SW1/SW2 status bytes
            byte[] bin = buffer_in_asc.Substring(buffer_in_asc.Length - 4).HexStringToByteArray();
            // The last four hex characters are always SW1 SW2; everything in front of them is the
            // response body, which may be empty.
            byte SW1 = bin[0];
            byte SW2 = bin[1];
            RspData = (buffer_in_asc.Substring(0, buffer_in_asc.Length - 4)).HexStringToByteArray();

                // find the status bytes in the terminal answer
            return new APDUResponse(SW1, SW2, buffer_out_asc, buffer_in_asc);
        }

            /// <summary>
            /// Performs a SELECT FILE command on the ISO7816 card, specifying the path
            /// </summary>
            /// <param name="path">a list of files to execute the select instruction on</param>
            /// <returns>The answer to the SELECT FILE command</returns>
        public APDUResponse Select(params ushort[] path)
        {
            // select the requested path with 1 or more Select File commands
            APDUResponse rsp = null;
            byte[] recoded_select_path = null;
            byte[] HexRspData = null;
            // The EF attributes are cleared first, so a failed select never leaves the values of
            // an earlier file in place.
            EF_Type = ISO7816_EF_TYPE.UNKNOWN; EF_Identif = 0; EF_FileSize = 0; EF_RecordSize = 0;
            
            // Each path element is selected in turn and the loop stops at the first failure; only
            // the FCI of the last element is decoded.
            for (int i = 0; i < path.Length; i++)
            {
                recoded_select_path = path[i].UInt16ToByteArray();
                rsp = ExecCommand(0x00, (byte)ISO7816_COMMAND.SELECT, 0x00, 0x00, recoded_select_path, MAX_RSP_SIZE, out HexRspData);

                if ((int)rsp.Result > 0) return rsp;
            }

            // tlv decode the FCI template
            byte cur = 0;
            // An empty path leaves rsp and HexRspData null, so this indexing needs at least one
            // path element.
            if (HexRspData[cur++] != (byte)ISO7816_TAG.FILE_CHARACTERISTICS)
            {
                rsp.ForceFailure("SELECT: response is not a FCI template");
                return rsp;
            }

            // The second byte must equal the template body length, i.e. the total minus the tag
            // and length bytes: a 20-byte reply must carry 0x12.
            if (HexRspData[cur++] != HexRspData.Length - 2)
            {
                rsp.ForceFailure("SELECT: response length check failure (found " + HexRspData[1].ToHex() + ", expected " + ((byte)(HexRspData.Length - 2)).ToHex() + ")");
                return rsp;
            }
            while (cur < HexRspData.Length)
            {
                byte cur_tag = HexRspData[cur++];
                // Every element inside the template must have a tag whose high nibble is 8, like
                // FILE_DESCRIPTOR; any other tag rejects the whole response.
                if ((cur_tag & 0xF0) != ((byte)ISO7816_TAG.FILE_DESCRIPTOR & 0xF0))
                {
                    rsp.ForceFailure("SELECT: file header element " + cur_tag.ToHex() + " is invalid (expected 8x)");
                    return rsp;
                }
                byte cur_len = HexRspData[cur++];
                // A zero-length element is rejected, which also guarantees that data[0] exists
                // further down.
                if (cur_len <= 0)
                {
                    rsp.ForceFailure("SELECT: file header element " + cur_tag.ToHex() + " length " + cur_len.ToHex() + "is invalid (should be greater than zero)");
                    return rsp;
                }

                List<byte> tagData = new List<byte>();
                for (int i = 0; i < cur_len; i++)
                    tagData.Add(HexRspData[cur++]);
                byte[] data = tagData.ToArray();

                // The file size is read from the FILE_DESCRIPTOR tag, and EF_RecordCapacity is
                // derived from it.
                if (cur_tag == (byte)ISO7816_TAG.FILE_DESCRIPTOR)
                    EF_FileSize = data.ByteArrayToUInt16();

                if (cur_tag == (byte)ISO7816_TAG.FILE_DESCRIPTION)
                {
                    if (data[0] == (byte)ISO7816_EF_TYPE.TRANSPARENT) EF_Type = ISO7816_EF_TYPE.TRANSPARENT;

                    if (data[0] == (byte)ISO7816_EF_TYPE.LINEAR_FIXED)
                    {
                        EF_Type = ISO7816_EF_TYPE.LINEAR_FIXED;

                        // The record size is a single byte when the description is three bytes
                        // long and two bytes when it is four; any other length leaves
                        // EF_RecordSize at 0.
                        switch (data.Length)
                        {
                            case 3: EF_RecordSize = (ushort)data[2]; break;
                            case 4: EF_RecordSize = new byte[] { data[2], data[3] }.ByteArrayToUInt16(); break;
                        }
                    }
                }

                if (cur_tag == (byte)ISO7816_TAG.FILE_ID)
                    EF_Identif = data.ByteArrayToUInt16();
            }
            
            return rsp;
        }

            /// <summary>
            /// Requests SAM the server challenge for a mutual authentication (with ExternalAuthenticat)
            /// </summary>
            /// <param name="rsp">the complete answer of the GetChallenge command</param>
            /// <param name="ExpectedRspSize">the expected size of rsp</param>
        public APDUResponse GetChallenge(out byte[] rsp, byte ExpectedRspSize)
        {
            return ExecCommand(0x00, (byte)ISO7816_COMMAND.GET_CHALLENGE, 0x00, 0x00,
                null, ExpectedRspSize, out rsp);
        }

            /// <summary>
            /// Requests SAM the server challenge for a mutual authentication (with ExternalAuthenticat)
            /// </summary>
            /// <param name="rsp">the complete answer of the GetChallenge command</param>
        public APDUResponse GetChallenge(out byte[] rsp)
        {
            return GetChallenge(out rsp, MAX_RSP_SIZE);
        }

            /// <summary>
            /// Performs a mutual authentication given the key number and the encrypted challenge
            /// </summary>
            /// <param name="KeyNr">the decimal number of the key to use (the encryption key is k(KeyNr - 1))</param>
            /// <param name="CryptoData">the encrypted data used by the card to ensure that SAM knows the encryption key</param>
            /// <param name="Custom">use a custom instruction number to perform the operation</param>
            public APDUResponse ExternalAuthenticate(byte KeyNr, byte[] CryptoData, bool Custom)
            {
                byte[] rspData;
                // CLA 0x80 selects the proprietary class. P2 sets bit 7 and puts KeyNr - 1 in the
                // low five bits: KeyNr 3 gives 0x82.
                return ExecCommand(Custom ? (byte)0x80 : (byte)0x00,
                    (byte)ISO7816_COMMAND.EXTERNAL_AUTHENTICATE, 0x00, (byte)(0x80 + ((KeyNr - 1) & 0x1F)),
                    CryptoData, 0xFC, out rspData);
            }

            /// <summary>
            /// Reads the file content without performing a select operation first (initial offset will be 0x0000)
            /// the transaction will be performed in chunks of max. 0xFC bytes if needed
            /// </summary>
            /// <param name="data">the file read</param>
            /// <param name="data_size">the length in bytes the file to be read</param>
        public APDUResponse ReadFile(out byte[] data, ushort data_size)
        {
            return ReadFile(out data, data_size, 0x0000);
        }
        
            /// <summary>
        /// Reads the file content without performing a select operation first (direct access)
        /// the transaction will be performed in chunks of max. 0xFC bytes if needed
            /// </summary>
            /// <param name="data">the file read</param>
            /// <param name="data_size">the length in bytes the file to be read</param>
            /// <param name="base_offset">the position in the file to start reading from</param>
        public APDUResponse ReadFile(out byte[] data, ushort data_size, ushort base_offset)
        {
            data = new byte[0];
            APDUResponse rsp = null;
            byte[] rspData = null;
            
            // A select must have succeeded and decoded a file type first, since EF_FileSize bounds
            // the read.
            if (EF_Type == ISO7816_EF_TYPE.UNKNOWN)
                return new APDUResponse("ISO7816.ReadFile: need a well-known EF");

            // A size of zero means the whole file, and any size is clamped to EF_FileSize;
            // base_offset is not part of the clamp.
            data_size = (ushort)Math.Min(data_size == 0 ? EF_FileSize : data_size, EF_FileSize);
            for (ushort i = 0; i < data_size; )
            {
                // Each chunk is at most 252 bytes: a 600-byte read takes three commands of 252,
                // 252 and 96 bytes at offsets 0, 252 and 504.
                byte cur_size = (byte)Math.Min(MAX_RSP_SIZE, data_size - i);
                ushort cur_offset = (ushort)(base_offset + i);
                byte[] offset = cur_offset.UInt16ToByteArray();
                rsp = ExecCommand(0x00, (byte)ISO7816_COMMAND.READ_BINARY, offset[0], offset[1],
                    null, cur_size, out rspData);

                if ((int)rsp.Result > 0) return rsp;
                // A short reply aborts the whole read, and data keeps only the chunks received
                // before it.
                if (rspData.Length != cur_size)
                {
                    rsp.ForceFailure("ReadFile: offset=" + i +
                        ", length=" + cur_size + "; unexpected response length = " + rspData.Length);
                    return rsp;
                }

                data = (data.ByteArrayToHexString() + rspData.ByteArrayToHexString()).HexStringToByteArray();
                i += (ushort)rspData.Length;
            }

            return rsp;
        }

            /// <summary>
        /// Reads one or more records without performing a select operation first (direct access)
            /// </summary>
            /// <param name="num_rec_start">the first record to be read</param>
            /// <param name="num_rec_max">the maximum number of record to be read (will be reduced if above MAX_RSP_SIZE)</param>
        /// <param name="rec_data">a list containing each record read</param>
        public APDUResponse ReadRecords(ushort num_rec_start, ushort num_rec_max, out List<byte[]> rec_data)
        {
            rec_data = new List<byte[]>();
            APDUResponse rsp = null;
            byte[] rspData = null;

                // truncate num_rec_max if greater than response buffer
            ushort max_readable_records = (ushort)(MAX_RSP_SIZE / EF_RecordSize);
            // A zero record size makes the division throw rather than reach this check; it only
            // catches records larger than 252 bytes.
            if (max_readable_records == 0)
                return new APDUResponse("ReadRecords: record size " + EF_RecordSize + " exceed MAX_RSP_SIZE " + MAX_RSP_SIZE);
            
                // limit to available records
            max_readable_records = (ushort)Math.Min(max_readable_records, Math.Max((EF_RecordCapacity - num_rec_start), 0));

            if (max_readable_records <= 0)
                return new APDUResponse("ReadRecords: record start " + num_rec_start +" over end of file");
            
            // A count of zero means as many as fit, and any count is clamped: with 30-byte records
            // at most 8 come back in one response.
            num_rec_max = (ushort)Math.Min(num_rec_max == 0 ? max_readable_records : num_rec_max, max_readable_records);

            // Always fits a byte, since num_rec_max * EF_RecordSize is bounded by 252.
            byte LE = (byte)(num_rec_max * EF_RecordSize);

                // from (0 based) to (1 based) indexing
            byte P1 = (byte)(num_rec_start + 1);
                // P2 = {index reference (always Record Number), multiple record mode (if num_rec_max>1)}
            byte P2 = (byte)(num_rec_max > 1 ? 0x05 : 0x04);
            
            rsp = ExecCommand(0x00, (byte)ISO7816_COMMAND.READ_RECORD, P1, P2,
                null, LE, out rspData);

            if ((int)rsp.Result > 0) return rsp;
            if (rspData.Length != LE)
            {
                rsp.ForceFailure("ReadRecord: num_rec_start=" + num_rec_start +
                    ", num_rec=" + num_rec_max + "; response size=" + LE + " unexpected response length = " + rspData.Length);
                return rsp;
            }

            for (int i = 0; i < num_rec_max; i++)
                rec_data.Add(rspData.SubArray<byte>(i * EF_RecordSize, EF_RecordSize));
            
            return rsp;
        }

            /// <summary>
            /// Updates the record content without performing a select operation first (direct access)
            /// </summary>
            /// <param name="num_rec">the record number to be updated</param>
            /// <param name="rec_data">an array contatining the record content</param>
        public APDUResponse UpdateRecord(ushort num_rec, byte[] rec_data)
        {
            APDUResponse rsp = null;
            byte[] rspData = null;
            
                // sanity checks
            if (rec_data.Length != EF_RecordSize)
                return new APDUResponse("UpdateRecord: given data size " + rec_data.Length + " differs from record size " + EF_RecordSize);
            
            // num_rec is 0-based, so num_rec equal to EF_RecordCapacity is past the last record.
            if (num_rec >= EF_RecordCapacity)
                return new APDUResponse("UpdateRecord: record " + num_rec + " over end of file");

                // from (0 based) to (1 based) indexing
            byte P1 = (byte)(num_rec + 1);
                // P2 = {index reference (always Record Number), single record mode (Update Record applies to only one record)}
            byte P2 = (byte)0x04;
            rsp = ExecCommand(0x00, (byte)ISO7816_COMMAND.UPDATE_RECORD, P1, P2,
                rec_data, 0x00, out rspData);

            if ((int)rsp.Result > 0) return rsp;
            return rsp;
        }

            /// <summary>
            /// Updates the file content without performing a select operation first (direct access)
            /// </summary>
            /// <param name="pos_unit">position in the file where to start writing</param>
            /// <param name="unit_data">the file to be writtzen</param>
        public APDUResponse UpdateFile(ushort pos_unit, byte[] unit_data)
        {
            APDUResponse rsp = null;
            byte[] rspData = null;

            // The sum is computed in int, so a write reaching past 0xFFFF cannot wrap and slip
            // through the check.
            if (pos_unit + unit_data.Length > EF_FileSize)
                return new APDUResponse("UpdateFile: attempt to write from unit " + pos_unit + " for " + unit_data.Length +
                    " bytes over end of file");

            byte[] offset2 = pos_unit.UInt16ToByteArray();
            rsp = ExecCommand(0x00, (byte)ISO7816_COMMAND.UPDATE_BINARY,
                offset2[0], offset2[1],
                unit_data, 0x00, out rspData);

            if ((int)rsp.Result > 0) return rsp;
            
            return rsp;
        }
    }
}
