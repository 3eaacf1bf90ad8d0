/*
 * Parses one 76-byte payment record from the card into a timestamp and four trimmed text fields.
 * OrderBy is left for callers to set and only appears in ToString.
 */
using System;
using CommonUtilities.ExtensionMethods;

namespace CommonUtilities.SmartCard
{
    public class PaymentHistory : IVeltalixCardSerializableData
    {
        #region Properties
        public const int RECORD_LENGTH = 76;

        private DateTime _paymentDateTime;
        private string _operatorName;
        private string _operatorAddress;
        private string _serviceType;
        private string _paymentType;

        public int OrderBy { get; set; }

        public DateTime PaymentDateTime { get { return _paymentDateTime; } }
        public string OperatorName { get { return _operatorName; } }
        public string OperatorAddress { get { return _operatorAddress; } }
        public string ServiceType { get { return _serviceType; } }
        public string PaymentType { get { return _paymentType; } }
        #endregion

        public bool CardDeserialize(byte[] data)
        {
            if (data.Length != RECORD_LENGTH)
                return false;

            // The five date bytes give ten digits through their hex form, read as yyMMddHHmm; e.g.
            // 0x24 contributes "24". The text fields follow at offsets 5, 29, 53 and 64.
            _paymentDateTime = DataParser.ParseExactDateTime(data.SubArray<byte>(0, 5).ByteArrayToHexString(), "yyMMddHHmm");
            _operatorName = data.SubArray<byte>(5, 24).ByteArrayToCharString().Trim();
            _operatorAddress = data.SubArray<byte>(29, 24).ByteArrayToCharString().Trim();
            _serviceType = data.SubArray<byte>(53, 11).ByteArrayToCharString().Trim();
            _paymentType = data.SubArray<byte>(64, 12).ByteArrayToCharString().Trim();

            OrderBy = 0;
            return true;
        }

        public override string ToString()
        {
            // Column widths match the field sizes on the card, and OrderBy is printed first as
            // three digits.
            return string.Format("({5:000}) {0:dd/MM/yyyy;HH:mm} {1,-24} {2,-24} {3,-11} {4,-12}", _paymentDateTime, _operatorName, _operatorAddress, _serviceType, _paymentType, OrderBy);
        }
    }
}
