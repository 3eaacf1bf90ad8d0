/*
 * Time and attendance modes; TandA is zero and Dedicated is one.
 */
namespace BravoNor
{
    internal enum TandAMode
    {
        TandA = 0,
        Dedicated = 1
    }
}
