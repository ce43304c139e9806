using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
namespace EncryptDecrypt
{
    public class Crypt
    {
        /// <summary>
        /// Generates hash for a given string
        /// </summary>
        /// <param name="strPassword">string for which hash is generated</param>
        /// <returns>generated hash</returns>
        public string Hash(string strPassword)
        {
            SHA1Managed shHash = new SHA1Managed();
            // ASCII turns every non-ASCII character into '?', so such passwords can hash alike.
            byte[] bPassword = Encoding.ASCII.GetBytes(strPassword);
            byte[] bHashedPassWord = shHash.ComputeHash(bPassword);
            // A SHA-1 hash is 20 bytes, which always gives 28 Base64 characters.
            return Convert.ToBase64String(bHashedPassWord, 0, bHashedPassWord.Length);
        }

        /// <summary>
        /// Encrypt the input string and return encrypted string
        /// </summary>
        /// <param name="strSourceData">strSourceData to be encrypted</param>
        /// <returns>Returns the encrypted text</returns>
        public string Encrypt(string strSourceData)
        {
            //Users defined 8 Byte buffer used as key value for encryption and decryption.
            byte[] Key = Encoding.ASCII.GetBytes("KEY_HERE");
            // DES needs an 8-byte key and an 8-byte IV, so each string must be exactly 8 ASCII
            // characters.
            byte[] IV = Encoding.ASCII.GetBytes("IV__HERE");
            //Convert string to array of bytes 
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(strSourceData);
            //Create memory stream
            MemoryStream objMemoryStream = new MemoryStream();
            //Create crypto service provider
            DESCryptoServiceProvider objDESCryptoServ = new DESCryptoServiceProvider();
            //Create CryptoStrem object
            CryptoStream objCryptoStream = new CryptoStream(objMemoryStream, objDESCryptoServ.CreateEncryptor(Key, IV), CryptoStreamMode.Write);
            //Write the buffer content
            objCryptoStream.Write(buffer, 0, buffer.Length);
            //End the writing process
            objCryptoStream.FlushFinalBlock();
            //Temporary variable storing the encrypted resultant stream.
            byte[] objBuffer = objMemoryStream.GetBuffer();
            // GetBuffer returns the whole backing array, which can be longer than the data
            // written, so only Length bytes are encoded. With the default PKCS7 padding, the
            // ciphertext is rounded up to the next multiple of 8 bytes: 5 input bytes give 8, and
            // 8 give 16.
            return Convert.ToBase64String(objBuffer, 0, Convert.ToInt32(objMemoryStream.Length));
        }

        /// <summary>
        /// Decrypt the strSourceData and return decrypted string
        /// </summary>
        /// <param name="strSourceData">strSourceData to decrypt</param>
        /// <returns>Decrypted string</returns>
        public string Decrypt(string strSourceData)
        {
            //Users defined 8 Byte buffer used as key value for encryption and decryption.
            byte[] Key = Encoding.ASCII.GetBytes("KEY_HERE");
            // Key and IV must match the ones in Encrypt byte for byte, or the padding check throws
            // CryptographicException.
            byte[] IV = Encoding.ASCII.GetBytes("IV__HERE");
            //Convert string to array of bytes 
            byte[] buffer = Convert.FromBase64String(strSourceData);
            //Create memory stream
            MemoryStream objMemoryStream = new MemoryStream(buffer, 0, buffer.Length);
            //Create crypto service provider
            using DESCryptoServiceProvider objDESCryptoServ = new DESCryptoServiceProvider();
            using ICryptoTransform objDecryptor = objDESCryptoServ.CreateDecryptor(Key, IV);
            //Create CryptoStrem object
            using CryptoStream objCryptoStream = new CryptoStream(objMemoryStream, objDecryptor, CryptoStreamMode.Read);
            //Create stream reader
            using StreamReader objStreamReader = new StreamReader(objCryptoStream);
            // The reader's default UTF-8 decoding matches the UTF-8 encoding used in Encrypt.
            return objStreamReader.ReadToEnd();
        }
    }
}
