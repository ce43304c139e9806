/*
 * Prints, for each command-line argument, its Crypt hash and DES round trip, then AES, RSA and
 * SHA-256 results from EncryptorDecryptor. AES state is set up once, before the loop, so the
 * messages are encrypted one after another on the same key.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using EncryptDecrypt;

var crypt = new Crypt();
using var rsa = RSA.Create(2048);
var modulus = Convert.ToBase64String(rsa.ExportParameters(false).Modulus);
// generateAes sets the static key and chain that encryptAes and decryptAes share, so it must run
// before the loop.
Console.WriteLine("AES key,iv: " + EncryptorDecryptor.generateAes());
foreach (var text in args)
{
    // EncryptorDecryptor takes and returns Base64 of the UTF-8 bytes rather than plain text.
    var data = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
    Console.WriteLine("Text:       " + text);
    Console.WriteLine("Hash:       " + crypt.Hash(text));
    var des = crypt.Encrypt(text);
    Console.WriteLine("DES:        " + des + " -> " + crypt.Decrypt(des));
    var aes = EncryptorDecryptor.encryptAes(data);
    Console.WriteLine("AES:        " + aes + " -> " + Encoding.UTF8.GetString(Convert.FromBase64String(EncryptorDecryptor.decryptAes(aes))));
    // Only the public modulus is passed, and the local private key decrypts with PKCS#1 padding.
    var rsaCipher = EncryptorDecryptor.encryptRsa(data, modulus);
    Console.WriteLine("RSA:        " + rsaCipher + " -> " + Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(rsaCipher), RSAEncryptionPadding.Pkcs1)));
    Console.WriteLine("SHA-256:    " + EncryptorDecryptor.hashSha256(data));
}
Console.WriteLine("Now:        " + EncryptorDecryptor.prettyPrintTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds()));
