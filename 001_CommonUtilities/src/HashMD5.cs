using System;
using System.Text;
using System.Security.Cryptography;
using CommonUtilities.ExtensionMethods;

namespace CommonUtilities
{
  /// <summary>
  /// Classe per il calcolo dell'hash MD5 di una stringa
  /// </summary>
  class HashMD5
  {
    /// <summary>
    /// Metodo per il calcolo dell'hash MD5
    /// </summary>
    /// <param name="inputString">La stringa di input per il calcolo dell'hash</param>
    /// <returns>Stringa hash come stringa esadecimale (minuscola)</returns>
    public static string GetHashMD5(string inputString)
    {
      MD5 md5 = MD5.Create();
      // ASCII encoding does not keep non-ASCII characters, so different such inputs can hash the
      // same.
      byte[] inputBytes = ASCIIEncoding.ASCII.GetBytes(inputString);
      byte[] hash = md5.ComputeHash(inputBytes);

      // The hex helper writes uppercase, so the result is lowered to 32 lowercase characters.
      return hash.ByteArrayToHexString().ToLower();
    }
  }
}
