// Stand-in for ConsoleAES.CAES, the AES block cipher class 005_WelreRo calls, which no registry serves.
// Only the members Encryption.cs calls. Each block is one standard AES block (ECB, no padding)
// done by System.Security.Cryptography, so values made with standard AES read back.
using System;
using System.Security.Cryptography;

namespace ConsoleAES
{
    public class CAES
    {
        // The number of 32-bit words in the key (Nk).
        public enum KeyType
        {
            AES128 = 4,
            AES192 = 6,
            AES256 = 8
        }

        private int nk;

        public CAES(byte[] key, KeyType keyType)
        {
            this.nk = (int)keyType;
        }

        // Puts the nk key words at the head of the schedule w (big-endian words, as in FIPS-197);
        // the round keys are derived by System.Security.Cryptography from them.
        public void KeyExpansion(byte[] key, ref int[] w, int nk)
        {
            this.nk = nk;
            for (int i = 0; i < nk; i++)
                w[i] = (key[4 * i] << 24) | (key[4 * i + 1] << 16) | (key[4 * i + 2] << 8) | key[4 * i + 3];
        }

        public void Cipher(byte[] input, ref byte[] output, int[] w)
        {
            using (Aes aes = CreateAes(w))
            using (ICryptoTransform transform = aes.CreateEncryptor())
                Array.Copy(transform.TransformFinalBlock(input, 0, 16), output, 16);
        }

        public void InvCipher(byte[] input, ref byte[] output, int[] w)
        {
            using (Aes aes = CreateAes(w))
            using (ICryptoTransform transform = aes.CreateDecryptor())
                Array.Copy(transform.TransformFinalBlock(input, 0, 16), output, 16);
        }

        private Aes CreateAes(int[] w)
        {
            byte[] key = new byte[4 * this.nk];
            for (int i = 0; i < this.nk; i++)
            {
                key[4 * i] = (byte)(w[i] >> 24);
                key[4 * i + 1] = (byte)(w[i] >> 16);
                key[4 * i + 2] = (byte)(w[i] >> 8);
                key[4 * i + 3] = (byte)w[i];
            }

            Aes aes = Aes.Create();
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.None;
            aes.Key = key;
            return aes;
        }
    }
}
