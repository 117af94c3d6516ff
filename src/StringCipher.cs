/*
 * Encrypts a string into Base64 text and decrypts it back, using Rijndael in CBC mode. Both
 * methods derive a 32-byte key from the pass phrase with PasswordDeriveBytes and a null salt, and
 * both use the same constant IV. Decrypt undoes Encrypt step by step, so only the same pass phrase
 * gives back the original text.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace ZendeRio
{
    class StringCipher
    {
        /// <summary>
        /// The 16 characters give 16 bytes under both UTF8 and ASCII, which matches Rijndael's
        /// default 128-bit block.
        /// </summary>
        private const string initVector = "tu89geji340t89u2";
        private const int keysize = 256;
        

        public static string Encrypt(string plainText, string passPhrase)
        {
            byte[] initVectorBytes = Encoding.UTF8.GetBytes(StringCipher.initVector);
            byte[] bytes = Encoding.UTF8.GetBytes(plainText);
            PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(passPhrase, null);
            // 32 bytes gives a 256-bit key. The same phrase always yields the same bytes, which
            // Decrypt relies on.
            byte[] keyBytes = passwordDeriveBytes.GetBytes(32);
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            rijndaelManaged.Mode = CipherMode.CBC;
            // Padding is left at its default, PKCS7. For example, a 5-byte input becomes one
            // 16-byte block, and a 16-byte input becomes 32 bytes.
            ICryptoTransform encryptor = rijndaelManaged.CreateEncryptor(keyBytes, initVectorBytes);
            MemoryStream memoryStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
            cryptoStream.Write(bytes, 0, bytes.Length);
            cryptoStream.FlushFinalBlock();
            // ToArray has to follow FlushFinalBlock, or the padded last block would be missing.
            byte[] array = memoryStream.ToArray();
            memoryStream.Close();
            cryptoStream.Close();
            return Convert.ToBase64String(array);
        }

        public static string Decrypt(string cipherText, string passPhrase)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(StringCipher.initVector);
            // Text that is not Base64 throws FormatException here, and it is not caught inside
            // this class.
            byte[] buffer = Convert.FromBase64String(cipherText);
            PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(passPhrase, null);
            byte[] rgbKey = passwordDeriveBytes.GetBytes(32);
            RijndaelManaged rijndaelManaged = new RijndaelManaged();
            rijndaelManaged.Mode = CipherMode.CBC;
            ICryptoTransform decryptor = rijndaelManaged.CreateDecryptor(rgbKey, bytes);
            MemoryStream memoryStream = new MemoryStream(buffer);
            CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            // Plaintext is never longer than its ciphertext, so this buffer is large enough. A
            // read may return less than is left, so it reads until the end; the count drops the
            // padding.
            byte[] numArray = new byte[buffer.Length];
            int count = 0, procitano;
            while ((procitano = cryptoStream.Read(numArray, count, numArray.Length - count)) > 0)
            {
                count += procitano;
            }
            memoryStream.Close();
            cryptoStream.Close();
            // UTF8 reverses the encoding Encrypt applied to the plain text.
            return Encoding.UTF8.GetString(numArray, 0, count);
        }
    }
}
