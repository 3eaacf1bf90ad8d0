/*
 * Keeps one loaded LanguageDictionary in static state and resolves strings against it. A lookup
 * falls back from the requested section to GLOBAL, and then to a default that is recorded,
 * returned as is or starred, depending on the language. UploadDictionary has to run before any
 * lookup, because the dictionary field starts null and the date-format defaults are created there.
 * Date formatting builds on the same lookups: day and month name tokens in a format string are
 * swapped for placeholders, the date is formatted with en-US, and each placeholder is then
 * replaced by a localized name from the DaysAndMonths section.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CommonUtilities.Localization
{
    /// <summary>
    /// Manager :: LocalizationService
    /// </summary>
    internal static class Localize
    {
        /// <summary>
        /// isInfo is false for the warning raised when a requested language has no dictionary, and
        /// true for the dictionary-switch message.
        /// </summary>
        public delegate void LanguageDictionaryEventHandler(string message, bool isInfo);

        /// <summary>
        /// Marks defaults returned for a missing key in languages other than ENG, so a default
        /// "Save" comes back as "*Save*".
        /// </summary>
        private const string NOT_LOCALIZED_SIGN = "*";
        private const string SECTION_DAY_MONTHS = "DaysAndMonths";
        private const string SECTION_DATETIME_FORMATS = "DateTimeFormats";

#region Private Static Fields
        /// <summary>
        /// Replaced whenever UploadDictionary selects a different language; GetStringLocalized
        /// reads it without a null check.
        /// </summary>
        private static LanguageDictionary _dictionary = null;
        /// <summary>
        /// Language chosen when UploadDictionary gets an empty name or one with no dictionary; only
        /// SetTerminalLanguage changes it.
        /// </summary>
        private static string _terminalLanguage = "ENG";
#endregion

#region Events
        public static event LanguageDictionaryEventHandler LanguageDictionaryChangedNotification;
#endregion

        /// <summary>
        /// Keys in the requested section shadow GLOBAL keys of the same name.
        /// </summary>
        public static string GetStringLocalized(string section, string key, string defaultValue)
        {
            if (_dictionary.ContainsKey(section, key))
                return _dictionary[section, key];

            if (_dictionary.ContainsKey("GLOBAL", key))
                return _dictionary["GLOBAL", key];

            // This pseudo-language never stores defaults, so its dictionary stays as created.
            if (_dictionary.Language == "do-not-localize")
                return defaultValue;
            
            if (_dictionary.Language == "ENG")
            {
                // Storing the default means the next lookup of the same section and key is
                // answered by the first check, until the dictionary is replaced.
                _dictionary.Add(section, key, defaultValue);  //Add to dictionary future modification
                return defaultValue;
            }
            
            return NOT_LOCALIZED_SIGN + defaultValue + NOT_LOCALIZED_SIGN;
        }

        public static void UploadDictionary(string language)
        { 
            // This pseudo-language skips the availability check and file loading, and replaces the
            // dictionary on every call, even when it is already active.
            if (language == "do-not-localize")
            {
                _dictionary = new LanguageDictionary("do-not-localize");
                SetDefaultDateTimePatterns();
                return;
            }

            // An empty name silently means the terminal language, while a non-empty name without a
            // dictionary raises a warning and falls back to it.
            bool hasToFallbackToTerminalLanguage = (language != string.Empty &&
                !LanguageDictionary.AvailableDictionaries().Contains(language));
            if (hasToFallbackToTerminalLanguage)
                LanguageDictionaryChangedNotification(language + " not present, switch dictionary to " + _terminalLanguage, false);

            string selectedLanguage = ((language == string.Empty) || hasToFallbackToTerminalLanguage) ? _terminalLanguage : language;
            // Reloading only on a language change keeps the current dictionary when the same
            // language is requested again, including ENG defaults added during lookups.
            if((_dictionary == null) || selectedLanguage != _dictionary.Language)
            {
                LanguageDictionaryChangedNotification("Dictionary switched to " + selectedLanguage, true);
                _dictionary = new LanguageDictionary(selectedLanguage);
                _dictionary.LoadFromFile();
                // The default formats are created at each load, so GetLocalizedFormat and
                // GetFormatToString throw until the first dictionary load.
                SetDefaultDateTimePatterns();
            }
        }

        public static void UploadDictionary()
        {
            // Loads the terminal language, or keeps it if it is already loaded.
            UploadDictionary(string.Empty);
        }

        /// <summary>
        /// Only validates and stores the name; the active dictionary is not reloaded, so the change
        /// shows on the next UploadDictionary that falls back to the terminal language.
        /// </summary>
        public static void SetTerminalLanguage(string terminalLanguage)
        {
            if (!LanguageDictionary.AvailableDictionaries().Contains(terminalLanguage))
                throw new System.IO.FileNotFoundException("Impossible configure " + terminalLanguage + ": file not found");

            _terminalLanguage = terminalLanguage;
        }

#region Localized Date and Time
        #region Dafault separators and patterns

        /// <summary>
        /// Source of the en-US day and month names used as defaults when DaysAndMonths has no
        /// entry.
        /// </summary>
        private static System.Globalization.DateTimeFormatInfo defaultCultureFormatInfo =
            new CultureInfo("en-US").DateTimeFormat;

        /// <summary>
        /// Keyed by format kind. GetLocalizedFormat and GetFormatToString index it directly, so a
        /// DateTimeFormat value without an entry here throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<DateTimeFormat, string> defaultFormats;
        /// <summary>
        /// Maps each name token to its placeholder. It is built on the first CustomReplacePatterns
        /// call, which GetFormattedDateTime makes before FormatDateTime reads this map.
        /// </summary>
        private static Dictionary<string, string> customReplacementPatterns;

        #endregion

        #region Public Methods
        /// <summary>
        /// Gets formatted and translated DateTime
        /// </summary>
        /// <param name="dateTime">Date and time to be translated and formatted.</param>
        /// <param name="format">Format (NOT FormatType) to be used.</param>
        /// <returns></returns>
        public static string GetFormattedDateTime(DateTime dateTime, string format)
        {
            // The placeholders use characters that custom .NET date formats copy literally, so
            // after formatting they mark where the localized names go; e.g. "dddd, MMMM dd"
            // becomes "!!!!, ???? dd" and then "!!!!, ???? 05".
            format = CustomReplacePatterns(format);
            return FormatDateTime(dateTime, format);
        }

        /// <summary>
        /// Gets formatted and translated DateTime
        /// </summary>
        /// <param name="dateTime">Date and time to be translated and formatted.</param>
        /// <param name="dtFormat">Format to get containing only the day</param>
        /// <returns></returns>
        public static string GetLocalizedDateTime(DateTime dateTime, DateTimeFormat dtFormat)
        {
            string format = GetFormatToString(dtFormat);
            // The pattern itself may come from the dictionary, so a language can reorder fields as
            // long as it uses the same tokens.
            return GetFormattedDateTime(dateTime, format);
        }

        /// <summary>
        /// Gets first day of week based on Dictionary definition
        /// </summary>
        /// <returns></returns>
        public static DayOfWeek GetFirstDayOfWeekLocalized()
        {
            int fdow = 1;
            // With no firstDayOfWeek entry, an ENG dictionary yields the default "0", which is
            // Sunday, and stores it; a result that fails to parse gives Monday instead.
            if (!ParseHelper.TryParse(GetStringLocalized(SECTION_DATETIME_FORMATS, "firstDayOfWeek", "0"), out fdow))
                return DayOfWeek.Monday;
            // Values of 7 or more wrap around, so 7 gives Sunday and 8 gives Monday.
            fdow = fdow % 7; //Prevent errors
            return (DayOfWeek)fdow;
        }

        /// <summary>
        /// Gets a localized DateTimeFormat based on ASCII codes defined in Locale
        /// </summary>
        /// <param name="format">Format to apply. MUST be included in DateTimeFormat</param>
        /// <returns></returns>
        public static string GetLocalizedFormat(DateTimeFormat format)
        {
            // Same lookup as GetFormatToString: the dictionary entry named after the enum value,
            // otherwise the built-in default.
            return GetStringLocalized(SECTION_DATETIME_FORMATS, format.ToString(), defaultFormats[format]);
        }

        public static string GetFormatToString(DateTimeFormat format)
        {
            return GetStringLocalized(SECTION_DATETIME_FORMATS, format.ToString(), defaultFormats[format]);
        }
        #endregion

        #region Private methods - Helpers
        /// <summary>
        /// Fills the defaults once; later calls find the map already set and leave it, so the
        /// defaults are the same for every language. They use US field order with a 12-hour clock
        /// and an AM/PM marker.
        /// </summary>
        private static void SetDefaultDateTimePatterns()
        {
            if (defaultFormats == null)
            {
                defaultFormats = new Dictionary<DateTimeFormat, string>();
                defaultFormats.Add(DateTimeFormat.DateShort, "MM/dd/yyyy");
                defaultFormats.Add(DateTimeFormat.DateLong1, "MMM dd, yyyy");
                defaultFormats.Add(DateTimeFormat.DateLong2, "MMMM dd, yyyy");
                defaultFormats.Add(DateTimeFormat.DateLong3, "ddd, MMM dd, yyyy");
                defaultFormats.Add(DateTimeFormat.DateLong4, "dddd, MMMM dd, yyyy");
                defaultFormats.Add(DateTimeFormat.MonthShort, "MM/yyyy");
                defaultFormats.Add(DateTimeFormat.MonthLong1, "MMM yyyy");
                defaultFormats.Add(DateTimeFormat.MonthLong2, "MMMM yyyy");
                defaultFormats.Add(DateTimeFormat.TimeMins, "hh:mm tt");
                defaultFormats.Add(DateTimeFormat.TimeSecs, "hh:mm:ss tt");
            }
        }
        
        private static string FormatDateTime(DateTime dateTime, string format)
        {
            // An empty format returns an empty string instead of being passed to ToString.
            if (format == string.Empty) return string.Empty;
            // A fixed en-US culture makes the remaining numeric fields and the AM/PM marker
            // independent of the machine's culture.
            string formattedDateTime = dateTime.ToString(format, CultureInfo.CreateSpecificCulture("en-US"));
            // Replacement runs in the order the map was filled, so "????" is replaced before "???"
            // could match inside it.
            foreach (var pattern in customReplacementPatterns)
            {
                formattedDateTime = CustomFormat(pattern.Key, formattedDateTime, dateTime);
            }
            return formattedDateTime;
        }

        private static string CustomFormat(string orginalPattern, string formattedDateTime, DateTime dateTime)
        {
            // replacedPattern is the placeholder that CustomReplacePatterns wrote for this token.
            string replacedPattern = customReplacementPatterns[orginalPattern];
            switch (orginalPattern)
            {
                case ("MMMM"):
                    return formattedDateTime.Replace(replacedPattern, GetLocalizedMonth(dateTime.Month, false));
                case ("MMM"):
                    return formattedDateTime.Replace(replacedPattern, GetLocalizedMonth(dateTime.Month, true));
                case ("dddd"):
                    return formattedDateTime.Replace(replacedPattern, GetLocalizedDay(dateTime.DayOfWeek, false));
                case ("ddd"):
                    return formattedDateTime.Replace(replacedPattern, GetLocalizedDay(dateTime.DayOfWeek, true));
                // Only a map key without a case here reaches this, and the text is left unchanged.
                default:
                    return formattedDateTime;
            }
        }

        private static string CustomReplacePatterns(string format)
        {
            if (customReplacementPatterns == null)
            {
                customReplacementPatterns = new Dictionary<string, string>();
                // Each four-letter token is added before its three-letter prefix, because
                // replacing "ddd" first would turn "dddd" into "!!!d".
                customReplacementPatterns.Add("dddd", "!!!!");
                customReplacementPatterns.Add("ddd", "!!!");
                customReplacementPatterns.Add("MMMM", "????");
                customReplacementPatterns.Add("MMM", "???");
            }

            foreach (var pattern in customReplacementPatterns)
            {
                format = format.Replace(pattern.Key, pattern.Value);
            }

            return format;
        }
        
        private static string GetLocalizedDay(DayOfWeek dayOfWeek, bool shortFormat)
        {
            // Keys combine the invariant English name in lower case with a suffix; e.g. Monday in
            // short form looks up "mondayShort" with default "Mon".
            string key = DateTimeFormatInfo.InvariantInfo.GetDayName(dayOfWeek).ToLower();
            string defaultValue = string.Empty;
            if (shortFormat)
            {
                key += "Short";
                defaultValue = defaultCultureFormatInfo.GetAbbreviatedDayName(dayOfWeek);
            }
            else
            {
                key += "Long";
                defaultValue = defaultCultureFormatInfo.GetDayName(dayOfWeek);
            }

            return GetStringLocalized(SECTION_DAY_MONTHS, key, defaultValue);
        }

        private static string GetLocalizedMonth(int month, bool shortFormat)
        {
            // month runs from 1 to 12 as DateTime.Month supplies it; e.g. 3 in long form looks up
            // "marchLong" with default "March".
            string key = DateTimeFormatInfo.InvariantInfo.GetMonthName(month).ToLower();
            string defaultValue = string.Empty;
            if (shortFormat)
            {
                key += "Short";
                defaultValue = defaultCultureFormatInfo.GetAbbreviatedMonthName(month);
            }
            else
            {
                key += "Long";
                defaultValue = defaultCultureFormatInfo.GetMonthName(month);
            }

            return GetStringLocalized(SECTION_DAY_MONTHS, key, defaultValue);
        }
        #endregion
#endregion
    }
}
