/*
 * Badge encoding identifiers, each with an explicit, non-sequential numeric value.
 */
namespace BravoNor
{
    public enum Codify
    {
        RawData = 0,
        RFID_125KHz_Valnotia = 8,
        MiFARE_UID_Valnotia = 1001,
        /// <summary>
        /// Numbers are set by hand, so reordering or adding members leaves existing values
        /// unchanged.
        /// </summary>
        ValnotiaCards = 1000,
        RFID_125KHz_Kronotech_HEX = 79,
        RFID_125KHz_Kronotech_K20 = 10,
        HID_125KHz_26bit_H10301_8dgt = 13,
        HID_125KHz_34bit_H10306_10dgt = 14,
        HID_125KHz_37bit_H10304_12dgt = 15,
        HID_125KHz_37bit_H10302_11dgt = 16,
        RFID_125KHz_Dating = 3,
        RFID_125KHz_Cronos = 4,
        RFID_125KHz_Byte = 11,
        RFID_125KHz_BCD = 12,
        VELTALIX = 9000,
    }
}
