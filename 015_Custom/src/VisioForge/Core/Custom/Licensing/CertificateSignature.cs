using System.Security.Cryptography;
using System.Text;

namespace VisioForge.Core.Custom.Licensing;

/// <summary>
/// Provides cryptographic signing and verification for licensing certificates using RSA-SHA256.
/// </summary>
public static class CertificateSignature
{
    private static RSA CreateRsa()
    {
        return RSA.Create();
    }
    /// <summary>
    /// Verifies if the signature matches the content using the provided public key.
    /// </summary>
    /// <param name="content">The raw string content to verify.</param>
    /// <param name="signatureBase64">The Base64 encoded signature.</param>
    /// <param name="publicKeyXml">The RSA public key in XML format.</param>
    /// <returns>True if the signature is valid; false otherwise.</returns>
    public static bool Verify(string content, string signatureBase64, string publicKeyXml)
    {
        if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(signatureBase64) || string.IsNullOrEmpty(publicKeyXml))
        {
            return false;
        }

        try
        {
            // Signer and verifier must pass the exact same string, since any difference in the
            // UTF-8 bytes, such as line endings, fails verification.
            var dataToVerify = Encoding.UTF8.GetBytes(content);
            // Invalid Base64 throws FormatException, which the catch turns into false.
            var signatureBytes = Convert.FromBase64String(signatureBase64);

            using var rsa = CreateRsa();
            rsa.FromXmlString(publicKeyXml);

            // Use PSS padding for signature verification
            return rsa.VerifyData(dataToVerify, signatureBytes, HashAlgorithmName.SHA256, RSASignaturePadding.Pss);
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Signs content using the provided RSA private key.
    /// </summary>
    /// <param name="content">The raw string content to sign.</param>
    /// <param name="privateKeyXml">The RSA private key in XML format.</param>
    /// <returns>Base64 encoded signature.</returns>
    public static string Sign(string content, string privateKeyXml)
    {
        if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(privateKeyXml))
        {
            // Unlike Verify, Sign throws on empty input instead of returning a value.
            throw new ArgumentException("Content and private key are required.");
        }

        var dataToSign = Encoding.UTF8.GetBytes(content);

        using var rsa = CreateRsa();
        rsa.FromXmlString(privateKeyXml);

        // Use PSS padding for signature generation
        var signature = rsa.SignData(dataToSign, HashAlgorithmName.SHA256, RSASignaturePadding.Pss);
        return Convert.ToBase64String(signature);
    }

    /// <summary>
    /// Generates a new RSA key pair.
    /// </summary>
    /// <param name="publicKeyXml">Output public key (XML).</param>
    /// <param name="privateKeyXml">Output private key (XML).</param>
    public static void GenerateKeyPair(out string publicKeyXml, out string privateKeyXml)
    {
        using var rsa = CreateRsa();
        // KeySize is set before the key is first used, so the exported pair is 2048-bit. That
        // gives 256-byte signatures, which are 344 Base64 characters.
        rsa.KeySize = 2048;
        publicKeyXml = rsa.ToXmlString(false);
        // The private XML also contains the public parameters.
        privateKeyXml = rsa.ToXmlString(true);
    }
}
