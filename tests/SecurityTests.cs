/*
 * xUnit tests check Crypt and EncryptorDecryptor by round trips and by comparing with the
 * platform's own AES, RSA and hash results. They also pin fixed expected outputs.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace EncryptDecrypt.Tests
{
    // One class: the AES calls share EncryptorDecryptor's static key and chains, so these tests must not run in parallel.
    public class SecurityTests
    {
        /// <summary>
        /// Most EncryptorDecryptor calls take Base64 of UTF-8 bytes, so inputs are wrapped here.
        /// </summary>
        static string B64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        const string Short = "one block";
        const string Long = "Hello world, this is a longer secret text spanning blocks";

        [Fact]
        public void HashIsBase64Sha1()
        {
            Assert.Equal("qZk+NkcGgWq6PiVxeFDCbJzQ2J0=", new Crypt().Hash("abc"));
        }

        [Fact]
        public void DesDecryptGivesEncryptedTextBack()
        {
            var crypt = new Crypt();
            // The accented text checks that non-ASCII characters survive encryption and
            // decryption.
            foreach (var text in new[] { Long, "Grüße, café" })
            {
                var cipher = crypt.Encrypt(text);
                Assert.NotEqual(text, cipher);
                Assert.Equal(text, crypt.Decrypt(cipher));
            }
        }

        [Fact]
        public void AesDecryptGivesEveryMessageBackWhole()
        {
            EncryptorDecryptor.generateAes();
            // Long is repeated after Short, so each round trip also checks that the decrypt chain
            // stays in step with the encrypt chain.
            foreach (var message in new[] { Long, Short, Long })
                Assert.Equal(B64(message), EncryptorDecryptor.decryptAes(EncryptorDecryptor.encryptAes(B64(message))));
        }

        [Fact]
        public void AesChainsEachMessageOnTheLastCipherBlock()
        {
            // generateAes returns Base64 key and IV joined by a comma.
            var keyIv = EncryptorDecryptor.generateAes().Split(',');
            var aes = Aes.Create();
            aes.Key = Convert.FromBase64String(keyIv[0]);
            var iv = Convert.FromBase64String(keyIv[1]);
            foreach (var message in new[] { Long, Short })
            {
                var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(message), iv);
                Assert.Equal(Convert.ToBase64String(cipher), EncryptorDecryptor.encryptAes(B64(message)));
                // The next message's IV is the last 16 bytes (one AES block) of the previous
                // ciphertext, matching the shared chain.
                iv = cipher.Skip(cipher.Length - 16).ToArray();
            }
        }

        [Fact]
        public void RsaEncryptsToTheModulusWithPkcs1()
        {
            using var rsa = RSA.Create(2048);
            var modulus = Convert.ToBase64String(rsa.ExportParameters(false).Modulus);
            var cipher = EncryptorDecryptor.encryptRsa(B64(Short), modulus);
            // Decrypting with the private key and PKCS#1 padding proves the cipher's format.
            Assert.Equal(Short, Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(cipher), RSAEncryptionPadding.Pkcs1)));
        }

        [Fact]
        public void HashSha256IsOfTheDecodedData()
        {
            // The hash is taken over the decoded bytes, not over the Base64 string.
            Assert.Equal("ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=", EncryptorDecryptor.hashSha256(B64("abc")));
        }

        [Fact]
        public void PrettyPrintTimeIsLocalShortTime()
        {
            // Setting TZ and clearing the cache makes local time UTC where the runtime reads TZ,
            // and the invariant culture fixes the format.
            Environment.SetEnvironmentVariable("TZ", "UTC");
            TimeZoneInfo.ClearCachedData();
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Assert.Equal("22:13", EncryptorDecryptor.prettyPrintTime(1700000000.9));
        }
    }
}
