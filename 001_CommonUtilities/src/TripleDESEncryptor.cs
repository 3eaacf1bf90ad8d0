/*
 * Encrypts a byte array with Triple DES in CBC mode with PKCS7 padding, using the given key and an
 * eight-byte zero IV, and returns the ciphertext.
 */
using System.Security.Cryptography;

namespace CommonUtilities
{
    public class TripleDESEncryptor
    {
        public static byte[] Encrypt(byte[] toEncryptArray, byte[] keyArray)
        {
            TripleDESCryptoServiceProvider tdes = null;
            byte[] retArray = null;
            tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.CBC;
            tdes.Padding = PaddingMode.PKCS7;
            tdes.IV = new byte[8];
            ICryptoTransform cTransform = tdes.CreateEncryptor();
            // PKCS7 always adds padding, so the output is the input rounded up to the next
            // multiple of 8: 5 bytes give 8, and 8 bytes give 16.
            retArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            //RESET SERVICE PROVIDERS
            tdes.Clear();
            return retArray;
        }
    }
}
