/*
 * Pass direction: Entry is 1, Exit is 0, and None (-1) means no direction.
 */
namespace ZTTransactions.Classes
{
    public enum Direction
    {
        None = -1,
        Exit = 0,
        Entry = 1
    }
}
