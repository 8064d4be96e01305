using System;
using WelreRo;

namespace Examples
{
    public static class WelreRoExamples
    {
        // WelreRoEncrypt [text]: encrypts the text with the built-in key and reads it back.
        public static void WelreRoEncrypt(string[] args)
        {
            string encrypted = Encryption.EncryptStringAES(args.Length > 0 ? args[0] : "Secret text");
            Console.WriteLine(encrypted);
            Console.WriteLine(Encryption.DecryptStringAES(encrypted));
        }

        // WelreRoHash [password]: hashes the password and verifies it.
        public static void WelreRoHash(string[] args)
        {
            string password = args.Length > 0 ? args[0] : "pa55word";
            string stored = Encryption.OneWayHash(password);
            Console.WriteLine(stored);
            Console.WriteLine(Encryption.VerifyHash(stored, password));
        }
    }
}
