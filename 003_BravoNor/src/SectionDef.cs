/*
 * Configuration sections used as the first key of Configuration's parameter dictionary.
 */
namespace BravoNor
{
    /// <summary>
    /// Section definitions
    /// </summary>
    public enum SectionDef
    {
        /// <summary>
        /// Configuration's update statement writes the member name into the SECTION column.
        /// FillParameters reads that column back by name, so renaming a member changes which rows
        /// match.
        /// </summary>
        Logging,
        System,
        SPCONTEXT,
        HRMASTERDB,
        TransactionsManager,
        GalnoVo,
        HRPortal,
        Core,
        Home,
        Reader_Keyboard,
        Reader_Remote,
        Reader1,
        Reader3,
        LiteReader1,
        LiteReader2,
        LiteReader3,
        Lite_Biometry,
        Lite_Serial,
        SerialPortCOM1,
        SerialPortCOM2,
        SerialPortCOM3,
        Devices,
        TandA,
        TandA_Readers,
        TandA_Relay1,
        TandA_Relay2,
        TandA_Print,
        Menu,
        ERM,
        GTL,
        HM3,
        HM3_Print,
        VELTALIX,
        GPRS,
        LiteEngine,
    }
}
