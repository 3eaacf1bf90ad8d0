using System;
using System.Collections.Generic;
using System.Linq;

namespace BravoNor.StaticValues
{
    /// <summary>
    /// Defines the static configuration parameters
    /// </summary>
    internal class StaticParameterValues
    {
        /// <summary>
        /// Unless set otherwise, reading needs level 1 and writing needs level 3.
        /// </summary>
        private const int DEFAULT_MIN_READ_LEVEL = 1;
        private const int DEFAULT_WRITE_MIN_LEVEL = 3;

        private ParameterType _type = ParameterType.String;
        private string _measure = string.Empty;
        private string _validationRegex = string.Empty;
        private List<object> _options = new List<object>();
        private int _readMinLevel = DEFAULT_MIN_READ_LEVEL;
        private int _writeMinLevel = DEFAULT_WRITE_MIN_LEVEL;
        /// <summary>
        /// Defaults to true; set to false to have CreateDeltaParamsFile write the line commented
        /// out with '#'.
        /// </summary>
        private bool _isExportable = true;

        private SectionDef _section;

        /// <summary>
        /// Parameter section
        /// </summary>
        public SectionDef Section
        {
            get
            {
                return _section;
            }
        }

        private ParamDef _key;

        /// <summary>
        /// Parameter key
        /// </summary>
        public ParamDef Key
        {
            get
            {
                return _key;
            }
        }

        private int _orderBy;

        /// <summary>
        /// Order field is used for grouping/sorting parameters in the UI
        /// </summary>
        public int OrderBy
        {
            get
            {
                return _orderBy;
            }
        }

        /// <summary>
        /// Parameter type. Defaults to string
        /// </summary>
        public ParameterType Type
        {
            get { return _type; } set { _type = value; }
        }

        /// <summary>
        /// Parameter measurement unit
        /// </summary>
        public string Measure
        {
            get { return _measure; } set { _measure = value; }
        }   

        /// <summary>
        /// Validation Regular Expression
        /// </summary>
        public string ValidationRegex
        {
            get { return _validationRegex; } set { _validationRegex = value; }
        }

        /// <summary>
        /// List of available options for a list type parameter
        /// </summary>
        public List<object> Options
        {
            get { return _options; } set { _options = value; }
        }

        /// <summary>
        /// string of options separated by '|'
        /// </summary>
        public string StrOptions
        {
            // Joined with '|', the same separator Configuration uses for list values.
            get { return String.Join("|", Options.Select(o => o.ToString()).ToArray()); }
        }

        /// <summary>
        /// Minimum configuration access level for reading purposes
        /// </summary>
        public int ReadMinLevel 
        {
            get { return _readMinLevel; } set { _readMinLevel = value; }
        } 

        /// <summary>
        /// Minimum configuration access level for writing purposes
        /// </summary>
        public int WriteMinLevel
        {
            get { return _writeMinLevel; } set { _writeMinLevel = value; }
        }  

        private object _defaultValue;

        /// <summary>
        /// Default value for the parameter
        /// </summary>
        public object DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public bool IsExportable
        {
            get { return _isExportable; } set { _isExportable = value; }
        }

        /// <summary>
        /// Creates a new parameter
        /// </summary>
        /// <param name="section">Section</param>
        /// <param name="key">Key</param>
        /// <param name="orderBy">Value for UI grouping/sorting administrative software</param>
        /// <param name="defaultValue">Default value</param>
        public StaticParameterValues(SectionDef section, ParamDef key, int orderBy, object defaultValue)
        {
            _section = section;
            _key = key;
            _orderBy = orderBy;
            _defaultValue = defaultValue;

            // Each instance registers itself on construction, so creating one twice adds it twice.
            StaticParameterValuesCollection.Add(this);
        }
    }
}
