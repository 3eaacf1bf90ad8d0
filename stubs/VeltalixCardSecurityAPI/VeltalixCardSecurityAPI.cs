// Stand-in for the card maker's VeltalixCardSecurityAPI (challenge-response for the Veltalix
// canteen card), outside code that is not in the tree. Only the members SmartCard_VELTALIX calls.
// The response is the card's 8-byte challenge encrypted with TripleDESEncryptor under the key of
// the environment setting VELTALIX_CARD_KEY (48 hex digits), its last byte XORed with the object
// type; the card reader stand-in (stubs/native/readers_card.c) checks it with the same key, or with
// the KEY line of its card image. Without the setting, calculateResponse throws.
using System;

namespace CommonUtilities.VeltalixCardSecurityAPI
{
    public enum ObjectType : byte
    {
        UNKNOWN = 0,
        EF_0001 = 1,
        EF_0002 = 2,
        EF_0003 = 3,
        EF_0601 = 6
    }

    public class Challenge
    {
        internal byte[] RandomNumber = new byte[8];

        public void setBinaryRandomNumber(byte[] randomNumber)
        {
            RandomNumber = (byte[])randomNumber.Clone();
        }
    }

    public class Response
    {
        private readonly byte[] _response;

        internal Response(byte[] response)
        {
            _response = response;
        }

        public byte[] getBinaryResponse()
        {
            return _response;
        }
    }

    public class ChallengeResponse
    {
        public Response calculateResponse(ObjectType objectType, Challenge challenge)
        {
            string hex = Environment.GetEnvironmentVariable("VELTALIX_CARD_KEY") ?? "";
            if (hex.Length != 48)
                throw new InvalidOperationException("VELTALIX_CARD_KEY must hold 48 hex digits");
            byte[] key = new byte[24];
            for (int i = 0; i < 24; i++)
                key[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            key[23] ^= (byte)objectType;
            byte[] encrypted = TripleDESEncryptor.Encrypt(challenge.RandomNumber, key);
            byte[] response = new byte[8];
            Array.Copy(encrypted, response, 8);
            return new Response(response);
        }
    }
}
