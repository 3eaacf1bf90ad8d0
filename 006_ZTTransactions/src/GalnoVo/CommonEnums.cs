/*
 * Shared GalnoVo status codes: an overall state with Unknown at -1, and NotReceived/Ok/Error
 * outcomes kept separately for files and for commands.
 */
namespace ZTTransactions.GalnoVo
{
    enum Status
    {
        Unknown = -1,
        Responding,
        NotResponding,
        Downloading,
        Recovering
    }
    enum File_Status
    {
        NotReceived,
        Ok,
        Error
    }
    enum CommandStatus
    {
        NotReceived,
        Ok,
        Error
    }
}
