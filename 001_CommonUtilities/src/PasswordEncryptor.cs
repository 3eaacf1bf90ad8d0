/*
 * Reversibly turns a password into a string of decimal digits. Encrypt writes each character code
 * plus 100 as digits, scrambles them under a random five-digit seed, puts the seed in front and
 * scrambles everything again under a fixed seed. Decrypt undoes the outer pass, reads the seed,
 * undoes the inner pass and reads the characters back three digits at a time.
 */
using System;

namespace CommonUtilities
{
    internal class PasswordEncryptor
    {
        private const int primeNumberSeed = 39551;

        public static string Encrypt(string clearPassword) //clear password to encrypt
        {
            string tmp = string.Empty;
            int i;
            int charToNumber;
            for (i = 0; i < clearPassword.Length; i++)
            {
                charToNumber = (int)clearPassword[i];
                // Decrypt reads exactly three digits per character, so only character codes 0 to
                // 899 round-trip. For example, 'A' (65) becomes "165".
                tmp = tmp + (charToNumber + 100).ToString();
            }
            //gets random seed (5 digits)
            Random rnd = new Random();
            // The upper bound is exclusive, so the seed is 10000 to 99998 and always five digits,
            // which matches Decrypt's Substring(0, 5).
            int randomSeed = rnd.Next(10000, 99999);
            string encrypted = LCGenerator(tmp, randomSeed);
            //add seed at the beginning of the string
            encrypted = randomSeed.ToString() + encrypted;
            //encrypt again with primenumberseed
            string cryptedString = LCGenerator(encrypted, primeNumberSeed);
            return cryptedString;
        }

        public static string Decrypt(string cryptedString)
        {
            string encrypted = string.Empty;
            string toDecrypt = LCGenerator(cryptedString, primeNumberSeed);
            int seed = int.Parse(toDecrypt.Substring(0, 5));
            string decrypted = LCGenerator(toDecrypt.Substring(5), seed);
            for (int i = 0; i < decrypted.Length; i += 3)
            {
                int intTmp = int.Parse(decrypted.Substring(i, 3)) - 100;
                encrypted = encrypted + ((char)intTmp).ToString();
            }
            return encrypted;
        }

        /// <summary>
        /// Applying this twice with the same seed returns the input. Each output digit is (s − d) %
        /// 10 and s is at least 281, so s minus that result, taken modulo 10, gives d back.
        /// Starting from seed 39551, the first s is 27257, so digit 5 maps to 2 and 2 maps back to
        /// 5.
        /// </summary>
        private static string LCGenerator(string digits, int seed)
        {
            //per ogni carattere del codice computo un nuovo seme
            string encryptedDigits = string.Empty;
            for (int i = 0; i < digits.Length; i++)
            {
                seed = ((65 * seed + 33) % 512 + 1) * 281;       //Lehmer-Schrage number generator: seed = (ax+z mod 512 + 1) * 281
                encryptedDigits = encryptedDigits + ((seed - int.Parse(digits[i].ToString())) % 10).ToString(); 
            }
            return encryptedDigits;
        }
    }
}
