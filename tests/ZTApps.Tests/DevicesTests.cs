using System;
using System.IO;
using System.Linq;
using CommonUtilities.BSP;
using CommonUtilities.SmartCard;
using Xunit;

namespace ZTApps.Tests
{
    /// <summary>
    /// Badge readers and relays (UxCore stand-in) and the Veltalix card on the serial card reader
    /// (Readers stand-in), fed through the stand-in folder.
    /// </summary>
    public class DevicesTests : IDisposable
    {
        /// <summary>
        /// 48 hex digits, the length calculateResponse requires. It goes into the environment and,
        /// through WriteCard's default, into the image's KEY line, so the computed responses match;
        /// WrongKeyFailsAuthentication changes only the image side.
        /// </summary>
        const string Key = "0123456789ABCDEF23456789ABCDEF0113579BDF02468ACE";
        /// <summary>
        /// Falls back to the default folder only when the setting is absent, not when it is empty.
        /// </summary>
        static readonly string StubDir = Environment.GetEnvironmentVariable("ZT_STUB_DIR") ?? "/tmp/ztapps-stubs";
        static readonly string Badges = Path.Combine(StubDir, "badges.txt");
        static readonly string Card = Path.Combine(StubDir, "card.txt");
        static readonly string Valnotia = Path.Combine(StubDir, "valnotia.txt");

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test. With card.txt
        /// deleted the reader holds no card, which ExecCommandReportsReaderAndCardFailures relies
        /// on before it calls WriteCard.
        /// </summary>
        public DevicesTests()
        {
            Directory.CreateDirectory(StubDir);
            Environment.SetEnvironmentVariable("VELTALIX_CARD_KEY", Key);
            File.Delete(Badges);
            File.Delete(Card);
        }

        public void Dispose()
        {
            File.Delete(Badges);
            File.Delete(Card);
            File.Delete(Valnotia);
        }

        /// <summary>
        /// Gives a quoted, space-padded fixed-width text field for a card image line. For example,
        /// Text("MENSA NORD", 24) is the ten letters plus 14 spaces, inside quotes.
        /// </summary>
        static string Text(string s, int width) { return "\"" + s.PadRight(width) + "\""; }

        /// <summary>A Veltalix card: holder, counters, two payments (the second written last),
        /// validity and two carnets, one of them expired.</summary>
        static void WriteCard(string key = Key, params string[] extra)
        {
            // Each line names a file by its path under 3F00. For EF lines the number after the
            // path is the size in bytes; for the LF line it is record size x record count (27x31,
            // read back as capacity 31). B lines write bytes at an offset, and R lines write a
            // numbered record. The tests' GET DATA with P1 P2 = 42 00 gets the bytes 00 03 from
            // the first DATA line.
            File.WriteAllLines(Card, new[] {
                "KEY " + key,
                "DATA 4200 00 03", "DATA 4201 00 02",
                "DF 3F00/5044", "DF 3F00/5044/0600",
                "EF 3F00/5044/0011 16 1/1", "B 3F00/5044/0011 0 \"400001234CIRC010\"",
                "EF 3F00/5044/0012 66 3/2", "B 3F00/5044/0012 0 " + Text("MAT0042", 16) + Text("ROSSI MARIO", 50),
                "EF 3F00/5044/0013 36 2/3", "B 3F00/5044/0013 0 \"00000007202401151230PTID0000011.0.0 \"",
                "EF 3F00/5044/0015 2661 2/3", "B 3F00/5044/0015 0 02",
                "B 3F00/5044/0015 1 2401151230 " + Text("MENSA NORD", 24) + Text("VIA ROMA 1", 24) + Text("PRANZO", 11) + Text("BUONO", 12),
                "B 3F00/5044/0015 77 2402201315 " + Text("MENSA SUD", 24) + Text("VIA MILANO 2", 24) + Text("CENA", 11) + Text("CONTANTI", 12),
                "EF 3F00/5044/0600/0601 84 2/6", "B 3F00/5044/0600/0601 0 \"2024010120391231\"",
                "B 3F00/5044/0600/0601 37 \"20240110\"", "B 3F00/5044/0600/0601 77 \"000123\"",
                "LF 3F00/5044/0600/0602 27x31 2/6",
                "R 3F00/5044/0600/0602 1 \"291201000300012340055000001\"",
                "R 3F00/5044/0600/0602 2 \"200101000000099990045000002\"",
            }.Concat(extra));
        }

        [Fact]
        public void QueuedBadgesAreReadAndDecodedByBspReaders()
        {
            // Each line holds the reader, the direction and the read in hex, with or without
            // dashes. The dashes are gone in what is delivered: "31-32-33-34" comes back as raw
            // "31323334".
            File.WriteAllLines(Badges, new[] { "2 0 3939", "1 0 31-32-33-34", "1 1 3A3B3C", "1 1 3A4Z", "1 x 3132" });
            Assert.True(BspReaders.OpenDevice(READER_ID.RDR_ID_READER1, READER_TECHNOLOGY.RDR_TECH_CLOCK_DATA));

            Assert.True(BspReaders.GetDataFromReader(out string raw, out int direction, out READER_ID reader));
            Assert.Equal(new object[] { "31323334", 0, READER_ID.RDR_ID_READER1 }, new object[] { raw, direction, reader });
            // Here CASTELSILCA decoding turns each hex pair into its character, so "31323334"
            // becomes "1234". DECODE_OFF hands back the raw hex unchanged.
            Assert.True(BspReaders.DecodeData(raw, (int)READER_DECODE_TYPE.RDR_DECODE_CASTELSILCA_BADGE, out string badge));
            Assert.Equal("1234", badge);
            Assert.True(BspReaders.DecodeData(raw, (int)READER_DECODE_TYPE.RDR_DECODE_OFF, out badge));
            Assert.Equal("31323334", badge);

            // Characters past '9' keep their low nibble only
            Assert.True(BspReaders.GetDataFromReader(out raw, out direction, out reader));
            // The direction 1 comes from the second field of "1 1 3A3B3C".
            Assert.True(BspReaders.DecodeData(raw, (int)READER_DECODE_TYPE.RDR_DECODE_ABB_BADGE, out badge));
            Assert.Equal(new object[] { 1, ":;<" }, new object[] { direction, badge });

            // A malformed read is delivered but not decoded; the line without a direction is dropped
            Assert.True(BspReaders.GetDataFromReader(out raw, out direction, out reader));
            // A failed decode sets badge to an empty string, not null.
            Assert.False(BspReaders.DecodeData(raw, (int)READER_DECODE_TYPE.RDR_DECODE_ABB_BADGE, out badge));
            Assert.Equal("", badge);
            // With no read left for an open reader, the call returns false and raw is empty.
            Assert.False(BspReaders.GetDataFromReader(out raw, out direction, out reader));
            Assert.Equal("", raw);

            // Reader 2 is not open: its read waits in the queue
            Assert.Equal(new[] { "2 0 3939" }, File.ReadAllLines(Badges));
            // Closing every device before the Valnotia part keeps reader 1 from taking reads in
            // later tests.
            Assert.True(BspReaders.CloseAllDevices());

            // A Valnotia tag: its uid, byte order reversed, names the data kept for it
            File.WriteAllText(Valnotia, "0016777216 P01 S9 T123 ROSSI MARIO\n");
            // The uid "0000000001" is the number 1. Reversing its four bytes gives 0x01000000 =
            // 16777216, and written with ten digits that is "0016777216", the key of the
            // valnotia.txt line.
            Assert.True(BspReaders.DecodeValnotiaUID("0000000001", out string uid));
            Assert.True(BspReaders.DecodeValnotiaData(READER_ID.RDR_ID_READER1, uid, out string plant, out string ticket, out string name));
            Assert.Equal(new[] { "P01", "T123", "ROSSI MARIO" }, new[] { plant, ticket, name });
            // A uid with no line gives false and empty outputs.
            Assert.False(BspReaders.DecodeValnotiaData(READER_ID.RDR_ID_READER1, "0000000002", out plant, out ticket, out name));
            Assert.Equal("", plant);
        }

        /// <summary>
        /// Pulse lengths are recorded in ticks of 125 ms. 1000 ms is 8 ticks. 600000 ms would be
        /// 4800 ticks but is recorded as 254 ticks, that is 254 × 125 = 31750 ms. A 100 ms request
        /// is recorded as a plain close. Relay 4 is refused and writes nothing at all.
        /// </summary>
        [Theory]
        [InlineData(2, 1000, true, "relay 2 pulse 8 ticks (1000 ms)")]
        [InlineData(3, 100, true, "relay 3 closed")]
        [InlineData(1, 600000, true, "relay 1 pulse 254 ticks (31750 ms)")]
        [InlineData(4, 1000, false, null)]
        public void RelayPulseIsRecorded(int relay, int msec, bool done, string recorded)
        {
            string log = Path.Combine(StubDir, "relays.log");
            File.Delete(log);
            Assert.Equal(done, BspRelais.CloseRelay(relay, msec));
            if (recorded == null)
                Assert.False(File.Exists(log));
            else
                Assert.EndsWith(" " + recorded, File.ReadAllLines(log).Single());
        }

        [Fact]
        public void VeltalixCardIsReadIntoHolderCountersPaymentsAndCarnets()
        {
            WriteCard();
            // The same reader number 4 as the other card tests. SmartCard_ISO7816(0) fails every
            // command, as ExecCommandReportsReaderAndCardFailures checks.
            var card = new SmartCard_VELTALIX(4);

            // CheckVELTALIX also fills VersionString, which is checked next.
            Assert.Equal(APDU_RESULT.OK, card.CheckVELTALIX().Result);
            Assert.Equal("3.2", card.VersionString);
            Assert.Equal(APDU_RESULT.OK, card.ReadF0011().Result);
            // All four values come from the 16 bytes "400001234CIRC010" at offset 0 of EF 0011.
            Assert.Equal(new object[] { SmartCard_VELTALIX.CardType.dipendente, "00001234", "CIRC01", false },
                new object[] { card.F0011_CardType, card.F0011_CardNumber, card.F0011_CardCircuit, card.F0011_BlackListed });
            Assert.Equal(APDU_RESULT.OK, card.ReadF0012().Result);
            Assert.Equal(new[] { "MAT0042", "ROSSI MARIO" }, new[] { card.F0012_Matricola, card.F0012_Nominativo });
            Assert.Equal(APDU_RESULT.OK, card.ReadF0013().Result);
            // The 36 bytes of EF 0013 are read in order as counter 00000007, time 202401151230,
            // updater type P, terminal TID000001 and version "1.0.0".
            Assert.Equal(new object[] { 7u, new DateTime(2024, 1, 15, 12, 30, 0), "P", "TID000001", "1.0.0" },
                new object[] { card.F0013_ProgressiveCounter, card.F0013_LastUpdate, card.F0013_UpdaterType, card.F0013_UpdaterTID, card.F0013_UpdaterSwVersion });

            Assert.Equal(APDU_RESULT.OK, card.ReadF0015().Result);
            // The byte 02 at offset 0 of EF 0015 gives the last record used. Payments are listed
            // from that record backwards, so record 2 at offset 77 (MENSA SUD) comes before record
            // 1 at offset 1.
            Assert.Equal(2, card.F0015_LastRecordUsed);
            Assert.Equal(new[] { "MENSA SUD", "MENSA NORD" }, card.F0015_Payments.Select(p => p.OperatorName));
            Assert.Equal(new DateTime(2024, 2, 20, 13, 15, 0), card.F0015_Payments[0].PaymentDateTime);
            Assert.Equal("CONTANTI", card.F0015_Payments[0].PaymentType);

            Assert.Equal(APDU_RESULT.OK, card.ReadF0601().Result);
            Assert.Equal(new object[] { new DateTime(2024, 1, 1), new DateTime(2039, 12, 31), new DateTime(2024, 1, 10), 123u },
                new object[] { card.F0601_DateStartValidity, card.F0601_DateEndValidity, card.F0601_LastUpdate, card.F0601_ProgressiveCounter });

            Assert.Equal(APDU_RESULT.OK, card.ReadF0602().Result);
            // Capacity and record size come from the LF line's 27x31; the last record used is the
            // highest R line, 2.
            Assert.Equal(new object[] { (byte)31, (byte)2 }, new object[] { card.F0602_Capacity, card.F0602_LastRecordUsed });
            Carnet c = card.F0602_Carnet.Single();
            Assert.Equal(new object[] { "0001234", "00001", 10, 7, 5.50m, new DateTime(2029, 12, 31) },
                new object[] { c.SerialNumber, c.FirstId, c.TotalQuantity, c.AvailableQuantity, c.Value, c.ExpirationDate });
            Assert.Equal("0009999", card.F0602_RecyclableCarnet.Single().SerialNumber);
        }

        [Fact]
        public void CarnetWrittenToTheCardIsReadBackAndADuplicateIsRecognised()
        {
            WriteCard();
            var card = new SmartCard_VELTALIX(4);
            Assert.Equal(APDU_RESULT.OK, card.ReadF0602().Result);
            var carnet = new Carnet();
            carnet.WSDeserialize("020000000777700011004502906");

            // Record numbers passed to WriteF0602 start at 1, so LastRecordUsed + 1 = 3 is the
            // first free record. The write appends a new R line to the image.
            Assert.Equal(APDU_RESULT.OK, card.WriteF0602((byte)(card.F0602_LastRecordUsed + 1), carnet).Result);
            Assert.EndsWith("R 3F00/5044/0600/0602 3 \"290602000000077770045000011\"", File.ReadAllLines(Card).Last());

            Assert.Equal(APDU_RESULT.OK, card.ReadF0602().Result);
            // Reading again picks up the written record, so the last record used becomes 3.
            Assert.Equal(3, card.F0602_LastRecordUsed);
            Carnet read = card.F0602_Carnet.Single(x => x.SerialNumber == "0007777");
            Assert.Equal(new object[] { (byte)3, 20, 4.50m, new DateTime(2029, 6, 30) },
                new object[] { read.CardRecordNumber, read.AvailableQuantity, read.Value, read.ExpirationDate });

            // Same serial number and first id, whatever the quantities: a duplicate of a carnet on the card
            var again = new Carnet();
            again.WSDeserialize("005001000777700011004502906");
            Assert.Contains(again, card.F0602_Carnet);
            again.WSDeserialize("005001000777700012004502906");
            Assert.DoesNotContain(again, card.F0602_Carnet);

            // The record past the file's capacity is refused before it is sent to the card
            APDUResponse rsp = card.WriteF0602((byte)(card.F0602_Capacity + 1), carnet);
            Assert.Equal(APDU_RESULT.RESPONSE_FAILURE, rsp.Result);
            Assert.Contains("record 31 over end of file", rsp.ErrMessage);
        }

        [Fact]
        public void WrongKeyFailsAuthentication()
        {
            // Only the last key byte differs between the image and the environment, so the
            // response the card computes does not match.
            WriteCard(Key.Substring(0, 46) + "00");
            var card = new SmartCard_VELTALIX(4);

            APDUResponse rsp = card.ReadF0012();
            // A failed authentication is reported as a warning with status 6300 rather than an
            // error, and the F0012 fields stay marked as not read.
            Assert.Equal(new object[] { APDU_RESULT.APDU_WARNING, "6300", false }, new object[] { rsp.Result, rsp.ErrCode, card.F0012_OK });
            Assert.Contains("Cannot access file 0x0012 using key #3", rsp.ErrMessage);
            // Not unlocked: the card refuses the read
            Assert.Equal("6982", card.ReadFile(out byte[] data, 16).ErrCode);
        }

        [Theory]
        [InlineData(0x90, 0x00, APDU_RESULT.OK, "OK")]
        [InlineData(0x61, 0x10, APDU_RESULT.OK, "OK - still available data bytes = 16 (0x10)")]
        [InlineData(0x62, 0x82, APDU_RESULT.APDU_WARNING, "End of file or record reached before reading Ne bytes")]
        [InlineData(0x63, 0x00, APDU_RESULT.APDU_WARNING, "<state of non-volatile memory has changed>")]
        [InlineData(0x65, 0x81, APDU_RESULT.APDU_EXEC_ERROR, "Memory failure")]
        [InlineData(0x69, 0x82, APDU_RESULT.APDU_CHECK_ERROR, "Security status not satisfied")]
        [InlineData(0x6A, 0x82, APDU_RESULT.APDU_CHECK_ERROR, "File or application not found")]
        [InlineData(0x6C, 0x1B, APDU_RESULT.APDU_CHECK_ERROR, "Wrong Le field - exact number of available data bytes = 27 (0x1B)")]
        [InlineData(0x91, 0x00, APDU_RESULT.APDU_UNKNOWN, "UNKNOWN APDU RESULT CODE")]
        public void StatusWordsGiveResultAndMessage(byte sw1, byte sw2, APDU_RESULT result, string qualifier)
        {
            // The message is built as the result name, SW1 SW2 in hex and a qualifier. For 61 and
            // 6C the qualifier gives SW2 as a count in decimal and hex, for example 0x1B gives "27
            // (0x1B)". The first byte decides the result class: 90 and 61 give OK, 62 and 63 a
            // warning, 65 an execution error, 69, 6A and 6C a check error. A pair not in the
            // table, such as 91 00, gives APDU_UNKNOWN.
            var rsp = new APDUResponse(sw1, sw2, "", "");
            Assert.Equal(result, rsp.Result);
            Assert.Equal(result + ": " + sw1.ToString("X2") + sw2.ToString("X2") + " - " + qualifier, rsp.ErrMessage);
        }

        [Fact]
        public void ExecCommandReportsReaderAndCardFailures()
        {
            // Reader 0 gives RESPONSE_FAILURE even for a command without data.
            Assert.Equal(APDU_RESULT.RESPONSE_FAILURE, new SmartCard_ISO7816(0).ExecCommand(0, 0xA4, 0, 0, null, 0, out byte[] data).Result);
            var card = new SmartCard_ISO7816(4);
            // No card in the reader
            Assert.Equal(APDU_RESULT.CARD_NOT_PRESENT, card.ExecCommand(0, 0xA4, 0, 0, new byte[] { 0x3F, 0x00 }, 252, out data).Result);
            WriteCard();
            Assert.Equal(APDU_RESULT.RESPONSE_FAILURE, card.ExecCommand(0, 0xB0, 0, 0, new byte[249], 0, out data).Result);
            Assert.Equal(APDU_RESULT.RESPONSE_FAILURE, card.ExecCommand(0, 0xB0, 0, 0, null, 253, out data).Result);
            // The card's answer: data, then SW1 SW2
            APDUResponse rsp = card.ExecCommand(0, 0xCA, 0x42, 0x00, null, 252, out data);
            // RawCmd is CLA INS P1 P2 followed by the expected length, so 252 shows as FC. RawRsp
            // is the two data bytes followed by 9000.
            Assert.Equal(new object[] { APDU_RESULT.OK, "00CA4200FC", "00039000" }, new object[] { rsp.Result, rsp.RawCmd, rsp.RawRsp });
            Assert.Equal(new byte[] { 0, 3 }, data);
            Assert.Equal("6D00", card.ExecCommand(0, 0x20, 0, 0, null, 0, out data).ErrCode);
        }

        /// <summary>
        /// The FCP line makes the card answer the SELECT of 0011 with these bytes. Tag 80 gives the
        /// size: 00 10 is 16, 00 36 is 54, 01 0E is 270. Tag 82 gives the type and, for linear
        /// fixed files, the record size: 1B is 27, and 00 2A, with a four-byte descriptor, is 42.
        /// Tag 83 gives the identifier. Without tag 80 the size is 0, and descriptor 38 gives
        /// UNKNOWN. The failing cases are a wrong template tag, a length byte one too high, an
        /// unknown tag, and an 83 element of length 0.
        /// </summary>
        [Theory]
        [InlineData("62 0B 80 02 00 10 82 01 01 83 02 00 11", "OK", ISO7816_EF_TYPE.TRANSPARENT, 16, 0)]
        [InlineData("62 0D 80 02 00 36 82 03 02 21 1B 83 02 00 11", "OK", ISO7816_EF_TYPE.LINEAR_FIXED, 54, 27)]
        [InlineData("62 0E 80 02 01 0E 82 04 02 21 00 2A 83 02 00 11", "OK", ISO7816_EF_TYPE.LINEAR_FIXED, 270, 42)]
        [InlineData("62 07 82 01 38 83 02 00 11", "OK", ISO7816_EF_TYPE.UNKNOWN, 0, 0)]
        [InlineData("6F 07 82 01 38 83 02 00 11", "not a FCI template", ISO7816_EF_TYPE.UNKNOWN, 0, 0)]
        [InlineData("62 08 82 01 38 83 02 00 11", "length check failure (found 08, expected 07)", ISO7816_EF_TYPE.UNKNOWN, 0, 0)]
        [InlineData("62 07 82 01 38 A5 02 00 11", "element A5 is invalid", ISO7816_EF_TYPE.UNKNOWN, 0, 0)]
        [InlineData("62 07 82 01 38 83 00 00 11", "element 83 length 00is invalid", ISO7816_EF_TYPE.UNKNOWN, 0, 0)]
        public void SelectDecodesTheFileControlTemplate(string fcp, string outcome, ISO7816_EF_TYPE type, int size, int recordSize)
        {
            // The extra FCP line follows the image's own lines for 0011, and only the values built
            // from fcp are expected back.
            WriteCard(Key, "FCP 3F00/5044/0011 " + fcp);
            var card = new SmartCard_ISO7816(4);
            APDUResponse rsp = card.Select(0x3F00, 0x5044, 0x0011);
            Assert.Contains(outcome, rsp.ErrMessage);
            Assert.Equal(outcome == "OK" ? APDU_RESULT.OK : APDU_RESULT.RESPONSE_FAILURE, rsp.Result);
            if (outcome == "OK")
                Assert.Equal(new object[] { type, (ushort)size, (ushort)recordSize, (ushort)0x11 },
                    new object[] { card.EF_Type, card.EF_FileSize, card.EF_RecordSize, card.EF_Identif });
        }

        [Fact]
        public void FileAndRecordCommandsCheckTheSelectedFile()
        {
            WriteCard(Key, "EF 3F00/5044/0020 600", "B 3F00/5044/0020 251 \"ab\"", "B 3F00/5044/0020 599 \"z\"");
            var card = new SmartCard_ISO7816(4);
            // Reading before any SELECT is refused with no command sent.
            Assert.Contains("need a well-known EF", card.ReadFile(out byte[] data, 16).ErrMessage);
            Assert.Equal("6A82", card.Select(0x3F00, 0x5044, 0x0099).ErrCode);

            Assert.Equal(APDU_RESULT.OK, card.Select(0x3F00, 0x5044, 0x0600, 0x0602).Result);
            // UpdateRecord counts records from 0, so 32 is past the 31 records. Its data must be
            // exactly the record size, 27 bytes.
            Assert.Contains("over end of file", card.UpdateRecord(32, new byte[27]).ErrMessage);
            Assert.Contains("differs from record size 27", card.UpdateRecord(0, new byte[26]).ErrMessage);
            Assert.Contains("record start 31 over end of file", card.ReadRecords(31, 1, out var records).ErrMessage);
            // The range is valid, but SmartCard_ISO7816 does no challenge-response, so the card
            // refuses the read with 6982.
            Assert.Equal("6982", card.ReadRecords(0, 2, out records).ErrCode);

            Assert.Equal(APDU_RESULT.OK, card.Select(0x3F00, 0x5044, 0x0011).Result);
            // EF 0011 holds 16 bytes; offset 10 plus 7 bytes would end at 17.
            Assert.Contains("over end of file", card.UpdateFile(10, new byte[7]).ErrMessage);

            // Size 0 reads the whole file, 252 bytes a command
            Assert.Equal(APDU_RESULT.OK, card.Select(0x3F00, 0x5044, 0x0020).Result);
            // The 600 bytes take three READ BINARY commands: 252 + 252 + 96. The "ab" at 251 falls
            // across the first boundary, with 'a' last in the first command and 'b' first in the
            // second. The log check counts the trailing 00B0 lines.
            Assert.Equal(APDU_RESULT.OK, card.ReadFile(out data, 0).Result);
            Assert.Equal(new object[] { 600, "ab", 'z' }, new object[] { data.Length, System.Text.Encoding.ASCII.GetString(data, 251, 2), (char)data[599] });
            Assert.Equal(3, File.ReadAllLines(Path.Combine(StubDir, "card.log")).Reverse().TakeWhile(l => l.Contains(": 00B0")).Count());
        }
    }
}
