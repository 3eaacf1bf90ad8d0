/*
 * Direction handling choices; Default is zero, Reverse is three.
 */
namespace BravoNor
{
    public enum DirectionalMode
    {
        Default = 0,
        EntryOnly = 1,
        ExitOnly = 2,
        Reverse = 3
    }
}
