/*
 * Tests WelreRo.Encryption in three ways: a string round trip, raw block encryption against a
 * fixed AES-256 vector, and password hashing and verification, including stored values in the
 * legacy encrypted form.
 */
using System;
using WelreRo;
using Xunit;

namespace Tests
{
    public class WelreRoTests
    {
        [Fact]
        public void EncryptsAndDecryptsString()
        {
            string encrypted = Encryption.EncryptStringAES("Secret text 42");
            Assert.NotEqual("Secret text 42", encrypted);
            Assert.Equal("Secret text 42", Encryption.DecryptStringAES(encrypted));

            // Standard AES: the FIPS-197 AES-256 example block comes out as the standard says.
            byte[] key = new byte[32];
            // The key bytes run 0, 1, …, 31.
            for (int i = 0; i < 32; i++) key[i] = (byte)i;
            byte[] plain = { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88, 0x99, 0xaa, 0xbb, 0xcc, 0xdd, 0xee, 0xff };
            byte[] encryptedBlocks = Encryption.Encrypt(plain, key, Encryption.KeyType.AES256);
            // Only the first 16 bytes are compared, so the output may be longer than one block.
            Assert.Equal("8EA2B7CA516745BFEAFC49904B496089", BitConverter.ToString(encryptedBlocks, 0, 16).Replace("-", ""));
            // Array equality needs equal length, so Decrypt must return exactly the 16 plaintext
            // bytes.
            Assert.Equal(plain, Encryption.Decrypt(encryptedBlocks, key, Encryption.KeyType.AES256));
        }

        [Fact]
        public void HashesAndVerifiesPassword()
        {
            string stored = Encryption.OneWayHash("pa55word");
            // The hashed form starts with "16~~", which keeps it apart from the legacy form.
            Assert.StartsWith("16~~", stored);
            Assert.True(Encryption.VerifyHash(stored, "pa55word"));
            // A change of one character must fail.
            Assert.False(Encryption.VerifyHash(stored, "pa55wort"));

            // A stored value without "~~" is the legacy encrypted form.
            Assert.True(Encryption.VerifyHash(Encryption.EncryptStringAES("pa55word"), "pa55word"));
            // The legacy path must also reject a wrong password.
            Assert.False(Encryption.VerifyHash(Encryption.EncryptStringAES("pa55word"), "other"));
        }
    }
}
