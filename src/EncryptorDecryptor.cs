/*
 * Wraps AES, RSA and SHA-256 behind Base64 string inputs and outputs, plus a time formatter.
 * generateAes must run first, since it fills the static AES object, key and both IVs that
 * encryptAes and decryptAes read. After each call those methods replace their IV with the last 16
 * bytes of the ciphertext, so messages chain like one continuous CBC stream and must be decrypted
 * in the order they were encrypted.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace EncryptDecrypt
{
    public static class EncryptorDecryptor
    {
        private static AesManaged AES;

        /// <summary>
        /// Separate IVs let the encrypting and decrypting sides each track their own place in the
        /// chain.
        /// </summary>
        private static byte[] key, encryptorIV, decryptorIV;

        public static string generateAes()
        {
            var aes = new AesManaged();
            aes.GenerateIV();
            aes.GenerateKey();
            aes.Padding = PaddingMode.PKCS7;
            AES = aes;

            encryptorIV = aes.IV;
            decryptorIV = aes.IV;

            key = aes.Key;

            // Returns "key,IV" in Base64, which the other side splits on the comma.
            return Convert.ToBase64String(aes.Key) + "," + Convert.ToBase64String(aes.IV);
        }

        public static string encryptAes(string data)
        {
            var encryptData = Convert.FromBase64String(data);

            ICryptoTransform encryptor = AES.CreateEncryptor(key, encryptorIV);
            using (MemoryStream ms = new MemoryStream())
            {
                var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
                cs.Write(encryptData, 0, encryptData.Length);
                cs.Close();
                var encryptedByte = ms.ToArray();

                // Example: a 20-byte input pads to 32 bytes of ciphertext, and bytes 16 to 31
                // become the next IV.
                encryptorIV = encryptedByte.Skip(encryptedByte.Length - 16).ToArray();
                return Convert.ToBase64String(encryptedByte);
            }
        }

        public static string decryptAes(string data)
        {
            var encryptData = Convert.FromBase64String(data);

            ICryptoTransform decryptor = AES.CreateDecryptor(key, decryptorIV);

            // With PKCS7 the plaintext is always shorter than the ciphertext, so asking for at
            // least the ciphertext length reads to the end of the stream and resultLength is the
            // real plaintext size.
            var temp = new byte[encryptData.Length + 2048];
            var resultLength = 0;
            using (MemoryStream ms = new MemoryStream(encryptData))
            using (CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
            {
                resultLength = cs.ReadAtLeast(temp, encryptData.Length, false);
                cs.Close();

            }

            decryptorIV = encryptData.Skip(encryptData.Length - 16).ToArray();
            return Convert.ToBase64String(temp.Take(resultLength).ToArray());

        }

        public static string encryptRsa(string data, string publicKey)
        {
            RSACryptoServiceProvider RSA = new RSACryptoServiceProvider(2048);

            RSAParameters parameters = new RSAParameters();
            parameters.Modulus = Convert.FromBase64String(publicKey);
            parameters.Exponent = Convert.FromBase64String("AQAB");

            RSA.ImportParameters(parameters);

            // Passing false selects PKCS#1 v1.5 padding rather than OAEP.
            byte[] rsaEncryptedBytes = RSA.Encrypt(Convert.FromBase64String(data), false);
            return Convert.ToBase64String(rsaEncryptedBytes);
        }

        public static string hashSha256(string data)
        {
            var bytes = Convert.FromBase64String(data);
            SHA256Managed hashstring = new SHA256Managed();
            var hash = hashstring.ComputeHash(bytes);

            return Convert.ToBase64String(hash);
        }

        public static string prettyPrintTime(double unixStamp){
            // The cast drops fractional seconds before the conversion to local time.
            DateTime pretty = DateTimeOffset.FromUnixTimeSeconds((long) unixStamp).LocalDateTime;
            return pretty.ToShortTimeString();
        }


    }
}
