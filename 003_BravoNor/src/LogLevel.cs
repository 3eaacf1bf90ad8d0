/*
 * Logging levels ordered from Forced at -1 up to Admin at 4.
 */
namespace BravoNor
{
    internal enum LogLevel
    {
        Forced = -1,
        Error = 0,
        Warning = 1,
        Info = 2,
        Debug = 3,
        Admin = 4
    }
}
