/*
 * GTL display choices numbered from one, so no member equals zero.
 */
namespace BravoNor
{
    public enum GTLViewMode
    {
        Description = 1,
        Code = 2,
        CodeDescription = 3
    }
}
