using System;

using CommonUtilities;
using System.Linq;


namespace ZTUtilities.Utility
{
    static class ZTStringFiller
    {
        /// <summary>
        /// Text that contains any non-digit is treated as text: it is cut on the right when
        /// forceMaxLength is set and trailing spaces are trimmed, but it is never padded. Text of
        /// digits only is treated as a number: it keeps its rightmost digits and is zero-padded on
        /// the left. For example "123" with length 5 gives "00123", and "123456" with length 4 and
        /// forceMaxLength gives "3456".
        /// </summary>
        public static String FillData(String data, Int32 totalLength, bool forceMaxLength)
        {
            // if data is filled with non-digit chars, is not a number, so pad to right
            if (data.ToCharArray().Count(c => !Char.IsDigit(c)) > 0)
            {
                if (data.Length > totalLength)
                {
                    if (forceMaxLength)
                    {
                        data = data.Substring(0, totalLength);
                    }
                }
                return data.TrimEnd();
            }
            else // pads left if its a number
            {
                if (data.Length > totalLength)
                {
                    if (forceMaxLength)
                    {
                        data = data.Substring(data.Length - totalLength, totalLength);
                    }
                }
                return data.PadLeft(totalLength, '0');
            }
        }
    }
}
