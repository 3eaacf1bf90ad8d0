/*
 * Serial port choices; each COM member's value matches its port number.
 */
namespace BravoNor
{
    public enum Port
    {
        None = 0,
        COM1 = 1,
        COM2 = 2,
        COM3 = 3
    }
}
