using System;
using System.Globalization;

namespace CommonUtilities
{
    class DataParser
    {
        /// <param name="throwEx">se true lancia eccezione in caso di errori di parse (alt: ritorna returnIfError)</param>
        /// <param name="returnIfError">ritorna questo valore in caso di errore</param>
        public static DateTime ParseExactDateTime(String dateTime, String format, Boolean throwEx, DateTime returnIfError)
        {
            try
            {
                // A fixed en-US culture keeps the parse the same whatever the device's regional
                // settings are.
                return DateTime.ParseExact(dateTime, format, CultureInfo.CreateSpecificCulture("en-US"));
            }
            catch (Exception ex)
            {
                if (throwEx)
                    throw ex;
                else
                    return returnIfError;
            }
        }

        /// <param name="returnIfError">ritorna questo valore in caso di errore</param>
        public static DateTime ParseExactDateTime(String dateTime, String format, DateTime returnIfError)
        {
            return DataParser.ParseExactDateTime(dateTime, format, false, returnIfError);
        }

        public static DateTime ParseExactDateTime(String dateTime, String format)
        {
            // When the parse fails, the current time comes back, so a parse error cannot be told
            // apart from a valid value.
            return DataParser.ParseExactDateTime(dateTime, format, DateTime.Now);
        }

        public static TimeSpan ParseExactTimeSpan(String timeSpan, String format)
        {
            return DataParser.ParseExactDateTime(timeSpan, format, DateTime.Today).TimeOfDay;
        }
        
        /// <summary>
        /// Turns "[+|-]HHMM" into minutes, e.g. "-0130" -&gt; -90; input shorter than 4 characters
        /// or not parseable gives 0.
        /// </summary>
        public static Int32 ParseTimeZoneBias(String timeZone)
        {
            try
            {
                if (timeZone.Length < 4) return 0;          //timezone non valido o non standard
                
                Int32 sign = 1;                             // + per default
                // Any fifth leading character other than '-' counts as positive.
                if (timeZone.Length == 5)                   //segno + - presente
                {
                    sign = (timeZone[0] == '-' ? -1 : 1);
                    timeZone = timeZone.Remove(0, 1);
                }
                String H = timeZone.Substring(0, 2);        //fino a carattere 0 -> 2 chars
                String M = timeZone.Substring(2, 2);        //dal carattere 2  -> 2 chars
                return ((Int32.Parse(H) * 60) + Int32.Parse(M)) * sign;
            }
            catch (Exception)
            {
                //in caso di errore di parsing sicramente è uno strano fuso orario
                //anziché interrompere il parsing dei dati lo ignoro e mi libero di lui.
            }
            return 0;
        }
    }
}
