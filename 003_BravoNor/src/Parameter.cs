/*
 * Represents one configuration setting, named by a section and key pair, holding its current value
 * and the source it was last edited from. Its type, limits, options, access levels and default
 * come from a shared StaticParameterValues record fetched once in the constructor. Validate checks
 * a candidate value against those static rules, picking a numeric range test, an option match or a
 * pattern match by the parameter's type. The same pair builds the localization lookups and the
 * Section.Key text from ToString.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using CommonUtilities.Localization;
using SQLiteDBManager;
using BravoNor.StaticValues;
using CommonUtilities;

namespace BravoNor
{
    internal class Parameter
    {
        /// <summary>
        /// In localization file, section tag used to get a parameter description
        /// </summary>
        private const string CONFIGURATION_SECTION_LOCALIZATION_FILE = "Configuration";

        #region Instance Properties
        private SectionDef _section;
        public SectionDef Section
        {
            get { return _section; }
            set { _section = value; }
        }

        private ParamDef _key;
        public ParamDef Key
        {
            get { return _key; }
            set { _key = value; }
        }

        private Object _value;
        public Object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private Configuration.EditSources _editSource;
        public Configuration.EditSources EditSource
        {
            get { return _editSource; }
            set { _editSource = value; }
        }
        #endregion

        #region Static Properties
        private StaticParameterValues _fields;

        public int OrderBy => _fields.OrderBy;
        public ParameterType Type => _fields.Type;
        public string Measure => _fields.Measure;
        public List<object> Options => _fields.Options;
        /// <summary>
        /// This field holds one of two kinds of rule depending on Type. For Integer and Decimal it
        /// is a range written as [min,max], read by GetLowestLimit and GetHighestLimit. For the
        /// other types it is a regular expression, and an empty string turns the check off.
        /// </summary>
        public string ValidationRegex => _fields.ValidationRegex;
        public int ReadMinLevel => _fields.ReadMinLevel;
        public int WriteMinLevel => _fields.WriteMinLevel;
        public Object DefaultValue => _fields.DefaultValue;
        public bool IsExportable => _fields.IsExportable;

        /// <summary>
        /// The description is looked up under the composite key, such as Logging.Level, in the
        /// Configuration localization section, with the bare key name as the third argument.
        /// Parameters that share a key name in different sections therefore get separate entries.
        /// </summary>
        public string FieldDesc => Localize.GetStringLocalized(CONFIGURATION_SECTION_LOCALIZATION_FILE, Section.ToString() + "." + Key.ToString(), Key.ToString());

        public string SectionDesc => Localize.GetStringLocalized(CONFIGURATION_SECTION_LOCALIZATION_FILE, Section.ToString(), Section.ToString());
        #endregion

        #region Methods
        public Parameter(SectionDef section, ParamDef key)
        {
            _key = key;
            _section = section;

            // This throws when no static record was registered for the pair, so the collection
            // must be filled before any Parameter is built.
            _fields = StaticParameterValuesCollection.GetStaticValues(section, key);   
            _value = _fields.DefaultValue;
            _editSource = Configuration.EditSources.ZTApps;
        }

        /// <summary>
        /// Validation method
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Validate(Object value)
        {
            // A null value is validated as the empty string rather than rejected outright.
            string processValue = string.Empty;

            if (value != null)
            {
                processValue = value.ToString();
            }

            #region Boolean
            if (Type == ParameterType.Boolean)
            {
                bool valueBool;
                return ParseHelper.TryParse(processValue, out valueBool);
            }
            #endregion Boolean

            #region Decimal
            if (Type == ParameterType.Decimal)
            {
                Double valueDec;

                if (!ParseHelper.TryParse(processValue, out valueDec))
                    return false;

                // Both bounds are inclusive. With [10,200], the values 10, 150 and 200 pass and
                // 250 fails. Without a range the bounds are 0 and int.MaxValue, so a negative
                // value never passes.
                return (valueDec >= GetLowestLimit() && valueDec <= GetHighestLimit());
            }
            #endregion Decimal

            #region Integer
            if (Type == ParameterType.Integer)
            {
                int valueInt;

                if (!ParseHelper.TryParse(processValue, out valueInt))
                    return false;

                return (valueInt >= GetLowestLimit() && valueInt <= GetHighestLimit());
            }
            #endregion Integer

            #region Enumerated
            if ((Type == ParameterType.Enumerated) && Options != null && Options.Count > 0)
            {
                // The options are joined into one anchored alternation. For options Low and High
                // this gives ^(?:Low|High)$, so Low matches but Lower does not, and the match is
                // case-sensitive.
                return Regex.IsMatch(processValue, "^(?:" + string.Join("|", Options.Select(opt => opt.ToString()).ToArray()) + ")$");
            }
            #endregion Enumerated
            // All remaining types are more or less string so there is something to check with a regex

            // Void regex always return "true"
            if (ValidationRegex == string.Empty)
            {
                return true;
            }

            // The pattern is not anchored here. It needs its own ^ and $ to force a whole-value
            // match; otherwise a matching substring is enough.
            return Regex.IsMatch(processValue, ValidationRegex);
        }
        private int GetLowestLimit()
        {
            // Expression is: [lower,greater] so lower is 1 (one), greater is 2 (two)
            Match match = Regex.Match(ValidationRegex, @"^\[(\d+),(\d*)\]$");
            // Group 1 requires digits while the upper bound may be empty, so [10,] yields 10, and
            // [,200] fails the match and yields 0.
            if (match.Success)
            {
                // No null or empty check because regex checked it already
                return int.Parse(match.Groups[1].Value);
            }
            return 0;
        }
        private int GetHighestLimit()
        {
            // Expression is: [lower,greater] so lower is 1 (one), greater is 2 (two)
            Match match = Regex.Match(ValidationRegex, @"^\[(\d*),(\d+)\]$");
            // This mirrors the lower limit: [,200] yields 200, while [10,] fails the match and
            // gives int.MaxValue.
            if (match.Success)
            {
                // No null or empty check because regex checked it already
                return int.Parse(match.Groups[2].Value);
            }
            return int.MaxValue;
        }

        /// <summary>
        /// This maps the type passed in, not this instance's Type. Boolean and Integer get their
        /// own column types; every other value, Decimal included through the default branch,
        /// becomes Varchar.
        /// </summary>
        public SQLiteDBType GetDBType(ParameterType paramType)
        {
            switch (paramType)
            {
                case ParameterType.Boolean :
                    {
                        return SQLiteDBType.Boolean;
                    }
                case ParameterType.Enumerated :
                    {
                        return SQLiteDBType.Varchar;
                    }
                case ParameterType.List :
                    {
                        return SQLiteDBType.Varchar;
                    }
                case ParameterType.Integer :
                    {
                        return SQLiteDBType.Int;
                    }
                case ParameterType.String :
                    {
                        return SQLiteDBType.Varchar;
                    }
                case ParameterType.CryptedString :
                    {
                        return SQLiteDBType.Varchar;
                    }
                default :
                    {
                        return SQLiteDBType.Varchar;
                    }
            }
        }


        /// <summary>
        /// Returns an identification string like as Section.Key
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Section.ToString() + "." + Key.ToString();
        }


        #endregion
    }
}
