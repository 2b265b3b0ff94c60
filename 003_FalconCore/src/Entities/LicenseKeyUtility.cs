/*
 * Encrypts and decrypts text with a password using Rijndael, taking the IV and key from a PBKDF2
 * (Rfc2898DeriveBytes) derivation over the password and a salt. Encrypt picks a random 8-byte
 * salt, writes it unencrypted ahead of the ciphertext and Base64-encodes the whole; Decrypt reads
 * those 8 bytes back to derive the same IV and key. Both methods draw the IV first and the key
 * second from the derivation, and that order must match on both sides.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Falcon.Core.Entities
{
    public class LicenseKeyUtility : ILicenseKeyUtility
    {
        public string Encrypt(string data, string password)
        {
            if (string.IsNullOrEmpty(data))
                throw new ArgumentException("No data given");
            if (string.IsNullOrEmpty(password))
                throw new ArgumentException("No password given");

            // Creates a fresh random 8-byte salt, so the same text and password give different
            // output on each call.
            var passwordBytes = new Rfc2898DeriveBytes(password, 8);
            var encryptionCsp = Rijndael.Create();
            encryptionCsp.IV = passwordBytes.GetBytes(encryptionCsp.BlockSize / 8);
            encryptionCsp.Key = passwordBytes.GetBytes(encryptionCsp.KeySize / 8);
            byte[] bytes = Encoding.Unicode.GetBytes(data);
            using (var dataStream = new MemoryStream())
            {
                using (var encryptStream = new CryptoStream(dataStream, encryptionCsp.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    // The salt goes straight to the underlying stream, bypassing encryption, so it
                    // lands as the first 8 bytes of the output.
                    dataStream.Write(passwordBytes.Salt, 0, passwordBytes.Salt.Length);
                    encryptStream.Write(bytes, 0, bytes.Length);
                    // Closing flushes the final padded block into dataStream before its bytes are
                    // read.
                    encryptStream.Close();
                    byte[] encryptedData = dataStream.ToArray();
                    return Convert.ToBase64String(encryptedData);
                }
            }
        }

        public string Decrypt(string data, string password)
        {
            if (string.IsNullOrEmpty(data))
                throw new ArgumentException("No data given");
            if (string.IsNullOrEmpty(password))
                throw new ArgumentException("No password given");

            var dataBytes = Convert.FromBase64String(data);
            // Input shorter than 8 bytes cannot even hold the salt.
            if (dataBytes.Length < 8)
                throw new ArgumentException("Invalid input data");
            var saltBytes = new byte[8];
            for (int i = 0; i < saltBytes.Length; i++)
                saltBytes[i] = dataBytes[i];
            var passwordBytes = new Rfc2898DeriveBytes(password, saltBytes);
            var decryptionCsp = Rijndael.Create();
            decryptionCsp.IV = passwordBytes.GetBytes(decryptionCsp.BlockSize / 8);
            decryptionCsp.Key = passwordBytes.GetBytes(decryptionCsp.KeySize / 8);
            using (var dataStream = new MemoryStream())
            {
                using (var decryptStream = new CryptoStream(dataStream, decryptionCsp.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    // Skips the 8 salt bytes and decrypts only the remainder.
                    decryptStream.Write(dataBytes, 8, dataBytes.Length - 8);
                    decryptStream.Close();
                    var decryptedData = dataStream.ToArray();
                    return Encoding.Unicode.GetString(decryptedData);
                }
            }
        }
    }
}
