/*
 * Reads the application files of a Veltalix smart card through the ISO 7816 base reader, and
 * writes its carnet records. CheckVELTALIX reads the application version and release, then leaves
 * directory 3F00/5044/0600 selected. Each Read method follows the same path: select the EF by its
 * path, unlock it with the challenge-response in UnlockFile, read fixed-size data, and parse it
 * into properties. On any failing step it returns that APDUResponse with the flag still false. The
 * Open methods stop after select and unlock. WriteF0602 selects nothing itself, so it relies on
 * OpenF0602 or ReadF0602 having selected and unlocked EF 0602.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonUtilities.ExtensionMethods;
using CommonUtilities.VeltalixCardSecurityAPI;

namespace CommonUtilities.SmartCard
{
    /// <summary>
    /// Reader for the Veltalix canteen card; each ReadFxxxx selects an EF, unlocks it by
    /// challenge-response, reads it and fills the matching Fxxxx_ properties, setting Fxxxx_OK only
    /// when every field parsed.
    /// </summary>
    public class SmartCard_VELTALIX : SmartCard_ISO7816
    {
        //---------- Constants
        public const Byte F0015_Capacity = 35;          //indica quanti records sono presenti in file F0015 (ciclici)
        
        //key = identificativo parametro, value = dati (indice start e indice length)
        public static readonly Dictionary<string, UInt16[]> F0601Parameters_Coordinates = new Dictionary<string, UInt16[]>
            {
                { "001"     , new UInt16[] {0               , 8} },
                { "002"     , new UInt16[] {8               , 8} },
                { "003"     , new UInt16[] {16              , 1} },
                { "004"     , new UInt16[] {45              , 5} },
                { "005"     , new UInt16[] {50              , 2} },
                { "006"     , new UInt16[] {52              , 3} },
                { "007"     , new UInt16[] {55              , 1} },
                { "008"     , new UInt16[] {58              , 1} },
                { "009"     , new UInt16[] {59              , 8} },
                { "010"     , new UInt16[] {67              , 1} },
                { "011"     , new UInt16[] {68              , 8} },
                { "012"     , new UInt16[] {76              , 1} },
                { "013"     , new UInt16[] {83              , 1} },
                { "DTR"     , new UInt16[] {37              , 8} },     //ultima data modifica tramite script
                { "PRO"     , new UInt16[] {77              , 6} },     //contatore progressivo casuale
            };

        /// <summary>
        /// ReadF0011 casts the parsed digit straight to this enum, so a digit not listed here still
        /// gives a CardType holding that numeric value.
        /// </summary>
        public enum CardType
        {
            UNKNOWN = 0,
            dipendente = 4,
            ospite = 5,
            obiettore = 7,
            studente = 8,
            TEST = 9
        }


        /// <summary>
        /// Every read flag starts false (F0601_OK through the bool default), so no file data counts
        /// as valid until its Read method succeeds.
        /// </summary>
        public SmartCard_VELTALIX(UInt32 serial_port) : base(serial_port)
        {
            //impostazione stato chiavi EF (private AID)
            OkVELTALIX = false;

            F0011_OK = false;      //o.k. file settori mensa
            F0012_OK = false;      //o.k. file settori mensa
            F0013_OK = false;      //o.k. file settori mensa
            F0015_OK = false;      //o.k. file settori mensa
            F0602_OK = false;

            fdc_CardChanged = false;
            fdc_CarnetCharged = 0;
            fdc_UpdateTimestamp = DateTime.MinValue;
        }

        /// <summary>
        /// valori specifici per questa carta Veltalix
        /// </summary>
        private Byte Version;
        /// <summary>
        /// Set only by CheckVELTALIX; until then both are 0 and VersionString returns "0.0".
        /// </summary>
        private Byte Release;
        #region Public Members


        #region app similfdc

        /// <summary>
        /// Public read-write state that this class only initialises in the constructor.
        /// </summary>
        public bool fdc_CardChanged
        {
            get;
            set;
        }

        public Byte fdc_CarnetCharged
        {
            get;
            set;
        }

        public DateTime fdc_UpdateTimestamp
        {
            get;
            set;
        }


        #endregion




        #region Metodi (eventi) sulle EF

        #region EF 3F00 5044 0011 (EEN_1_01)

        /// <summary>
        /// letta con esito positivo?
        /// </summary>
        public bool F0011_OK
        {
            get;
            private set;
        }

        public CardType F0011_CardType
        {
            get;
            private set;
        }
        public string F0011_CardNumber
        {
            get;
            private set;
        }
        public string F0011_CardCircuit
        {
            get;
            private set;
        }
        public bool F0011_BlackListed
        {
            get;
            private set;
        }

        /// <summary>
        /// lettura file EF 3F00 5044 0011
        /// </summary>
        /// <returns></returns>
        public APDUResponse ReadF0011()
        {
            // Cleared first, so a failure leaves the flag false even after an earlier successful
            // read. On failure the other F0011_ properties keep whatever values they held before.
            F0011_OK = false;
            // UnlockFile chooses its key from EF_Identif, so the select has to come before it.
            APDUResponse response = Select(new UInt16[] { 0x3F00, 0x5044, 0x0011 });
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            response = UnlockFile();
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            Byte[] buffer;
            response = ReadFile(out buffer, (UInt16)16);
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            // Layout of 16 bytes: type(1) number(8) circuit(6) blacklist(1).
            String sCardType = buffer.SubArray(0, 1).ByteArrayToCharString();
            Int32 iCardType;
            // If ParseHelper rejects the card type text, the OK response is forced into a failure
            // and returned before any F0011_ property changes.
            if (!ParseHelper.TryParse(sCardType, out iCardType))
            {
                response.ForceFailure("VELTALIX.ReadF0011: card type " + sCardType + " is not a valid number");
                return response;
            }
            F0011_CardType = (CardType)iCardType;
            // Number and circuit are kept exactly as read, with no trimming, unlike the text
            // fields of EF 0012 and 0013.
            F0011_CardNumber = buffer.SubArray(1, 8).ByteArrayToCharString();
            F0011_CardCircuit = buffer.SubArray(9, 6).ByteArrayToCharString();
            F0011_BlackListed = (buffer.SubArray(15, 1)[0] == 0x31); //ASCII '1'

            // Set only after every field has been assigned.
            F0011_OK = true;
            return response;
        }

        #endregion

        #region EF 3F00 5044 0012 (EEN_1_01)

        /// <summary>
        /// letta con esito positivo?
        /// </summary>
        public bool F0012_OK
        {
            get;
            private set;
        }

        public String F0012_Matricola
        {
            get;
            private set;
        }
        public String F0012_Nominativo
        {
            get;
            private set;
        }
        
        /// <summary>
        /// lettura file EF 3F00 5044 0012
        /// </summary>
        /// <returns></returns>
        public APDUResponse ReadF0012()
        {
            // Cleared before the select so that any failing step leaves it false.
            F0012_OK = false;
            APDUResponse response = Select(new UInt16[] { 0x3F00, 0x5044, 0x0012 });
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            response = UnlockFile();
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            Byte[] buffer;
            // 66 bytes: matricola in bytes 0-15 and nominativo in bytes 16-65, each with trailing
            // whitespace trimmed.
            response = ReadFile(out buffer, (UInt16)66);
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            F0012_Matricola = buffer.SubArray(0, 16).ByteArrayToCharString().TrimEnd();
            F0012_Nominativo = buffer.SubArray(16, 50).ByteArrayToCharString().TrimEnd();

            F0012_OK = true;
            return response;
        }

        #endregion

        #region EF 3F00 5044 0013 (EEN_1_01)

        /// <summary>
        /// letta con esito positivo?
        /// </summary>
        public bool F0013_OK
        {
            get;
            private set;
        }

        /// <summary>
        /// progressivo numero operazione (incrementato ogni scrittura verso la carta mediante script Veltalix)
        /// </summary>
        public UInt32 F0013_ProgressiveCounter
        {
            get;
            private set;
        }

        /// <summary>
        /// data aggiornamento (timestamp formato: (YYYYMMDDhhmm) )
        /// </summary>
        public DateTime F0013_LastUpdate
        {
            get;
            private set;
        }

        /// <summary>
        /// tipologia terminale utilizzato per l’ultimo aggiornamento 
        /// </summary>
        public String F0013_UpdaterType
        {
            get;
            private set;
        }

        /// <summary>
        /// TID (id terminale Cal)
        /// </summary>
        public String F0013_UpdaterTID
        {
            get;
            private set;
        }

        /// <summary>
        /// Versione software device (POS) utilizzato per l’ultimo aggiornamento
        /// </summary>
        public String F0013_UpdaterSwVersion
        {
            get;
            private set;
        }

        /// <summary>
        /// Open (come select ma mantiene stato chiavi unlock)
        /// </summary>
        public APDUResponse OpenF0013()
        {
            // Only selects and unlocks; ReadF0013 builds on it, and a caller can use it alone to
            // reach the EF with keys unlocked.
            APDUResponse response = Select(new UInt16[] { 0x3F00, 0x5044, 0x0013 });
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            response = UnlockFile();
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            return response;
        }

        /// <summary>
        /// lettura file EF 3F00 5044 0013
        /// </summary>
        /// <returns></returns>
        public APDUResponse ReadF0013()
        {
            F0013_OK = false;
            // The flag is cleared before the select and unlock, so a failure there leaves it
            // false.
            APDUResponse response = OpenF0013();
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            Byte[] buffer;
            // 36 bytes: an 8-character counter, a 12-character timestamp (yyyyMMddHHmm), a
            // 1-character updater type, a 9-character TID and a 6-character software version, at
            // offsets 0, 8, 20, 21 and 30.
            response = ReadFile(out buffer, (UInt16)36);
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            // The counter is the first 8 bytes as text, and ParseHelper must accept it as a
            // UInt32.
            String sProgressiveCounter = buffer.SubArray(0, 8).ByteArrayToCharString();
            UInt32 uiProgressiveCounter;
            if (!ParseHelper.TryParse(sProgressiveCounter, out uiProgressiveCounter))
            {
                response.ForceFailure("VELTALIX.ReadF0013: progressive counter " + sProgressiveCounter + " is not a valid number");
                return response;
            }
            F0013_ProgressiveCounter = uiProgressiveCounter;

            String sTimestamp = buffer.SubArray(8, 12).ByteArrayToCharString();
            // This overload of ParseExactDateTime swallows parse errors and returns
            // DateTime.MinValue instead.
            F0013_LastUpdate = DataParser.ParseExactDateTime(sTimestamp, "yyyyMMddHHmm", DateTime.MinValue);
            // MinValue means the parse failed. It is accepted only when the timestamp is all '0'
            // characters, such as "000000000000", in which case F0013_LastUpdate stays MinValue.
            if (F0013_LastUpdate == DateTime.MinValue)
            {
                if (sTimestamp.Trim(new Char[] { '0' }) != String.Empty)
                {
                    response.ForceFailure("VELTALIX.ReadF0013: last update " + sTimestamp + " is not a valid date/time");
                    return response;
                }
            }

            // Trailing whitespace is trimmed from these three text fields.
            F0013_UpdaterType = buffer.SubArray(20, 1).ByteArrayToCharString().TrimEnd();
            F0013_UpdaterTID = buffer.SubArray(21, 9).ByteArrayToCharString().TrimEnd();
            F0013_UpdaterSwVersion = buffer.SubArray(30, 6).ByteArrayToCharString().TrimEnd();

            F0013_OK = true;
            return response;
        }

        #endregion

        #region EF 3F00 5044 0015 (EEN_1_03)

        /// <summary>
        /// letta con esito positivo?
        /// </summary>
        public bool F0015_OK
        {
            get;
            private set;
        }

        public Byte F0015_LastRecordUsed
        {
            get;
            private set;
        }
        public List<PaymentHistory> F0015_Payments
        {
            get;
            private set;
        }

        /// <summary>
        /// lettura file EF 3F00 5044 0015
        /// </summary>
        /// <returns></returns>
        public APDUResponse ReadF0015()
        {
            // Cleared before any card command, so a failure at any step leaves it false.
            F0015_OK = false;
            APDUResponse response = Select(new UInt16[] { 0x3F00, 0x5044, 0x0015 });
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            response = UnlockFile();
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            Byte[] buffer;
            response = ReadFile(out buffer, 1, 0);          //primo record (ultimo scritto)
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }
            // The single byte at offset 0 holds the last record used. The records follow it, 76
            // bytes each, so record i starts at offset 1 + i * 76; i = 2 starts at 153.
            F0015_LastRecordUsed = (Byte)buffer.ByteArrayToUInt16();

            //lettura records
            F0015_Payments = new List<PaymentHistory>();
            // Reads at most F0015_Capacity (35) records and stops at the first one whose bytes are
            // all 0x00 or all 0xFF, which counts as unwritten.
            for (int i = 0; i < SmartCard_VELTALIX.F0015_Capacity; i++)
            {
                response = ReadFile(out buffer, 76, (UInt16)(1 + (i * 76)));
                if (response.Result != APDU_RESULT.OK)
                {
                    return response;
                }

                //record presente?
                if ((buffer.ByteArrayToHexString().Replace("00", String.Empty) == String.Empty) ||
                    (buffer.ByteArrayToHexString().Replace("FF", String.Empty) == String.Empty))
                {
                    break;
                }

                PaymentHistory p = new PaymentHistory();
                // A record that fails to deserialize aborts the whole read; payments gathered so
                // far stay in F0015_Payments, but F0015_OK stays false.
                if (!p.CardDeserialize(buffer))
                {
                    response.ForceFailure("VELTALIX.ReadF0015: payment history deserialize error");
                    return response;
                }

                //assegna un order by da 100 a 199 decrescente
                //prima si armeggia su una scala 100-200
                //poi, se il record corrente e' antecedente all'ultimo usato, viene portato anche il valore della seconda cifra ad uno
                //per cui il primo record ultimo utilizzato a 197 diventa 97 e l'inizio record a 114 diventa 14
                p.OrderBy = 200 - (i + (i < F0015_LastRecordUsed ? 100 : 0));

                F0015_Payments.Add(p);
            }

            //ordinamento per order by (crescente)
            F0015_Payments = F0015_Payments.OrderBy(ph => ph.OrderBy).ToList();

            // Reached after the sort, whether the loop read all 35 records or stopped at an empty
            // one.
            F0015_OK = true;
            return response;
        }

        #endregion

        #region EF 3F00 5044 0600 0601 (EEN_1_08)

        /// <summary>
        /// letta con esito positivo?
        /// </summary>
        public bool F0601_OK
        {
            get;
            private set;
        }

        public DateTime F0601_DateStartValidity
        {
            get;
            private set;
        }
        public DateTime F0601_DateEndValidity
        {
            get;
            private set;
        }


        /// <summary>
        /// data aggiornamento (Timestamp formato YYYYMMDD) 
        /// </summary>
        public DateTime F0601_LastUpdate
        {
            get;
            private set;
        }

        /// <summary>
        /// Progressivo numero operazione
        /// </summary>
        public UInt32 F0601_ProgressiveCounter
        {
            get;
            private set;
        }


        /// <summary>
        /// Open (come select ma mantiene stato chiavi unlock)
        /// </summary>
        public APDUResponse OpenF0601()
        {
            // This path goes one level deeper, through 0600, than the EFs directly under 5044.
            APDUResponse response = Select(new UInt16[] { 0x3F00, 0x5044, 0x0600, 0x0601 });
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            response = UnlockFile();
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            return response;
        }

        /// <summary>
        /// lettura file EF 3F00 5044 0600 0601
        /// </summary>
        /// <returns></returns>
        public APDUResponse ReadF0601()
        {
            // Cleared before OpenF0601, so any failure leaves it false.
            F0601_OK = false;
            APDUResponse response = OpenF0601();
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            Byte[] buffer;
            // 84 bytes, cut into named fields by F0601Parameters_Coordinates through
            // GetParamValueFromData. The last entry, "013" at offset 83 with length 1, ends
            // exactly at byte 84.
            response = ReadFile(out buffer, 84);
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            String sParam = GetParamValueFromData(buffer, "001");
            F0601_DateStartValidity = DataParser.ParseExactDateTime(sParam, "yyyyMMdd", DateTime.MinValue);
            // As with EF 0013, MinValue is accepted only when the text is all '0' characters, and
            // the property then stays MinValue; the same rule applies to 002 and DTR below.
            if (F0601_DateStartValidity == DateTime.MinValue)
            {
                if (sParam.Trim(new Char[] { '0' }) != String.Empty)
                {
                    response.ForceFailure("VELTALIX.ReadF0601: (001) start validity " + sParam + " is not a valid date/time");
                    return response;
                }
            }

            sParam = GetParamValueFromData(buffer, "002");
            F0601_DateEndValidity = DataParser.ParseExactDateTime(sParam, "yyyyMMdd", DateTime.MinValue);
            if (F0601_DateEndValidity == DateTime.MinValue)
            {
                if (sParam.Trim(new Char[] { '0' }) != String.Empty)
                {
                    response.ForceFailure("VELTALIX.ReadF0601: (002) end validity " + sParam + " is not a valid date/time");
                    return response;
                }
            }

            // DTR is 8 bytes at offset 37, parsed as a date with no time, like 001 and 002.
            sParam = GetParamValueFromData(buffer, "DTR");
            F0601_LastUpdate = DataParser.ParseExactDateTime(sParam, "yyyyMMdd", DateTime.MinValue);
            if (F0601_LastUpdate == DateTime.MinValue)
            {
                if (sParam.Trim(new Char[] { '0' }) != String.Empty)
                {
                    response.ForceFailure("VELTALIX.ReadF0601: (DTR) last update " + sParam + " is not a valid date/time");
                    return response;
                }
            }

            sParam = GetParamValueFromData(buffer, "PRO");
            UInt32 uiProgressiveCounter;
            // Unlike the dates, PRO has no zero fallback: any text ParseHelper rejects fails the
            // read.
            if (!ParseHelper.TryParse(sParam, out uiProgressiveCounter))
            {
                response.ForceFailure("VELTALIX.ReadF0601: (PRO) progressive counter " + sParam + " is not a valid number");
                return response;
            }
            F0601_ProgressiveCounter = uiProgressiveCounter;


            // Reached only when 001, 002, DTR and PRO have all parsed.
            F0601_OK = true;
            return response;
        }

        /// <summary>
        /// Looks up the [start, length] pair for the key; "PRO", for example, takes 6 bytes from
        /// offset 77. A key missing from the table makes the Dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private String GetParamValueFromData(Byte[] data, String paramKey)
        {
            int iStart = F0601Parameters_Coordinates[paramKey][0];
            int iLength = F0601Parameters_Coordinates[paramKey][1];
            return data.SubArray(iStart, iLength).ByteArrayToCharString();
        }

        #endregion

        #region EF 3F00 5044 0600 0602 (EEN_1_10)

        /// <summary>
        /// letta con esito positivo?
        /// </summary>
        public bool F0602_OK
        {
            get;
            private set;
        }

        /// <summary>
        /// quanti records sono stati utilizzati in questo file (se 31 -> file pieno)
        /// </summary>
        public Byte F0602_LastRecordUsed
        {
            get;
            private set;
        }

        /// <summary>
        /// capacità file letto (quanti records sono presenti lato smartcard)
        /// </summary>
        public Byte F0602_Capacity
        {
            get;
            private set;
        }

        public List<Carnet> F0602_Carnet
        {
            get;
            private set;
        }

        /// <summary>
        /// libretti non piu presenti
        /// </summary>
        public List<Carnet> F0602_RecyclableCarnet
        {
            get;
            private set;
        }

        /// <summary>
        /// Open (come select ma mantiene stato chiavi unlock)
        /// </summary>
        public APDUResponse OpenF0602()
        {
            APDUResponse response = Select(new UInt16[] { 0x3F00, 0x5044, 0x0600, 0x0602 });
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            response = UnlockFile();
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            return response;
        }

        /// <summary>
        /// lettura file EF 3F00 5044 0600 0602
        /// </summary>
        /// <returns></returns>
        public APDUResponse ReadF0602()
        {
            // The lists and counter are reset before opening, so after a failed read they hold
            // only what was gathered before the failure.
            F0602_OK = false;
            F0602_LastRecordUsed = 0;
            F0602_Carnet = new List<Carnet>();
            F0602_RecyclableCarnet = new List<Carnet>();

            APDUResponse response = OpenF0602();
            if (response.Result != APDU_RESULT.OK)
            {
                return response;
            }

            //lettura records
            F0602_Capacity = (Byte)EF_RecordCapacity;

            // EF_RecordCapacity comes from the base class after the select. Records are read one
            // at a time by zero-based index, stopping at the first all-0x00 or all-0xFF record.
            for (UInt16 i = 0; i < EF_RecordCapacity; i++)
            {
                List<Byte[]> records;
                response = ReadRecords(i, 1, out records);
                if (response.Result != APDU_RESULT.OK)
                {
                    return response;
                }
                // One record was requested, so only the first entry of the returned list is used.
                Byte[] record = records[0];

                //record presente?
                if ((record.ByteArrayToHexString().Replace("00", String.Empty) == String.Empty) ||
                    (record.ByteArrayToHexString().Replace("FF", String.Empty) == String.Empty))
                {
                    break;
                }

                // Each Carnet gets the one-based record number i + 1, the same numbering
                // WriteF0602 takes.
                Carnet c = new Carnet((Byte)(i + 1));
                if (!c.CardDeserialize(record))
                {
                    response.ForceFailure("VELTALIX.ReadF0602: carnet deserialize error");
                    return response;
                }

                F0602_LastRecordUsed = (Byte)(i + 1);   //qui sopra utilizzo una ienrazione 0-30, qui il primo record vale 1 (poi 2, 3..31), 31 vuol dire file pieno

                //record vuoto o scaduto?
                if (c.IsEmpty || c.IsExpired)
                {
                    // Empty or expired carnets are kept apart from the active list, but they still
                    // count toward F0602_LastRecordUsed.
                    F0602_RecyclableCarnet.Add(c);
                }
                else
                {
                    F0602_Carnet.Add(c);
                }
            }

            //ordinamento per scadenza (crescente) e per numero serie
            F0602_Carnet = F0602_Carnet.OrderBy(cr => cr.ExpirationDate).ThenBy(cr => cr.SerialNumber + cr.FirstId).ToList();

            // The active carnets are sorted by expiration date, then by serial number plus first
            // id.
            F0602_OK = true;
            return response;
        }

        /// <summary>
        /// scrive un record 0602
        /// </summary>
        /// <param name="record">il numero del record da 1 a 31</param>
        /// <param name="c"></param>
        public APDUResponse WriteF0602(Byte record, Carnet c)
        {
            // Converts the one-based record number (1..31) into the zero-based index used by
            // ReadRecords and UpdateRecord. A record of 0 wraps to 65535 in the UInt16 cast.
            return UpdateRecord((UInt16)(record - 1), c.CardSerialize());       
        }
        #endregion


        #endregion
        #region autenticazione applicazione SmartCard_EDEN (smartcard Veltalix)
        /// <summary>
        /// Built from the Version and Release bytes that CheckVELTALIX stores; 2 and 5 give "2.5".
        /// </summary>
        public string VersionString
        {
            get
            {
                return Version.ToString() + "." + Release.ToString();
            }
        }
        public bool OkVELTALIX { get; private set; }
        /// <summary>
        /// Two data requests that differ only in the fourth argument (0, then 1) return the version
        /// and release in byte 1 of each reply. Any result greater than OK returns early with
        /// OkVELTALIX still false. The flag becomes true only after the 3F00/5044/0600 select also
        /// succeeds.
        /// </summary>
        public APDUResponse CheckVELTALIX()
        {
            // ricava info applicazione
            // -> versione
            OkVELTALIX = false;
            APDUResponse rok;
            byte[] inData = { };
            byte[] outData = null;
            rok = ExecCommand(0, 202, 66, 0, inData, 252, out outData);
            if ((rok.Result) > APDU_RESULT.OK) return rok;
            Version = outData[1];
            rok = ExecCommand(0, 202, 66, 1, inData, 252, out outData);
            if ((rok.Result) > APDU_RESULT.OK) return rok;
            Release = outData[1];
            // seleziona la directory principale e
            // rimane in attesa di comandi APDU esterni
            rok = Select(new UInt16[] { 0x3F00, 0x5044, 0x0600 });
            if ((rok.Result) > APDU_RESULT.OK) return rok;
            // onnipresenza dell'applicazione
            OkVELTALIX = true;
            return rok;
        }

        /// <summary>
        /// Unlocks the selected EF. It gets an 8-byte card challenge, has ChallengeResponse compute
        /// the answer for the object type mapped from EF_Identif, and sends that answer through
        /// ExternalAuthenticate under the mapped key number.
        /// </summary>
        private APDUResponse UnlockFile()
        {
            // Returns a response carrying this message without sending any command to the card.
            if (EF_Type == ISO7816_EF_TYPE.UNKNOWN)
            {
                return new APDUResponse("VELTALIX.UnlockFile: need a well-known EF");
            }

            APDUResponse response = GetChallenge(out Byte[] buffer, 8);
            if (response.Result > APDU_RESULT.OK)
            {
                return response;
            }

            // A successful GetChallenge must still return exactly 8 bytes, because those bytes
            // become the challenge's random number.
            if (buffer.Length != 8)
            {
                response.ForceFailure("VELTALIX.UnlockFile: GetChallenge should reply with 8 bytes");
                return response;
            }

            Byte keyIdentifier = 0;
            VeltalixCardSecurityAPI.ObjectType cardObjectType = VeltalixCardSecurityAPI.ObjectType.UNKNOWN;

            // EF 0011 uses key 1, 0012 uses key 3, and 0013, 0014, 0015, 0601 and 0602 use key 2.
            // 0013-0015 share one object type and 0601-0602 another. Any other EF keeps key 0 and
            // ObjectType.UNKNOWN.
            switch (EF_Identif)
            {
                case 0x0011:
                    keyIdentifier = 1;
                    cardObjectType = VeltalixCardSecurityAPI.ObjectType.EF_0001;
                    break;

                case 0x0012:
                    keyIdentifier = 3;
                    cardObjectType = VeltalixCardSecurityAPI.ObjectType.EF_0002;
                    break;

                case 0x0013:
                    keyIdentifier = 2;
                    cardObjectType = VeltalixCardSecurityAPI.ObjectType.EF_0003;
                    break;

                case 0x0014:
                    keyIdentifier = 2;
                    cardObjectType = VeltalixCardSecurityAPI.ObjectType.EF_0003;
                    break;

                case 0x0015:
                    keyIdentifier = 2;
                    cardObjectType = VeltalixCardSecurityAPI.ObjectType.EF_0003;
                    break;

                case 0x0601:
                    keyIdentifier = 2;
                    cardObjectType = VeltalixCardSecurityAPI.ObjectType.EF_0601;
                    break;

                case 0x0602:
                    keyIdentifier = 2;
                    cardObjectType = VeltalixCardSecurityAPI.ObjectType.EF_0601;
                    break;
            }

            ChallengeResponse challengeResponser = new ChallengeResponse();
            Challenge challenge = new Challenge();
            challenge.setBinaryRandomNumber(buffer);
            CommonUtilities.VeltalixCardSecurityAPI.Response esr = challengeResponser.calculateResponse(cardObjectType, challenge);
            Byte[] authenticationData = esr.getBinaryResponse();

            response = ExternalAuthenticate(keyIdentifier, authenticationData, true);
            // A warning with status 6300 replaces the message to name the file and key; the
            // response is returned either way.
            if (response.Result == APDU_RESULT.APDU_WARNING && response.ErrCode == "6300")       //verification failed
            {
                response.ForceMessage("Cannot access file " + EF_IdentifHex + " using key #" + keyIdentifier);
            }

            return response;
        }

        #endregion
        #endregion
    }
}
