/*
 * Holds one carnet record and converts it between two fixed-width text layouts: a 27-character
 * string from the web service and a 27-byte ASCII record on the card. The two layouts order the
 * same fields differently. The string written back to the web service also carries the progressive
 * counter and a write result, so it is longer than the string that is read. Two carnets are equal
 * when their serial number and first id match, whatever their quantities or expiry.
 */
using System;
using System.Text;
using CommonUtilities.ExtensionMethods;

namespace CommonUtilities.SmartCard
{
    public class Carnet : IVeltalixWSSerializableData, IVeltalixCardSerializableData, IEquatable<Carnet>
    {
        #region Properties

        /// <summary>
        /// Length required by both deserializers; CardSerialize produces it only when every field
        /// fits its width.
        /// </summary>
        private const int RECORD_LENGTH = 27;
        /// <summary>
        /// WSSerialize writes the result as a single digit, its underlying value.
        /// </summary>
        public enum CardF0602WriteResult { NoError, CardWritingError, CardOutOfSpace, CarnetDuplicated }

        private byte _recordNumber;
        private Int32 _totalQuantity;
        private Int32 _usedQuantity;
        private string _serialNumber;
        private string _firstId;
        private decimal _value;
        private DateTime _expirationDate;
        private uint _progressiveCounter;
        private CardF0602WriteResult _result;

        public byte CardRecordNumber { get { return _recordNumber; } }
        public Int32 TotalQuantity { get { return _totalQuantity; } }
        public Int32 AvailableQuantity { get { return _totalQuantity - _usedQuantity; } }
        public Int32 UsedQuantity { get { return _usedQuantity; } }
        public string SerialNumber { get { return _serialNumber; } }
        public string FirstId { get { return _firstId; } }
        public decimal Value { get { return _value; } }
        public DateTime ExpirationDate { get { return _expirationDate; } }
        /// <summary>
        /// Counts calendar months including the current one. Expiring three months after the
        /// current month gives 4, expiring in the current month gives 1, and earlier months give
        /// zero or less.
        /// </summary>
        public Int32 MonthsValidity { get { return _expirationDate.Year * 12 + _expirationDate.Month - (DateTime.Now.Year * 12 + DateTime.Now.Month) + 1; } }
        public uint ProgressiveCounter { get { return _progressiveCounter; } set { _progressiveCounter = value; } }
        public CardF0602WriteResult Result { get { return _result; } set { _result = value; } }

        public bool IsEmpty { get { return AvailableQuantity < 1; } }
        public bool IsExpired { get { return _expirationDate < DateTime.Today; } }
        #endregion

        public Carnet()
        {
            _recordNumber = 0;
        }

        public Carnet(byte recordNumber)
        {
            _recordNumber = recordNumber;
        }

        public void WSDeserialize(string dataDetail)
        {
            if (dataDetail.Length != RECORD_LENGTH)
                throw new Exception(string.Format("Carnet wrong length = {0}. Expected = {1}", dataDetail.Length, RECORD_LENGTH));

            // The web layout is total 0-2, used 3-5, serial 6-12, first id 13-17, whole value
            // 18-20, cents 21-22 and expiry yyMM 23-26.
            _totalQuantity = int.Parse(dataDetail.Substring(0, 3));
            _usedQuantity = int.Parse(dataDetail.Substring(3, 3));
            _serialNumber = dataDetail.Substring(6, 7);
            _firstId = dataDetail.Substring(13, 5);
            // E.g. "012" and "50" give 12 + 50/100 = 12.50.
            _value = int.Parse(dataDetail.Substring(18, 3)) + decimal.Parse(dataDetail.Substring(21, 2)) / 100;
            _expirationDate = DataParser.ParseExactDateTime(dataDetail.Substring(23, 4), "yyMM").LastDayOfMonth();
        }

        public string WSSerialize()
        {
            // The value is written in cents over five digits, so 12.50 gives "01250". The counter
            // and result add seven characters, for 34 in total.
            return string.Format("{0:000}{1:000}{2}{3}{4:00000}{5:yyMM}{6:000000}{7:0}", _totalQuantity, _usedQuantity, _serialNumber.PadLeft(7, '0'), _firstId.PadLeft(5, '0'), _value * 100, _expirationDate, _progressiveCounter, (int)_result);
        }

        public bool CardDeserialize(byte[] data)
        {
            // A wrong length returns false here, while WSDeserialize throws.
            if (data.Length != RECORD_LENGTH)
                return false;

            // The card layout is expiry yyMM 0-3, total 4-6, used 7-9, serial 10-16, whole value
            // 17-19, cents 20-21 and first id 22-26.
            _expirationDate = DataParser.ParseExactDateTime(data.SubArray<byte>(0, 4).ByteArrayToCharString(), "yyMM").LastDayOfMonth();
            _totalQuantity = int.Parse(data.SubArray<byte>(4, 3).ByteArrayToCharString());
            _usedQuantity = int.Parse(data.SubArray<byte>(7, 3).ByteArrayToCharString());
            _serialNumber = data.SubArray<byte>(10, 7).ByteArrayToCharString();
            _value = int.Parse(data.SubArray<byte>(17, 3).ByteArrayToCharString()) + decimal.Parse(data.SubArray<byte>(20, 2).ByteArrayToCharString()) / 100;
            _firstId = data.SubArray<byte>(22, 5).ByteArrayToCharString();

            return true;
        }

        public byte[] CardSerialize()
        {
            // Serial and first id are right-aligned with spaces, not zeros as in WSSerialize.
            // Alignment does not cut longer strings, so oversized fields make the record longer
            // than 27 bytes. decimal.ToInt32 drops any fraction of a cent.
            string serializedData = string.Format("{0:yyMM}{1:000}{2:000}{3,7}{4:00000}{5,5}",
                 _expirationDate, _totalQuantity, _usedQuantity, _serialNumber,
                 decimal.ToInt32(_value * 100),
                 _firstId);
            return System.Text.Encoding.ASCII.GetBytes(serializedData);
        }

        public bool Equals(Carnet other)
        {
            return (_serialNumber == other.SerialNumber && _firstId == other.FirstId);
        }

        public string DataString()
        {
            return string.Format("{0}-{1} {2:MM/yyyy} {3:000} {4:000} {5:000.00}", _serialNumber, _firstId, _expirationDate, _totalQuantity, _usedQuantity, _value);
        }

        public override string ToString()
        {
            // Adds the record number, counter and write result to DataString.
            return string.Format("{0:00} : {1} : {2:000000} {3}", _recordNumber, DataString(), _progressiveCounter, _result);
        }
    }
}
