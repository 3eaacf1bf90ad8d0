/*
 * Parameter kinds: Configuration encrypts CryptedString values and pipe-joins List values.
 */
namespace BravoNor
{
    public enum ParameterType
    {
        Boolean,
        String,
        Integer,
        Decimal,
        Enumerated,
        List,
        CryptedString
    }
}
