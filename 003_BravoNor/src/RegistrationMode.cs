/*
 * Registration direction choices numbered zero to five in declaration order.
 */
namespace BravoNor
{
    public enum RegistrationMode
    {
        LeftEntryRightExit = 0,
        LeftExitRightEntry = 1,
        Entry = 2,
        Exit = 3,
        EntryExit = 4,
        ExitEntry = 5,
    }
}
