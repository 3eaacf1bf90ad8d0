using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using CommonUtilities.ConstantValues;
using CommonUtilities.ExtensionMethods;
using System.Linq;

namespace CommonUtilities.Localization
{
    /// <summary>
    ///     Classe che rappresenta i dizionari memorizzati su file.
    /// </summary>
    /// <Has-a_relations>
    ///     <Relation class="DoubleKeyDictionary&lt;string, string, string&gt;">Una classe che eredita da double key dictionary con chiave string,string e valore stringa.<RelationRole source="0..n" client="1" /></Relation></Has-a_relations>
    /// <remarks>
    ///     Ogni elemento della classe rappresenta quindi una riga del file di inglobamento delle chiavi.<br />
    ///     Il separatore di chiave e valore e' il carattere '=' ed e' di default scelto anche il carattere '#' come carattere di commento delle righe.
    /// </remarks>
    /// <example>
    ///     List&lt;string&gt; lstDictionaries = LanguageDictionary.AvailableDictionaries();
    ///     string language = "UK";
    ///     string section  = "SectionName";
    ///     string key      = "KeyName";
    ///     
    ///     LanguageDictionary lDict = new LanguageDictionary(language);
    ///     lDict.LoadFromFile();
    ///     string msg = string.Empty;
    ///     if (lDict.ContainsKey(section, key))
    ///     {
    ///         msg = lDict[section, key];
    ///     }
    ///     else
    ///     {
    ///         msg = key;
    ///     }
    ///     return msg;
    /// 
    /// </example>
    internal class LanguageDictionary : DoubleKeyDictionary<string, string, string>
    {
        /// <summary>
        /// Filled on the first call to AvailableDictionaries and never refreshed, so files added to
        /// the directory later are not listed. Concurrent first calls are not guarded.
        /// </summary>
        private static List<string> _dictionaries;

        /// <summary>
        ///     Metodo statico utilizzato per stampare una lista di tutti i dizionari disponibili per la lingua.
        /// </summary>
        /// <remarks>
        ///     cerca direttamente nella directory DEV_LANGUAGES i file con estensione ".txt".
        /// </remarks>
        public static List<string> AvailableDictionaries()
        {
            if (_dictionaries == null)
            {
                // Only names are kept, without extension: "UK.txt" becomes "UK", the form the
                // constructor and GetLanguageFileFullPath expect.
                _dictionaries = new DirectoryInfo(Cvd.DIR_DEV_LANGUAGES).GetFiles("*.txt").Select(fi => Path.GetFileNameWithoutExtension(fi.FullName)).ToList();
            }
            return _dictionaries;
        }

        private const string LANG_FILE_EXTENSION = ".txt";
        /// <summary>
        /// Lists the escape tokens that ReplaceStringToControlChars and ReplaceControlCharsToString
        /// convert. It starts with '#', so the loader reads it as a comment line.
        /// </summary>
        private const string LEGEND = "# Legend: {LF}->Line Feed, {CR}->Carriage Return, {HT}->Horizontal Tab #";
        private const string KEY_VALUE_SEPARATOR = "=";
        /// <summary>
        /// The whole line must be the bracketed name. Leading or trailing spaces prevent a match,
        /// and the line then falls through to key/value parsing.
        /// </summary>
        private const string SECTION_PATTERN = @"^\[(.*?)\]$";

        /// <summary>
        ///     Campo dati string che definisce la lingua usata. 
        /// </summary>
        private string _language = string.Empty;

        /// <summary>
        ///     Returns the language filled into the _language field.
        /// </summary>
        public string Language
        {
            get { return _language; }
        }

        /// <summary>
        ///     Campo dati List&lt;string&gt; che contiene tutte le linee dei file.
        /// </summary>
        private List<string> allLinesLanguageFile = new List<string>();

        /// <summary>
        ///     Crea un nuovo dizionario a partire dal file su disco della lingua passata come parametro.
        /// </summary>
        /// <param name="language">Dichiara la lingua del dizionario.</param>
        public LanguageDictionary(string language)
        {
            _language = language;
        }

        /// <summary>
        ///     Restituisce il percorso completo del file che contiene il dizionario della lingua richiesta.
        /// </summary>
        /// <param name="language">lingua del dizionario.</param>
        /// <returns>percorso completo del file della lingua.</returns>
        /// <exception cref="System.IO.FileNotFoundException">Eccezione lanciata nel caso in cui la lingua richiesta non esiste.</exception>
        private string GetLanguageFileFullPath(string language)
        {
            // Language "UK" resolves to DIR_DEV_LANGUAGES/UK.txt. ChangeExtension replaces an
            // extension already in the name, so "UK.bak" also resolves to UK.txt.
            string fullPath = Path.ChangeExtension(Path.Combine(Cvd.DIR_DEV_LANGUAGES, language), LANG_FILE_EXTENSION);
            if (File.Exists(fullPath))
            {
                return fullPath;
            }
            throw new FileNotFoundException(language + " not present");
        }

        /// <summary>
        ///     Carica il dizionario in memoria leggendo il file che contiene il dizionario della lingua richiesta.
        /// </summary>
        /// <exception cref="System.IO.FileNotFoundException">Eccezione lanciata nel caso in cui la lingua richiesta non esiste.</exception>
        public void LoadFromFile()
        {
            // The path is resolved before the reader opens, so a missing language raises
            // FileNotFoundException with the language in the message.
            string fileInabsolutePath = GetLanguageFileFullPath(_language);
            using (StreamReader reader = new StreamReader(fileInabsolutePath, TextEncoding.Encoding))
            {
                // Keys that appear before the first section header are stored under the empty
                // section.
                string currentSection = string.Empty;
                while (reader.EndOfStream == false)
                {
                    string line = reader.ReadLine();
                    // Every raw line is kept in file order, comments and headers included. The
                    // list is not cleared here, so each call appends the file's lines again.
                    allLinesLanguageFile.Add(line);
                    // Only a '#' in the first column marks a comment. An indented '#' line is
                    // parsed as data.
                    if (line.StartsWith("#"))//it's a comment
                        continue;

                    if (Regex.IsMatch(line, SECTION_PATTERN))
                    {
                        // Trim strips every leading and trailing bracket, so "[[Main]]" gives
                        // "Main". Spaces inside the name are kept.
                        currentSection = line.Trim(new char[] { '[', ']' });
                        continue;
                    }

                    // Lines that are not comments or headers and contain no '=' are skipped
                    // silently, blank lines included.
                    if (line.Contains(KEY_VALUE_SEPARATOR))
                    {
                        string key = line.FirstSubstringTo(KEY_VALUE_SEPARATOR);
                        string value = line.LastSubstringFromFirstSeparator(KEY_VALUE_SEPARATOR);
                        // Entries whose key part comes out empty are dropped.
                        if (key != string.Empty)
                        {
                            // Escapes become real control characters at load time, e.g. "A{LF}B"
                            // is stored as two lines of text.
                            AddOrReplace(currentSection, key, ReplaceStringToControlChars(value));
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Metodo che sostituisce i caratteri di controllo all'interno di una stringa con i corrispondenti caratteri visibili.
        /// </summary>
        /// <param name="str">stringa che verra' elaborata.</param>
        /// <returns>stringa originale ma con i caratteri di controllo sostituiti.</returns>
        private static string ReplaceControlCharsToString(string str)
        {
            // Inverse of ReplaceStringToControlChars: "\r\n" becomes "{CR}{LF}", the token form
            // listed in LEGEND.
            StringBuilder sb = new StringBuilder(str);
            sb.Replace("\n", "{LF}");
            sb.Replace("\t", "{HT}");
            sb.Replace("\r", "{CR}");
            return sb.ToString();
        }

        /// <summary>
        ///     Metodo che sostituisce di caratteri visibili all'interno di una stringa con i corrispondenti caratteri di controllo.
        /// </summary>
        /// <param name="str">stringa che verra' elaborata.</param>
        /// <returns>stringa originale ma con i caratteri visibili sostituiti.</returns>
        private static string ReplaceStringToControlChars(string str)
        {
            StringBuilder sb = new StringBuilder(str);
            sb.Replace("{LF}", "\n");
            sb.Replace("{HT}", "\t");
            sb.Replace("{CR}", "\r");
            return sb.ToString();
        }
    }
}
