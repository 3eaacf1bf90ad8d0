/*
 * Fills text templates that hold $-delimited tokens. FormatTransaction first resolves date and
 * time tokens through the shared formatter, then inserts badge, reason, direction and type values.
 * FormatGalnoVoData does the same for an outer template that embeds an already formatted
 * transaction and its hash.
 */
using System;
using BravoNor;
using ZTTransactions.Classes;
using ZTUtilities.Utility;

namespace ZTTransactions
{
    class DataFormatter
    {
        public static string FormatTransaction(string transactionFormat, DateTime dateTime, Direction direction, string idReason, string idTicket, string type)
        {
            // Date and time tokens are resolved before any badge, reason or direction value is
            // inserted into the text.
            string result = ZTStandardFormat.FormatAll(transactionFormat, dateTime);

            result = result.Replace("$badge$", idTicket);
            result = result.Replace("$reason$", idReason);
            result = result.Replace("$direction$", GetFormattedDirection(direction));
            result = result.Replace("$directionIU$", GetFormattedDirectionIU(direction));
            // The F and L token variants call the same filler with forceMaxLength false and true,
            // so one template can ask for either form of the same value.
            result = result.Replace("$badgeF$", FillIdTicket(idTicket, false));
            result = result.Replace("$reasonF$", FillIdReason(idReason, false));
            result = result.Replace("$badgeL$", FillIdTicket(idTicket, true));
            result = result.Replace("$reasonL$", FillIdReason(idReason, true));
            // optional
            result = result.Replace("$type$", type);

            return result;
        }

        public static string FormatGalnoVoData(string format, string formattedTransaction, string hashMD5, DateTime dateTime)
        {
            string result = ZTStandardFormat.FormatAll(format, dateTime);
            result = result.Replace("$transaction$", formattedTransaction);
            result = result.Replace("$hash$", hashMD5);

            return result;
        }

        private static string FillIdReason(string idReason, bool forceMaxLength)
        {
            // Reason codes are filled to a fixed width of 2.
            return ZTStringFiller.FillData(idReason, 2, forceMaxLength);
        }

        private static string FillIdTicket(string idTicket, bool forceMaxLength)
        {
            // The badge width is taken from the HR master DB configuration on each call, not fixed
            // in code.
            return ZTStringFiller.FillData(idTicket, Configuration.GetValueAsInt(SectionDef.HRMASTERDB, ParamDef.QTCHRBADGE), forceMaxLength);
        }

        private static string GetFormattedDirectionIU(Direction direction)
        {
            // Maps the numeric code to letters. Entry and None give "I", and Exit gives "U".
            return GetFormattedDirection(direction).Replace("1", "I").Replace("0", "U");
        }

        private static string GetFormattedDirection(Direction direction)
        {
            // None counts as an entry. Any value not listed also falls through to "1".
            switch (direction)
            {
                case Direction.None:
                case Direction.Entry:
                    return "1";
                case Direction.Exit:
                    return "0";
            }
            return "1";
        }
    }
}
