using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Presenters
{
    /// <summary>
    /// Password-based Rijndael encryption of UTF-16 text. The output is Base64 of an 8-byte salt
    /// followed by the ciphertext.
    /// </summary>
    public class LicenseKeyUtility : ILicenseKeyUtility
    {
        public string Encrypt(string data, string password)
        {
            if (string.IsNullOrEmpty(data)) throw new ArgumentException("No data given");
            if (string.IsNullOrEmpty(password)) throw new ArgumentException("No password given");

            // Get the KEY and IV
            // NOTE: We derive these from the given password using the Rfc2898DeriveBytes 
            // class, but this is not the only way to obtain them.

            // IV "Initialization Vector" is an arbitrary number that can be used along with a secret key 
            // for data encryption. This number is called a nonce, which stands for number only used once.

            var pdb = new Rfc2898DeriveBytes(password, 8);
            var algorithm = Rijndael.Create();
            // The IV is drawn before the key from the same derived stream. With default sizes that
            // is 16 IV bytes, then 32 key bytes, and Decrypt must draw them in the same order and
            // sizes.
            algorithm.IV = pdb.GetBytes(algorithm.BlockSize / 8);
            algorithm.Key = pdb.GetBytes(algorithm.KeySize / 8);

            var rawData = Encoding.Unicode.GetBytes(data);
            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, algorithm.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    // The salt goes straight to the memory stream before any ciphertext, so it
                    // always forms the first 8 bytes.
                    ms.Write(pdb.Salt, 0, pdb.Salt.Length);
                    cs.Write(rawData, 0, rawData.Length);
                    // Close flushes the final padded block; calling ToArray before it would miss
                    // that block.
                    cs.Close();

                    var encryptedData = ms.ToArray();
                    return Convert.ToBase64String(encryptedData);
                }
            }
        }

        public string Decrypt(string data, string password)
        {
            if (string.IsNullOrEmpty(data)) throw new ArgumentException("No data given");
            if (string.IsNullOrEmpty(password)) throw new ArgumentException("No password given");
            // Get the bytes of the string

            var bytesToBeDecrypted = Convert.FromBase64String(data);
            // Input shorter than the salt cannot hold one. Malformed Base64 has already thrown a
            // FormatException above.
            if (bytesToBeDecrypted.Length < 8) throw new ArgumentException("Invalid input data");

            var salt = new byte[8];
            for (var i = 0; i < salt.Length; i++) salt[i] = bytesToBeDecrypted[i];

            var pdb = new Rfc2898DeriveBytes(password, salt);
            var algorithm = Rijndael.Create();
            algorithm.IV = pdb.GetBytes(algorithm.BlockSize / 8);
            algorithm.Key = pdb.GetBytes(algorithm.KeySize / 8);

            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, algorithm.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    // The ciphertext starts after the 8 salt bytes. A wrong password usually
                    // surfaces as a CryptographicException from Close.
                    cs.Write(bytesToBeDecrypted, salt.Length, bytesToBeDecrypted.Length - salt.Length);
                    cs.Close();

                    var decryptedData = ms.ToArray();
                    // Must use the same encoding as Encrypt.
                    return Encoding.Unicode.GetString(decryptedData);
                }
            }
        }
    }
}
