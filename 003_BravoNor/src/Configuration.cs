using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;

using SQLiteDBManager;
using CommonUtilities;
using BravoNor.StaticValues;

namespace BravoNor
{
    /// <summary>
    /// Manages the lifecycle (creation, import/export, read, write) of the configuration parameters
    /// </summary>
    internal class Configuration
    {
        /// <summary>
        /// Recorded with each row in the EDITSOURCE column so a stored value shows where its last
        /// change came from.
        /// </summary>
        public enum EditSources
        {
            Webservice,
            IxmeTia,
            WebConfig,
            FileImport,
            ZTApps,
            System
        }

        private const string CONFIG_TABLE_NAME = "CONFIGURATION";

        private const char LIST_SEPARATOR = '|';

        /// <summary>
        /// In-memory cache keyed by section and key; every getter reads from here, so values are
        /// only current after LoadParameters or a set call.
        /// </summary>
        private static DoubleKeyDictionary<SectionDef, ParamDef, Parameter> _parameters = new DoubleKeyDictionary<SectionDef, ParamDef, Parameter>();

        /// <summary>
        /// Filled by CreateConfigTable; InsertNewParameter depends on it, so LoadParameters must
        /// run before AddNewParameter.
        /// </summary>
        private static string insertStatement = string.Empty;

        #region Configuration getters

        /// <summary>
        /// Retrieves the value of the specified parameter as an integer signed int
        /// </summary>
        /// <param name="section">Section of the specified parameter</param>
        /// <param name="key">The parameter key</param>
        /// <returns></returns>
        public static int GetValueAsInt(SectionDef section, ParamDef key)
        {
            // Every typed getter throws FormatException when the stored text does not parse,
            // rather than returning a default.
            int val;
            if (ParseHelper.TryParse(GetValue(section, key), out val))
            {
                return val;
            }
            else
            {
                throw new FormatException();
            }
        }

        /// <summary>
        /// Retrieves the value of the specified parameter as an long signed int
        /// </summary>
        /// <param name="section">Section of the specified parameter</param>
        /// <param name="key">The parameter key</param>
        /// <returns></returns>
        public static long GetValueAsLong(SectionDef section, ParamDef key)
        {
            long val;
            if (ParseHelper.TryParse(GetValue(section, key), out val))
            {
                return val;
            }
            else
            {
                throw new FormatException();
            }
        }

        /// <summary>
        /// Retrieves the value of the specified parameter as a DateTime
        /// </summary>
        /// <param name="section">Section of the specified parameter</param>
        /// <param name="key">The parameter key</param>
        /// <returns></returns>
        public static DateTime GetValueAsDateTime(SectionDef section, ParamDef key)
        {
            DateTime val;
            if (ParseHelper.TryParse(GetValue(section, key), out val))
            {
                return val;
            }
            else
            {
                throw new FormatException();
            }
        }

        /// <summary>
        /// Retrieves the value of the specified parameter as a DateTime using the specified inputformat
        /// </summary>
        /// <param name="section">Section of the specified parameter</param>
        /// <param name="key">The parameter key</param>
        /// <param name="inputFormat">The DateTime input format</param>
        /// <returns></returns>
        public static DateTime GetValueAsDateTime(SectionDef section, ParamDef key, string inputFormat)
        {
            return DataParser.ParseExactDateTime(GetValue(section, key), inputFormat);
        }

        /// <summary>
        /// Retrieves the value of the specified parameter as a TimeSpan using the specified inputformat
        /// </summary>
        /// <param name="section">Section of the specified parameter</param>
        /// <param name="key">The parameter key</param>
        /// <param name="inputFormat">The TimeSpan input format</param>
        /// <returns></returns>
        public static TimeSpan GetValueAsTimeSpan(SectionDef section, ParamDef key, string inputFormat)
        {
            // Only the time-of-day part is kept; the date part produced by the format is
            // discarded.
            return GetValueAsDateTime(section, key, inputFormat).TimeOfDay;
        }

        /// <summary>
        /// Retrieves the value of the specified parameter as a decimal
        /// </summary>
        /// <param name="section">Section of the specified parameter</param>
        /// <param name="key">The parameter key</param>
        /// <returns></returns>
        public static decimal GetValueAsDecimal(SectionDef section, ParamDef key)
        {
            decimal val;
            if (ParseHelper.TryParse(GetValue(section, key), out val))
            {
                return val;
            }
            else
            {
                throw new FormatException();
            }
        }

        /// <summary>
        /// Retrieves the value of the specified parameter as a boolean
        /// </summary>
        /// <param name="section">Section of the specified parameter</param>
        /// <param name="key">The parameter key</param>
        /// <returns></returns>
        public static bool GetValueAsBool(SectionDef section, ParamDef key)
        {
            bool val;
            if (ParseHelper.TryParse(GetValue(section, key), out val))
            {
                return val;
            }
            else
            {
                throw new FormatException();
            }
        }

        /// <summary>
        /// Retrieves the value of the specified parameter as a float
        /// </summary>
        /// <param name="section">Section of the specified parameter</param>
        /// <param name="key">The parameter key</param>
        /// <returns></returns>
        public static float GetValueAsFloat(SectionDef section, ParamDef key)
        {
            float val;
            if (ParseHelper.TryParse(GetValue(section, key), out val))
            {
                return val;
            }
            else
            {
                throw new FormatException();
            }
        }

        /// <summary>
        /// Retrieves the value of the specified parameter as an enum
        /// </summary>
        /// <param name="section">Section of the specified parameter</param>
        /// <param name="key">The parameter key</param>
        /// <param name="typeOfEnum">Enumeration type</param>
        /// <returns></returns>
        public static Enum GetValueAsEnum(SectionDef section, ParamDef key, Type typeOfEnum)
        {
            return EnumHelper.GetEnumFromString(typeOfEnum, GetValue(section, key));
        }

        /// <summary>
        /// Retrieves the value of the specified parameter as a List of enums objects, from a pipe separated string
        /// </summary>
        /// <param name="section">Section of the specified parameter</param>
        /// <param name="key">The paraemter key</param>
        /// <param name="typeOfEnum">Enumeration type</param>
        /// <returns></returns>
        public static List<object> GetValueAsList(SectionDef section, ParamDef key, Type typeOfEnum)
        {
            // An empty stored value gives an empty list; without this check Split would yield one
            // empty element to convert.
            string strList = GetValue(section, key);
            return (strList == string.Empty) ? new List<object>() :
                strList.Split(LIST_SEPARATOR).ToList().ConvertAll(o => { return (object)EnumHelper.GetEnumFromString(typeOfEnum, o); });
        }

        /// <summary>
        /// Retrieves the value of the specified parameter as a List of objects (strings), from a pipe separated string
        /// </summary>
        /// <param name="section">Section of the specified parameter</param>
        /// <param name="key">The paraemter key</param>
        /// <returns></returns>
        public static List<object> GetValueAsList(SectionDef section, ParamDef key)
        {
            string strList = GetValue(section, key);
            // Same rule as the enum overload: empty text means no items, not one empty string.
            if (strList == string.Empty) return new List<object>();
            List<string> lst = strList.Split(LIST_SEPARATOR).ToList();
            return lst.ConvertAll(o => { return (object)o; });
        }

        /// <summary>
        /// Retrives the value of the parameter specified in section,key as the value object.ToString()
        /// </summary>
        /// <param name="section">Section of the specified parameter</param>
        /// <param name="key">The paraemter key</param>
        /// <returns></returns>
        public static string GetValue(SectionDef section, ParamDef key)
        {
            Parameter par = null;
            // A section and key pair not loaded from the table or added with AddNewParameter
            // throws here.
            if (_parameters.TryGetValue(section, key, out par))
            {
                return par.Value.ToString();
            }
            else
            {
                throw new Exception("Missing parameter: section=\"" + section + "\" key=\"" + key + "\"");
            }
        }

        #endregion

       #region Public methods (config)
        /// <summary>
        /// Returns ParametersList as a list of parameters
        /// </summary>
        public static List<Parameter> ParametersList
        {
            get
            {
                // Sorted by OrderBy on every read, so each call builds a new list.
                return _parameters.Values.OrderBy(par => par.OrderBy).ToList<Parameter>();
            }
        }

        /// <summary>
        /// Create configuration table on DB
        /// </summary>
        private static void CreateConfigTable()
        {
            try
            {
                List<SQLiteColumn> columns = new List<SQLiteColumn>();
                // SECTION and KEY together form the primary key, so a pair can be stored at most
                // once.
                columns.Add(new SQLiteColumn("SECTION", 50){PrimaryKey=true});
                columns.Add(new SQLiteColumn("KEY", 50){PrimaryKey=true});
                columns.Add(new SQLiteColumn("VALUE", 200));
                columns.Add(new SQLiteColumn("EDITSOURCE"));

                SQLiteTable configTable = new SQLiteTable(CONFIG_TABLE_NAME);
                configTable.CreateTable(columns);

                // Captured here for later inserts; the statement depends on the columns defined
                // above.
                insertStatement = configTable.GetInsertStatement();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Insert a new parameter into DB
        /// </summary>
        /// <param name="param">The parameter </param>
        private static void InsertNewParameter(Parameter param)
        {
            try
            {
                string value = param.Value.ToString();
                // Secret values are written encrypted; FillParameters decrypts them on load, so
                // the cache holds plain text.
                if (param.Type == ParameterType.CryptedString)
                {
                    value = PasswordEncryptor.Encrypt(value);
                }

                string command = DBUtils.EscapeCommand(insertStatement, new object[] { param.Section, param.Key, value, param.EditSource });
                SQLiteDatabase.ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fills parameters dictionary from DB
        /// </summary>
        private static void FillParameters()
        {
            try
            {
                // Cleared first so reloading replaces the cache instead of adding duplicates,
                // which the dictionary may reject.
                _parameters.Clear();

                Parameter par;

                # region Read parameters from the db CONFIGURATION table

                var reader = (SQLiteDatabase.ExecuteReader("SELECT * FROM " + CONFIG_TABLE_NAME));
                using (reader)
                while (reader.Read())
                {
                    Enum section = EnumHelper.GetEnumFromString(typeof(SectionDef), reader["SECTION"].ToString());

                    Enum key = EnumHelper.GetEnumFromString(typeof(ParamDef), reader["KEY"].ToString());

                    // Rows whose section or key no longer match an enum member are skipped rather
                    // than failing the whole load.
                    if (section != null && key != null)
                    {
                        // Type comes from the Parameter built from section and key, not from the
                        // stored row.
                        par = new Parameter((SectionDef)section, (ParamDef)key); 

                        if (par.Type == ParameterType.CryptedString)
                        {
                            par.Value = PasswordEncryptor.Decrypt(reader["VALUE"].ToString());
                        }
                        else
                        {
                            par.Value = reader["VALUE"].ToString();
                        }

                        par.EditSource = (EditSources)EnumHelper.GetEnumFromString(typeof(EditSources), reader["EDITSOURCE"].ToString());

                        _parameters.Add(par.Section, par.Key, par);
                    }

                    # endregion
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Updates the value of the specified configuration parameter
        /// </summary>
        /// <param name="section">The parameter section</param>
        /// <param name="key">The parameter key</param>
        /// <param name="newValue">The new parameter value</param>
        private static void UpdateValue(SectionDef section, ParamDef key, object newValue, EditSources editSource)
        {
            try
            {
                if (_parameters[section, key].Type == ParameterType.CryptedString)
                {
                    // Encrypted before the SQL is built so only the cipher text reaches the table.
                    newValue = PasswordEncryptor.Encrypt(newValue.ToString());
                }
                else if (_parameters[section, key].Type == ParameterType.List)
                {
                    string strValue = string.Empty;
                    // A List<object> is joined with '|', for example items A and B become "A|B";
                    // any other value is stored as its ToString.
                    if (newValue is List<object>)
                    {
                        foreach (object par in (newValue as List<object>))
                        {
                            strValue += par.ToString();
                            strValue += LIST_SEPARATOR;
                        }
                        newValue = strValue.TrimEnd(LIST_SEPARATOR);
                    }
                }

                // Single quotes are doubled so a value such as O'Brien stays inside the string
                // literal.
                string updateStatement =
                    String.Format("UPDATE CONFIGURATION SET VALUE='{0}', EDITSOURCE='{3}' WHERE SECTION='{1}' AND KEY='{2}'",
                    Convert.ToString(newValue).Replace("'", "''"), section, key, editSource);

                SQLiteDatabase.ExecuteNonQuery(updateStatement);

                // Decrypted again so the cache keeps plain text, matching what FillParameters
                // loads.
                if (_parameters[section, key].Type == ParameterType.CryptedString)
                {
                    newValue = PasswordEncryptor.Decrypt(newValue.ToString());
                }

                UpdateLocalValue(section, key, newValue);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates the configuration table on DB and loads the parameters from it
        /// </summary>
        public static void LoadParameters()
        {
            // The table is created before reading so FillParameters has a table to query and the
            // insert statement is set.
            CreateConfigTable();

            FillParameters();
        }

        /// <summary>
        /// Sets the local value of a parameter and saves it to DB.
        /// </summary>
        /// <param name="section">Section of the involved parameter</param>
        /// <param name="key">The involved parameter key</param>
        /// <param name="Value">The new value of the parameter</param>
        /// <returns></returns>
        public static bool SetParameterValue(SectionDef section, ParamDef key, object value, EditSources editSource)
        {
            // Compared as text, so an equal value is neither written nor given a new edit source,
            // and false is returned.
            if (_parameters[section, key].Value.ToString().Equals(value.ToString()))
            {
                return false;
            }
            else
            {
               UpdateValue(section, key, value, editSource);
               return true;
            }
        }

        /// <summary>
        /// Validates the parameter section,key with the specified value, telling if the value is compliant with the parameter specified regex
        /// </summary>
        /// <param name="section">Section of the involved parameter</param>
        /// <param name="key">The involved parameter key</param>
        /// <param name="value">Value to be validated</param>
        /// <returns></returns>
        public static bool TestValidation(SectionDef section, ParamDef key, object value)
        {
            return _parameters[section, key].Validate(value);
        }

        /// <summary>
        /// validates and tests the parameter section,key with the passed value, telling if the value differs from the parameter current value
        /// </summary>
        /// <param name="section">Section of the involved parameter</param>
        /// <param name="key">The involved parameter key</param>
        /// <param name="value">Value to be validated</param>
        /// <returns></returns>
        public static bool TestWritabilty(SectionDef section, ParamDef key, object value)
        {
            // True only when the value passes validation and differs from the current one as text.
            return TestValidation(section, key, value) && !_parameters[section, key].Value.ToString().Equals(value.ToString());
        }

        /// <summary>
        /// Creates a .txt file containing only the parameters that differ from their default values
        /// </summary>
        /// <param name="path">Path where the .txt file will be saved</param>
        /// <returns></returns>
        public static bool CreateDeltaParamsFile(string path)
        {
            bool result;
            try
            {
                using (StreamWriter outputFile = new StreamWriter(path))
                {
                    // Only values whose text differs from the default are written, each as
                    // Section.Key=Value.
                    foreach (Parameter par in ParametersList.Where(p=> !p.Value.ToString().Equals(p.DefaultValue.ToString())))
                    {
                        // Parameters not marked exportable are written with a leading '#', which
                        // ImportParametersFromFile skips.
                        outputFile.WriteLine((par.IsExportable ? string.Empty : "#") + string.Format("{0}.{1}={2}", par.Section, par.Key, par.Value.ToString()));
                    }
                }
                result = true;
            }
            catch (Exception)
            {
                // A partly written file is removed so a failed export leaves no file behind.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Imports and loads the parameters from a given .txt file if in the expected format
        // e.g. Core.Enabled=false
        /// </summary>
        /// <returns></returns>
        public static bool ImportParametersFromFile()
        {

            FileInfo paramsFile = new FileInfo(CommonUtilities.ConstantValues.Cvd.PARAMS_IMPORT_FILE);

            if (!paramsFile.Exists)
            {
                return false;
            }

            try
            {
                using (StreamReader sr = new StreamReader(paramsFile.FullName))
                {
                    while (!sr.EndOfStream)
                    {
                        string textline = sr.ReadLine();

                        // Comment lines starting with '#', blank lines and lines without both '='
                        // and '.' are ignored.
                        if (textline != string.Empty && !textline.StartsWith("#") && textline.Contains("=") && textline.Contains("."))
                        {                            
                            string[] keyValueParts = textline.Split('=');
                            string[] sectionKey = keyValueParts[0].Split('.');
                            try
                            {
                                SectionDef section = (SectionDef)EnumHelper.GetEnumFromString(typeof(SectionDef), sectionKey[0].Trim());
                                ParamDef key = (ParamDef)EnumHelper.GetEnumFromString(typeof(ParamDef), sectionKey[1].Trim());
                                                                   
                                // Everything after the first '=' is the value; "Core.Url=a=b"
                                // gives the value "a=b".
                                object value = String.Join("=", keyValueParts, 1, keyValueParts.Length - 1);

                                // Invalid values are skipped silently; the rest of the file still
                                // imports.
                                if (TestValidation(section, key, value))
                                {
                                    SetParameterValue(section, key, value, EditSources.FileImport);
                                }
                            }
                            catch (Exception)
                            {
                                // caso typeDef non compatibili (i parametri devono esistere già nel core per funzionare!)
                            }
                        }
                    }
                }
                // The file is deleted only after all lines are read, so it is imported once.
                paramsFile.Delete();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void AddNewParameter(Parameter par)
        {
            // An existing pair is left unchanged, so its stored value is not reset to the new one.
            if (!_parameters.ContainsKey(par.Section, par.Key))
            {
                // Written to the table before the cache so both agree when the insert throws.
                InsertNewParameter(par);
                _parameters.Add(par.Section, par.Key, par);
            }
        }

        #endregion

        #region Private methods (config)
        
        /// <summary>
        /// Updates the parameter with the specified value in the internal list of parameters
        /// </summary>
        /// <param name="section">Section of the involved parameter</param>
        /// <param name="key">The involved parameter key</param>
        /// <param name="par">The updated value</param>
        private static void UpdateLocalValue(SectionDef section, ParamDef key, object value)
        {
            try
            {
                _parameters[section, key].Value = value;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
