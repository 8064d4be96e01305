using System;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace WelreRo
{
    public class Encryption
    {
        /// <summary>
        /// Members 4, 6 and 8 are the key length in 32-bit words, as AES counts them. They are cast
        /// by value to the CAES key type and passed to KeyExpansion, so those numbers must not
        /// change. Member 16 is only the header written in OneWayHash strings.
        /// </summary>
        public enum KeyType
        {
            AES128 = 4,
            AES192 = 6,
            AES256 = 8,
            Rfc2898DeriveBytes1000 = 16
        }

        public static Byte[] Encrypt(Byte[] pchData, Byte[] pKey, KeyType keyType)
        {
            // Marker byte 255 goes after the data, then zeros fill up to a multiple of 16. For
            // example, 5 bytes become 16, 16 bytes become 32, and empty input becomes 16. Decrypt
            // relies on the marker to keep real trailing zeros.
            List<Byte> padded = new List<byte>(pchData);
            padded.Add(255);

            while( padded.Count % 16 > 0 )
                padded.Add(0);

            Byte[] enc = new Byte[padded.Count];

            ConsoleAES.CAES oEnc = new ConsoleAES.CAES(pKey, (ConsoleAES.CAES.KeyType)((int)keyType));

            // 60 words is 15 round keys of 4 words, the AES-256 size, so it is large enough for
            // every key type.
            int[] exp = new int[4 * (15)];
            oEnc.KeyExpansion(pKey, ref exp, (int)keyType);

            // Each 16-byte block is enciphered on its own with the same expanded key.
            for (int i = 0; i < padded.Count; i += 16)
            {
                Byte[] WorkingBytes = new Byte[16];
                for (int j = 0; j < 16; j++) 
                    WorkingBytes[j] = padded[i+j];

                Byte[] EncBytes = new Byte[16];
                oEnc.Cipher(WorkingBytes, ref EncBytes, exp);

                for (int j = 0; j < 16; j++)
                    enc[i+j] = EncBytes[j];
            }

            return enc;
        }

        public static Byte[] Decrypt(Byte[] pchData, Byte[] pKey, KeyType keyType)
        {
            // Input length must be a multiple of 16, or the block copy indexes past the end and
            // throws.
            Byte[] dec = new Byte[pchData.Length];

            ConsoleAES.CAES oEnc = new ConsoleAES.CAES(pKey, (ConsoleAES.CAES.KeyType)((int)keyType));

            int[] exp = new int[4 * (15)];
            oEnc.KeyExpansion(pKey, ref exp, (int)keyType);

            for (int i = 0; i < pchData.Length; i += 16)
            {
                Byte[] WorkingBytes = new Byte[16];
                for (int j = 0; j < 16; j++) 
                    WorkingBytes[j] = pchData[i+j];

                Byte[] DecBytes = new Byte[16];
                oEnc.InvCipher(WorkingBytes, ref DecBytes, exp);

                for (int j = 0; j < 16; j++)
                    dec[i+j] = DecBytes[j];
            }

            List<Byte> unpadded = new List<byte>(dec);

            // Zeros come off first, then a single 255 marker. Zeros that were in the data sit
            // before the marker and are kept.
            while( unpadded.Count > 0 && unpadded[unpadded.Count-1] == 0 )
                unpadded.RemoveAt(unpadded.Count - 1);

            if( unpadded.Count > 0 && unpadded[unpadded.Count-1] == 255 )
                unpadded.RemoveAt(unpadded.Count - 1);

            return unpadded.ToArray();
        }

        public static string EncryptStringAES(string szStr)
        {
            Byte[] dataKey = new Byte[] {
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
            };

		    // Identical input gives identical output, which the legacy check in VerifyHash depends
		    // on. DecryptStringAES must use the same encoding.
		    return Convert.ToBase64String(Encrypt(System.Text.Encoding.UTF7.GetBytes(szStr), dataKey, KeyType.AES256));
        }

        public static string DecryptStringAES(string szStr)
        {
            Byte[] dataKey = new Byte[] {
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
                0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 
            };

		    return System.Text.Encoding.UTF7.GetString(Decrypt(Convert.FromBase64String(szStr), dataKey, KeyType.AES256));
        }

        /// <summary>
        /// Create a random salt of 20 bytes.
        /// Create a hash of 20 bytes from the salt and the password using 1000 iterations.
        /// Convert the bytes for hash and salt to a string
        /// Concatenate the key type, hash and salt.
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string OneWayHash(string password)
        {
            string savedPasswordHash = "";
            byte[] salt = null;

            byte[] hash = Rfc2898DeriveBytes1000GenHash(password, ref salt);

            // Format is "16~~<hash base64>~~<salt base64>", which VerifyHash splits apart again.
            savedPasswordHash = Convert.ToInt32(KeyType.Rfc2898DeriveBytes1000).ToString() + "~~" + Convert.ToBase64String(hash) + "~~" + Convert.ToBase64String(salt);

            return savedPasswordHash;
        }

        /// <summary>
        /// Check the format of the hash string passed in.
        /// If the format is valid, then read the key type header, the hash and the salt.
        /// Then check the key type header against one of the defined KeyTypes.
        /// Currently the system only uses the KeyType Rfc2898DeriveBytes1000
        /// Using the stored salt, generate a hash from the password passed.
        /// Check the generated hash bytes and the hash bytes passed for equality.
        /// </summary>
        /// <param name="storedHash"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool VerifyHash(string storedHash, string password)
        {
            if (!String.IsNullOrEmpty(storedHash))
            {
                //Determine whether or not the hash passed in is a valid salted hash
                if (storedHash.Contains("~~"))
                {
                    string[] splitItems = storedHash.Split(new string[] { "~~" }, StringSplitOptions.None);

                    if (splitItems.Length == 3)
                    {
                        int headerByteCount = 0;
                        if (int.TryParse(splitItems[0], out headerByteCount) && headerByteCount > 0)
                        {
                            if (headerByteCount == (int)KeyType.Rfc2898DeriveBytes1000)
                            {
                                string hash = splitItems[1];
                                string salt = splitItems[2];

                                // Malformed base64 throws here and is not caught.
                                byte[] saltBytes = Convert.FromBase64String(salt);
                                byte[] hashedBytes = Convert.FromBase64String(hash);

                                // The stored salt is reused so the derivation matches the one made
                                // at save time.
                                byte[] computedHash = Rfc2898DeriveBytes1000GenHash(password, ref saltBytes);

                                return computedHash.SequenceEqual(hashedBytes);
                            }
                        }
                    }
                }
                else// Try the legacy encrypted form.
                {
                    // Stored values without "~~" are compared as re-encrypted base64 text.
                    string hash = WelreRo.Encryption.EncryptStringAES(password);

                    return hash == storedHash;
                }
            }

            return false;
        }
        /// <summary>
        /// Derive a 20 byte hash with 1000 iterations, creating a random salt when none is given.
        /// </summary>
        /// <param name="toHash"></param>
        /// <param name="salt"></param>
        /// <returns></returns>
        private static byte[] Rfc2898DeriveBytes1000GenHash(string toHash, ref byte[] salt)
        {
            byte[] derivedByteArray = null;
            try
            {
                if (salt == null || salt.Length == 0)
                {
                    Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(toHash, 20, 1000);

                    // The salt is written back through ref so the caller can store it beside the
                    // hash.
                    salt = kdf.Salt;

                    derivedByteArray = kdf.GetBytes(20);
                }
                else
                {
                    Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(toHash, salt, 1000);

                    derivedByteArray = kdf.GetBytes(20);
                }

                return derivedByteArray;
            }
            catch (Exception)
            {
                // Any exception gives an empty array instead of a hash.
                return new byte[0];
            }
        }
    }
}
