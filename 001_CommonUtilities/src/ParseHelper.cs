using System;

namespace CommonUtilities
{
    /// <summary>The purpose of the ParseHelper class is to provide TryParse static methods for the basetypes.</summary>
    /// <example>bool parsed = ParseHelper.TryParse(text, out value);</example>
    /// <Has-a_relations>none</Has-a_relations>
    /// <Is-a_relations>none</Is-a_relations>
    /// <Design-patterns>none</Design-patterns>
    /// <Thread-Safe-class>no</Thread-Safe-class>
    internal static class ParseHelper
    {
        /// <summary>Parses a string into a int data type.</summary>
        /// <param name="s">string data to parse</param>
        /// <param name="result">the parsed data</param>
        /// <returns>true for successful parsing; false for unsuccessful parsing</returns>
        /// <Normal-state sy="false">Ordinary situation</Normal-state>
        /// <Alternative-state sy="false">none</Alternative-state>
        /// <Error-state alarm="false">none</Error-state>
        /// <UML sy="false">none</UML>
        public static bool TryParse(string s, out int result)
        {
            // The out parameter must be assigned on every path, so each catch writes the fallback
            // before false is returned. A failure and a real "0" give the same result value; only
            // the return value tells them apart.
            bool parsed = false;
            try
            {
                // Convert returns 0 for a null string, so null gives true with 0, while an empty
                // string fails. The text is read with the current culture. "12.5" fails instead of
                // rounding, and "2147483648" fails by overflow.
                result = System.Convert.ToInt32(s);
                parsed = true;
            }
            catch (System.FormatException)
            {
                result = 0;
            }
            catch (System.InvalidCastException)
            {
                result = 0;
            }
            catch (System.OverflowException)
            {
                result = 0;
            }

            return parsed;
        }

        /// <summary>Parses a string into a byte data type.</summary>
        /// <param name="s">string data to parse</param>
        /// <param name="result">the parsed data</param>
        /// <returns>true for successful parsing; false for unsuccessful parsing</returns>
        /// <Normal-state sy="false">Ordinary situation</Normal-state>
        /// <Alternative-state sy="false">none</Alternative-state>
        /// <Error-state alarm="false">none</Error-state>
        /// <UML sy="false">none</UML>
        public static bool TryParse(string s, out byte result)
        {
            bool parsed = false;
            try
            {
                // Range 0 to 255: "256" and "-1" fail by overflow. Null gives true with 0.
                result = System.Convert.ToByte(s);
                parsed = true;
            }
            catch (System.FormatException)
            {
                result = 0;
            }
            catch (System.InvalidCastException)
            {
                result = 0;
            }
            catch (System.OverflowException)
            {
                result = 0;
            }

            return parsed;
        }

        /// <summary>Parses a string into a short data type.</summary>
        /// <param name="s">string data to parse</param>
        /// <param name="result">the parsed data</param>
        /// <returns>true for successful parsing; false for unsuccessful parsing</returns>
        /// <Normal-state sy="false">Ordinary situation</Normal-state>
        /// <Alternative-state sy="false">none</Alternative-state>
        /// <Error-state alarm="false">none</Error-state>
        /// <UML sy="false">none</UML>
        public static bool TryParse(string s, out short result)
        {
            bool parsed = false;
            try
            {
                // Range -32768 to 32767. Outside values fail by overflow. Null gives true with 0.
                result = System.Convert.ToInt16(s);
                parsed = true;
            }
            catch (System.FormatException)
            {
                result = 0;
            }
            catch (System.InvalidCastException)
            {
                result = 0;
            }
            catch (System.OverflowException)
            {
                result = 0;
            }

            return parsed;
        }

        /// <summary>Parses a string into a long data type.</summary>
        /// <param name="s">string data to parse</param>
        /// <param name="result">the parsed data</param>
        /// <returns>true for successful parsing; false for unsuccessful parsing</returns>
        /// <Normal-state sy="false">Ordinary situation</Normal-state>
        /// <Alternative-state sy="false">none</Alternative-state>
        /// <Error-state alarm="false">none</Error-state>
        /// <UML sy="false">none</UML>
        public static bool TryParse(string s, out long result)
        {
            bool parsed = false;
            try
            {
                // Null gives true with 0. Values beyond the long range fail by overflow.
                result = System.Convert.ToInt64(s);
                parsed = true;
            }
            catch (System.FormatException)
            {
                result = 0;
            }
            catch (System.InvalidCastException)
            {
                result = 0;
            }
            catch (System.OverflowException)
            {
                result = 0;
            }

            return parsed;
        }

        /// <summary>Parses a string into a decimal data type.</summary>
        /// <param name="s">string data to parse</param>
        /// <param name="result">the parsed data</param>
        /// <returns>true for successful parsing; false for unsuccessful parsing</returns>
        /// <Normal-state sy="false">Ordinary situation</Normal-state>
        /// <Alternative-state sy="false">none</Alternative-state>
        /// <Error-state alarm="false">none</Error-state>
        /// <UML sy="false">none</UML>
        public static bool TryParse(string s, out decimal result)
        {
            bool parsed = false;
            try
            {
                // Parsed with the current culture's decimal separator. Exponent notation is not
                // accepted, so "1e3" fails with a format error.
                result = Convert.ToDecimal(s);
                parsed = true;
            }
            catch (System.FormatException)
            {
                result = 0;
            }
            catch (System.InvalidCastException)
            {
                result = 0;
            }
            catch (System.OverflowException)
            {
                result = 0;
            }

            return parsed;
        }

        /// <summary>Parses a string into a float data type.</summary>
        /// <param name="s">string data to parse</param>
        /// <param name="result">the parsed data</param>
        /// <returns>true for successful parsing; false for unsuccessful parsing</returns>
        /// <Normal-state sy="false">Ordinary situation</Normal-state>
        /// <Alternative-state sy="false">none</Alternative-state>
        /// <Error-state alarm="false">none</Error-state>
        /// <UML sy="false">none</UML>
        public static bool TryParse(string s, out float result)
        {
            bool parsed = false;
            try
            {
                // Goes through decimal first, so float text follows decimal rules. There is no
                // exponent, and values beyond the decimal range (about 7.9e28) fail by overflow
                // even though a float could hold them.
                result = Convert.ToSingle(Convert.ToDecimal(s));
                parsed = true;
            }
            catch (System.FormatException)
            {
                result = 0;
            }
            catch (System.InvalidCastException)
            {
                result = 0;
            }
            catch (System.OverflowException)
            {
                result = 0;
            }

            return parsed;
        }

        /// <summary>Parses a string into a double data type.</summary>
        /// <param name="s">string data to parse</param>
        /// <param name="result">the parsed data</param>
        /// <returns>true for successful parsing; false for unsuccessful parsing</returns>
        /// <Normal-state sy="false">Ordinary situation</Normal-state>
        /// <Alternative-state sy="false">none</Alternative-state>
        /// <Error-state alarm="false">none</Error-state>
        /// <UML sy="false">none</UML>
        public static bool TryParse(string s, out double result)
        {
            bool parsed = false;
            try
            {
                // Unlike the float and decimal overloads here, exponent notation is accepted:
                // "1e3" gives 1000.
                result = System.Convert.ToDouble(s);
                parsed = true;
            }
            catch (System.FormatException)
            {
                result = 0;
            }
            catch (System.InvalidCastException)
            {
                result = 0;
            }
            catch (System.OverflowException)
            {
                result = 0;
            }

            return parsed;
        }

        /// <summary>Parses a string into a sbyte data type.</summary>
        /// <param name="s">string data to parse</param>
        /// <param name="result">the parsed data</param>
        /// <returns>true for successful parsing; false for unsuccessful parsing</returns>
        /// <Normal-state sy="false">Ordinary situation</Normal-state>
        /// <Alternative-state sy="false">none</Alternative-state>
        /// <Error-state alarm="false">none</Error-state>
        /// <UML sy="false">none</UML>
        public static bool TryParse(string s, out sbyte result)
        {
            bool parsed = false;
            try
            {
                // Range -128 to 127. Outside values fail by overflow. Null gives true with 0.
                result = Convert.ToSByte(s);
                parsed = true;
            }
            catch (System.FormatException)
            {
                result = 0;
            }
            catch (System.InvalidCastException)
            {
                result = 0;
            }
            catch (System.OverflowException)
            {
                result = 0;
            }

            return parsed;
        }

        /// <summary>Parses a string into a uint data type.</summary>
        /// <param name="s">string data to parse</param>
        /// <param name="result">the parsed data</param>
        /// <returns>true for successful parsing; false for unsuccessful parsing</returns>
        /// <Normal-state sy="false">Ordinary situation</Normal-state>
        /// <Alternative-state sy="false">none</Alternative-state>
        /// <Error-state alarm="false">none</Error-state>
        /// <UML sy="false">none</UML>
        public static bool TryParse(string s, out uint result)
        {
            bool parsed = false;
            try
            {
                // Negative text such as "-1" fails by overflow. Null gives true with 0.
                result = Convert.ToUInt32(s);
                parsed = true;
            }
            catch (System.FormatException)
            {
                result = 0;
            }
            catch (System.InvalidCastException)
            {
                result = 0;
            }
            catch (System.OverflowException)
            {
                result = 0;
            }

            return parsed;
        }

        /// <summary>Parses a string into a ulong data type.</summary>
        /// <param name="s">string data to parse</param>
        /// <param name="result">the parsed data</param>
        /// <returns>true for successful parsing; false for unsuccessful parsing</returns>
        /// <Normal-state sy="false">Ordinary situation</Normal-state>
        /// <Alternative-state sy="false">none</Alternative-state>
        /// <Error-state alarm="false">none</Error-state>
        /// <UML sy="false">none</UML>
        public static bool TryParse(string s, out ulong result)
        {
            bool parsed = false;
            try
            {
                // Negative text fails by overflow. Null gives true with 0.
                result = System.Convert.ToUInt64(s);
                parsed = true;
            }
            catch (System.FormatException)
            {
                result = 0;
            }
            catch (System.InvalidCastException)
            {
                result = 0;
            }
            catch (System.OverflowException)
            {
                result = 0;
            }

            return parsed;
        }

        /// <summary>Parses a string into a ushort data type.</summary>
        /// <param name="s">string data to parse</param>
        /// <param name="result">the parsed data</param>
        /// <returns>true for successful parsing; false for unsuccessful parsing</returns>
        /// <Normal-state sy="false">Ordinary situation</Normal-state>
        /// <Alternative-state sy="false">none</Alternative-state>
        /// <Error-state alarm="false">none</Error-state>
        /// <UML sy="false">none</UML>
        public static bool TryParse(string s, out ushort result)
        {
            bool parsed = false;
            try
            {
                // Range 0 to 65535: "65536" and "-1" fail by overflow. Null gives true with 0.
                result = Convert.ToUInt16(s);
                parsed = true;
            }
            catch (System.FormatException)
            {
                result = 0;
            }
            catch (System.InvalidCastException)
            {
                result = 0;
            }
            catch (System.OverflowException)
            {
                result = 0;
            }

            return parsed;
        }

        /// <summary>Parses a string into a datetime data type.</summary>
        /// <param name="s">string data to parse</param>
        /// <param name="result">the parsed data</param>
        /// <returns>true for successful parsing; false for unsuccessful parsing</returns>
        /// <Normal-state sy="false">Ordinary situation</Normal-state>
        /// <Alternative-state sy="false">none</Alternative-state>
        /// <Error-state alarm="false">none</Error-state>
        /// <UML sy="false">none</UML>
        public static bool TryParse(string s, out DateTime result)
        {
            bool parsed = false;
            try
            {
                // Read with the current culture's date format. Null gives true with
                // DateTime.MinValue, the same value a failure leaves, so only the return value
                // tells them apart.
                result = System.Convert.ToDateTime(s);
                parsed = true;
            }
            catch (System.FormatException)
            {
                result = DateTime.MinValue;
            }
            catch (System.InvalidCastException)
            {
                result = DateTime.MinValue;
            }

            return parsed;
        }

        /// <summary>Parses a string into a bool data type.</summary>
        /// <param name="s">string data to parse</param>
        /// <param name="result">the parsed data</param>
        /// <returns>true for successful parsing; false for unsuccessful parsing</returns>
        /// <Normal-state sy="false">Ordinary situation</Normal-state>
        /// <Alternative-state sy="false">none</Alternative-state>
        /// <Error-state alarm="false">none</Error-state>
        /// <UML sy="false">none</UML>
        public static bool TryParse(string s, out bool result)
        {
            bool parsed = false;
            try
            {
                // Accepts "True" or "False" in any case, with surrounding whitespace. "1" and
                // "yes" fail. Null gives true with false.
                result = System.Convert.ToBoolean(s);
                parsed = true;
            }
            catch (System.FormatException)
            {
                // The fallback false equals a successful "False", so callers must check the return
                // value.
                result = false;
            }
            catch (System.InvalidCastException)
            {
                result = false;
            }

            return parsed;
        }
    }
}
