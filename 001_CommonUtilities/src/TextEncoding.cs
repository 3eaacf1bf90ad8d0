/*
 * Supplies the UTF-8 encoding, fetched by name on every property read.
 */
using System.Text;

namespace CommonUtilities
{
    class TextEncoding
    {
        public static Encoding Encoding
        {
            get 
            {
                return Encoding.GetEncoding("UTF-8");
            }
        }
    }
}
