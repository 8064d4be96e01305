using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace SyteLio 
{
    public class CryptoTools 
    {
        /// <summary>
        /// Only static members are used, so the class is never instantiated.
        /// </summary>
        private CryptoTools() { }

        /// <summary>
        /// generates a key from the supplied password using the PasswordDeriveBytes algoritm
        /// </summary>
        /// <param name="password">password to use</param>
        /// <returns>key</returns>
        public static Byte[] generateKey(String password)
        {
            // No random salt is involved, so the same password always yields the same key. Data
            // encrypted earlier stays readable only while this derivation is left unchanged.
            PasswordDeriveBytes pdb = 
                new PasswordDeriveBytes(password, null);

            byte[] salt = new byte[8];
            // 192 bits gives a 24-byte key, three 8-byte DES keys. The last argument must be 8
            // bytes for TripleDES.
            Byte[] key = pdb.CryptDeriveKey("TripleDES", "SHA1", 192, salt);

            return key;
        }
        /// <summary>
        /// base64 encode a key
        /// </summary>
        /// <param name="key">the key to encode</param>
        /// <returns>encode key</returns>
        public static String base64encode(Byte[] key) 
        {
            return Convert.ToBase64String(key);
        }

        /// <summary>
        /// base64 decode a string back to a key
        /// </summary>
        /// <param name="base64String">String to decode</param>
        /// <returns>decoded key</returns>
        public static Byte[] base64decode(String base64String) 
        {
            return Convert.FromBase64String(base64String);
        }

        /// <summary>
        /// convert a string to bytes (utf8 encoding)
        /// </summary>
        /// <param name="message">string to convert</param>
        /// <returns>resulting byte array</returns>
        public static Byte[] toBytes(String message) 
        {
            return UTF8Encoding.UTF8.GetBytes(message);
        }

        /// <summary>
        /// convert a string from a byte array (utf8 encoding)
        /// </summary>
        /// <param name="message">byte array to convert</param>
        /// <returns>converted string</returns>
        public static String toString(Byte[] message) 
        {
            return UTF8Encoding.UTF8.GetString(message);
        }

        /// <summary>
        /// using the SHA1 algorithm, create a hash of the supplied
        /// string and return it as a base64 encoded string.
        /// </summary>
        /// <param name="message">message to hash</param>
        /// <returns>base64 endode string</returns>
        public static String hashSHA1(String message)
        {
            // The digest is 20 bytes, which becomes 28 base64 characters. The MD5 form gives 16
            // bytes and 24 characters.
            var sha1 = new SHA1CryptoServiceProvider();
            
            return base64encode(sha1.ComputeHash(toBytes(message)));
        }

        /// <summary>
        /// using the MD5 algorithm, create a hash of the supplied
        /// string and return it as a base64 encoded string.
        /// </summary>
        /// <param name="message">message to hash</param>
        /// <returns>base64 endode string</returns>
        public static String hashMD5(String message)
        {
            var md5 = new MD5CryptoServiceProvider();

            return base64encode(md5.ComputeHash(toBytes(message)));
        }

        public static String encrypt3des(String message, Byte[] tdesKey) 
        {
            // A null message returns null instead of throwing.
            if (message == null) return null;

            // TripleDES needs an 8-byte IV. A resource IV of another length makes the transform
            // throw. Encryption and decryption must read the same IV resource.
            byte[] iv = new Byte[8];
            // default to iv of 0s'
            Byte[] tdesIV = iv; 
            // but try to use the IV from the resources
            String ivString = Resources.getString("IV");
            if (ivString != null) tdesIV = base64decode(ivString);
            // With the default PKCS7 padding the output rounds up to the next multiple of 8. A
            // 5-byte message gives 8 bytes (12 base64 characters), and an 8-byte message gives 16.
            Byte[] encryptedMsg = symetricCrypt3des(toBytes(message), tdesKey, 
                tdesIV, Direction.ENCRYPT);
            return base64encode(encryptedMsg);
        }

        public static Byte[] encrypt3des(Byte[] message, Byte[] tdesKey)
        {
            if (message == null) return null;

            Byte[] iv = new Byte[8];
            // default to iv of 0s'
            Byte[] tdesIV = iv;
            // but try to use the IV from the resources
            String ivString = Resources.getString("IV");
            if (ivString != null) tdesIV = base64decode(ivString);
            Byte[] encryptedMsg = symetricCrypt3des(message, tdesKey,
                tdesIV, Direction.ENCRYPT);
            return encryptedMsg;
        }

        public static String decrypt3des(String message, Byte[] tdesKey)
        {
            if (message == null) return null;

            Byte[] iv = new Byte[8];
            // default to iv of 0s'
            Byte[] tdesIV = iv;
            // but try to use the IV from the resources
            String ivString = Resources.getString("IV");
            if (ivString != null) tdesIV = base64decode(ivString);
            // The input must be base64 from encrypt3des(String, ...). Malformed base64 throws
            // FormatException, and a wrong key or IV usually fails padding with
            // CryptographicException.
            Byte[] decMsg = symetricCrypt3des(base64decode(message), tdesKey,
                tdesIV, Direction.DECRYPT);
            return toString(decMsg);
        }

        public static Byte[] decrypt3des(Byte[] message, Byte[] tdesKey)
        {
            if (message == null) return null;

            Byte[] iv = new Byte[8];
            // default to iv of 0s'
            Byte[] tdesIV = iv;
            // but try to use the IV from the resources
            String ivString = Resources.getString("IV");
            if (ivString != null) tdesIV = base64decode(ivString);
            Byte[] decMsg = symetricCrypt3des(message, tdesKey,
                tdesIV, Direction.DECRYPT);
            return decMsg;
        }

        private enum Direction {
            ENCRYPT,
            DECRYPT
        }

        private static Byte[] symetricCrypt3des(Byte[] message, Byte[] tdesKey, 
            Byte[] tdesIV, Direction dir) 
        {
            // Provider defaults are CBC mode and PKCS7 padding. Both directions rely on the same
            // defaults.
            var des = new TripleDESCryptoServiceProvider();

            ICryptoTransform crypt;
            if ( dir == Direction.ENCRYPT )
            {
                crypt= des.CreateEncryptor(tdesKey, tdesIV);
            }
            else
            {
                crypt= des.CreateDecryptor(tdesKey, tdesIV);
            }
            // The whole message goes through one final-block call. An empty message encrypts to a
            // single 8-byte padding block, and decryption input must be a multiple of 8 bytes.
            return crypt.TransformFinalBlock(message,0,message.Length);
        }
    }
}
