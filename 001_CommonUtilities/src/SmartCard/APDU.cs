/*
 * Turns the two status bytes of a smart-card APDU response into a result category and a readable
 * qualifier, and keeps the raw command and response strings alongside. The byte constructor
 * switches on SW1 to choose the APDU_RESULT and, for several SW1 values, on SW2 to choose the
 * text. The other constructors and the Force methods set the result or the messages directly, with
 * no decoding. ErrCode and ErrMessage are recomputed on each read, and APDUResponseException
 * carries a response whose ErrMessage becomes the exception message.
 */
using System;
using CommonUtilities.ExtensionMethods;

namespace CommonUtilities.SmartCard
{
    public class APDUResponse
    {
        /// <summary>
        /// Both bytes stay 0 unless the byte constructor sets them, and SW1 of 0 makes ErrMessage
        /// leave out the code and qualifier part.
        /// </summary>
        private byte SW1;
        private byte SW2;

        public APDU_RESULT Result { get; private set; }
        /// <summary>
        /// Built on every read from SW1 followed by SW2, using ByteArrayToHexString.
        /// </summary>
        public string ErrCode { get { return ExtensionMethods.ExtensionMethods.ByteArrayToHexString(new[] { SW1, SW2 }); } }
        public string ErrQualif { get; private set; }
        public string ErrMsgExt { get; private set; }
        /// <summary>
        /// Joins the Result member name, then ": code - qualifier" only when SW1 &gt; 0, then ";
        /// extension" only when ErrMsgExt is not empty. For example, SW1 0x6A with SW2 0x82 gives
        /// "APDU_CHECK_ERROR: " plus the code and " - File or application not found". A
        /// message-only response gives "RESPONSE_FAILURE; " plus the message.
        /// </summary>
        public string ErrMessage { get { return (Result.ToString() + (SW1 > 0 ? ": " + ErrCode + " - " + ErrQualif : string.Empty) + (ErrMsgExt!= string.Empty ? "; " + ErrMsgExt : string.Empty)).TrimEnd(); } }
        public string RawCmd { get; private set; }
        public string RawRsp { get; private set; }

        /// <summary>
        /// Starts every string field as empty so that ErrMessage can concatenate and compare them.
        /// Result is not set here and keeps the enum's default value.
        /// </summary>
        public APDUResponse()
        {
            this.SW1 = 0;
            this.SW2 = 0;
            this.RawCmd = string.Empty;
            this.RawRsp = string.Empty;
            this.ErrQualif = string.Empty;
            this.ErrMsgExt = string.Empty;
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so ErrMsgExt is empty, then decodes the
        /// status bytes into Result and ErrQualif.
        /// </summary>
        public APDUResponse(byte pSW1, byte pSW2, string pCmd, string pRsp):this()
        {
            this.SW1 = pSW1;
            this.SW2 = pSW2;
            this.RawCmd = pCmd;
            this.RawRsp = pRsp;

            // SW1 picks the category. SW2 refines the text only under 0x62, 0x63, 0x64, 0x65,
            // 0x68, 0x69 and 0x6A; the other listed SW1 values get fixed text whatever SW2 is.
            switch (this.SW1)
            {
                //normal processing
                case (byte)0x90:
                    // SW2 is not examined here, so 0x90 with any second byte counts as OK.
                    Result = APDU_RESULT.OK;
                    ErrQualif = "OK";
                    break;
                case (byte)0x61:
                    Result = APDU_RESULT.OK;
                    // SW2 is the number of bytes still available, shown in decimal and through
                    // ToHex; SW2 0x10 shows as 16.
                    ErrQualif = "OK - still available data bytes = " + this.SW2.ToString() + " (0x" + this.SW2.ToHex() + ")";
                    break;
                //warning
                case (byte)0x62:
                    // An SW2 not listed below falls to the default text.
                    Result = APDU_RESULT.APDU_WARNING;
                    switch (this.SW2)
                    {
                        case (byte)0x81:
                            ErrQualif = "Part of returned data may be corrupted";
                            break;
                        case (byte)0x82:
                            ErrQualif = "End of file or record reached before reading Ne bytes";
                            break;
                        case (byte)0x83:
                            ErrQualif = "Selected file deactivated";
                            break;
                        case (byte)0x84:
                            ErrQualif = "File control information not formatted properly";
                            break;
                        case (byte)0x85:
                            ErrQualif = "Selected file in termination state";
                            break;
                        case (byte)0x86:
                            ErrQualif = "No input data available from a sensor on the card";
                            break;

                        default:
                            ErrQualif = "<state of non-volatile memory is unchanged>";
                            break;
                    }
                    break;
                case (byte)0x63:
                    Result = APDU_RESULT.APDU_WARNING;
                    // Only 0x81 has its own text; every other SW2 gets the default.
                    switch (this.SW2)
                    {
                        case (byte)0x81:
                            ErrQualif = "File filled up by last write";
                            break;

                        default:
                            ErrQualif = "<state of non-volatile memory has changed>";
                            break;
                    }
                    break;

                //execution error
                case (byte)0x64:
                    // SW1 0x64, 0x65 and 0x66 all map to APDU_EXEC_ERROR.
                    Result = APDU_RESULT.APDU_EXEC_ERROR;
                    switch (this.SW2)
                    {
                        case (byte)0x00:
                            ErrQualif = "EXECUTION ERROR";
                            break;
                        case (byte)0x01:
                            ErrQualif = "Immediate response required by the card";
                            break;

                        default:
                            ErrQualif = "<state of non-volatile memory is unchanged>";
                            break;
                    }
                    break;
                case (byte)0x65:
                    Result = APDU_RESULT.APDU_EXEC_ERROR;
                    switch (this.SW2)
                    {
                        case (byte)0x81:
                            ErrQualif = "Memory failure";
                            break;

                        default:
                            ErrQualif = "<state of non-volatile memory has changed>";
                            break;
                    }
                    break;
                case (byte)0x66:
                    Result = APDU_RESULT.APDU_EXEC_ERROR;
                    // Any SW2 gives the same text.
                    ErrQualif = "Security-related issue";
                    break;

                //check error
                case (byte)0x67:
                    // SW1 0x67 to 0x6F all map to APDU_CHECK_ERROR.
                    Result = APDU_RESULT.APDU_CHECK_ERROR;
                    ErrQualif = "Wrong length";
                    break;
                case (byte)0x68:
                    Result = APDU_RESULT.APDU_CHECK_ERROR;
                    switch (this.SW2)
                    {
                        case (byte)0x81:
                            ErrQualif = "Logical channel not supported";
                            break;
                        case (byte)0x82:
                            ErrQualif = "Secure messaging not supported";
                            break;
                        case (byte)0x83:
                            ErrQualif = "Last command of the chain expected";
                            break;
                        case (byte)0x84:
                            ErrQualif = "Command chaining not supported";
                            break;

                        default:
                            // An unmatched SW2, such as 0x00, gets this text.
                            ErrQualif = "Function in CLA not supported";
                            break;
                    }
                    break;
                case (byte)0x69:
                    Result = APDU_RESULT.APDU_CHECK_ERROR;
                    switch (this.SW2)
                    {
                        case (byte)0x81:
                            ErrQualif = "Command incompatible with file structure";
                            break;
                        case (byte)0x82:
                            ErrQualif = "Security status not satisfied";
                            break;
                        case (byte)0x83:
                            ErrQualif = "Authentication method blocked";
                            break;
                        case (byte)0x84:
                            ErrQualif = "Reference data not usable";
                            break;
                        case (byte)0x85:
                            ErrQualif = "Conditions of use not satisfied";
                            break;
                        case (byte)0x86:
                            ErrQualif = "Command not allowed (not current EF)";
                            break;
                        case (byte)0x87:
                            ErrQualif = "Expected secure messaging data objects missing";
                            break;
                        case (byte)0x88:
                            ErrQualif = "Incorrect secure messaging data objects";
                            break;

                        default:
                            ErrQualif = "Command not allowed";
                            break;
                    }
                    break;
                case (byte)0x6A:
                    Result = APDU_RESULT.APDU_CHECK_ERROR;
                    switch (this.SW2)
                    {
                        case (byte)0x80:
                            ErrQualif = "Incorrect parameters in the command data field";
                            break;
                        case (byte)0x81:
                            ErrQualif = "Function not supported";
                            break;
                        case (byte)0x82:
                            ErrQualif = "File or application not found";
                            break;
                        case (byte)0x83:
                            ErrQualif = "Record not found";
                            break;
                        case (byte)0x84:
                            ErrQualif = "Not ehough memory space in the file";
                            break;
                        case (byte)0x85:
                            ErrQualif = "Nc inconsistent with TLV structure";
                            break;
                        case (byte)0x86:
                            ErrQualif = "Incorrect parameters P1-P2";
                            break;
                        case (byte)0x87:
                            ErrQualif = "Nc inconsistent with parameters P1-P2";
                            break;
                        case (byte)0x88:
                            ErrQualif = "Reference data not found";
                            break;
                        case (byte)0x89:
                            ErrQualif = "File already exists";
                            break;
                        case (byte)0x8A:
                            ErrQualif = "DF name already exists";
                            break;

                        default:
                            ErrQualif = "Wrong parameters P1-P2";
                            break;
                    }
                    break;
                case (byte)0x6B:
                    Result = APDU_RESULT.APDU_CHECK_ERROR;
                    // No SW2 decoding; any second byte gives this text.
                    ErrQualif = "Wrong parameters P1-P2";
                    break;
                case (byte)0x6C:
                    Result = APDU_RESULT.APDU_CHECK_ERROR;
                    // SW2 carries the exact length to retry with; for example, 0x20 shows as 32.
                    ErrQualif = "Wrong Le field - exact number of available data bytes = " + this.SW2.ToString() + " (0x" + this.SW2.ToHex() + ")";
                    break;
                case (byte)0x6D:
                    Result = APDU_RESULT.APDU_CHECK_ERROR;
                    ErrQualif = "Instruction code not supported or invalid";
                    break;
                case (byte)0x6E:
                    Result = APDU_RESULT.APDU_CHECK_ERROR;
                    ErrQualif = "Class not supported";
                    break;
                case (byte)0x6F:
                    Result = APDU_RESULT.APDU_CHECK_ERROR;
                    ErrQualif = "No precise diagnosis";
                    break;

                default:
                    // Any SW1 not listed above, including 0x00, ends here.
                    Result = APDU_RESULT.APDU_UNKNOWN;
                    ErrQualif = "UNKNOWN APDU RESULT CODE";
                    break;
            }
        }
        /// <summary>
        /// No decoding happens here: SW1 stays 0 and ErrQualif stays empty, so ErrMessage is just
        /// the Result name.
        /// </summary>
        public APDUResponse(APDU_RESULT pResult, string pCmd, string pRsp) : this()
        {
            this.Result = pResult;
            this.RawCmd = pCmd;
            this.RawRsp = pRsp;
        }
        /// <summary>
        /// Used when no response bytes exist. RawCmd and RawRsp stay empty, and ErrMessage reads
        /// "RESPONSE_FAILURE; " plus the message.
        /// </summary>
        public APDUResponse(string pMessage) : this()
        {
            this.Result = APDU_RESULT.RESPONSE_FAILURE;
            this.ErrMsgExt = pMessage;
        }
        /// <summary>
        /// Keeps SW1, SW2 and the qualifier, so ErrMessage still shows the code and qualifier when
        /// SW1 &gt; 0, followed by the new message.
        /// </summary>
        public void ForceFailure(string pMessage)
        {
            this.Result = APDU_RESULT.RESPONSE_FAILURE;
            this.ErrMsgExt = pMessage;
        }
        public void ForceMessage(string pMessage)
        {
            // Replaces the decoded qualifier and drops any extension text; Result is left
            // unchanged.
            this.ErrQualif = pMessage;
            this.ErrMsgExt = string.Empty;
        }
        public void ForceOK()
        {
            // Only Result changes, so ErrMessage can still show an error code and qualifier after
            // "OK".
            this.Result = APDU_RESULT.OK;
        }
    }
    public class APDUResponseException : Exception
    {
        public APDUResponse Response { get; private set; }

        /// <summary>
        /// The base message is ErrMessage as it stands at construction. Later Force calls on
        /// Response change Response.ErrMessage but not the exception's Message.
        /// </summary>
        public APDUResponseException(APDUResponse r) : base(r.ErrMessage)
        {
            this.Response = r;
        }
    }
}
