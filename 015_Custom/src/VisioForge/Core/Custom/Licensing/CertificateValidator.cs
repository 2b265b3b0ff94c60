/*
 * Turns raw license bytes into a CertificateValidationResult. ValidateLicenseData decodes the
 * bytes as UTF-8, ValidateLicenseFile deserializes the JSON into a LicenseFile and picks a
 * certificate for the requested product, and ValidateCertificate runs an ordered chain of checks:
 * signature, revocation, license type against debugger state, expiry, build-date cap, then the
 * running binary's own signature. Each step returns a failure result at the first problem, so
 * Status names the earliest step that failed. The public key is read once per instance in the
 * constructor, while the revoked-ID set is static and shared by all instances.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Text.Json;

namespace VisioForge.Core.Custom.Licensing
{
    /// <summary>
    /// Validates embedded license certificates.
    /// </summary>
    public class CertificateValidator
    {
        /// <summary>
        /// Validates a license certificate from embedded resource data.
        /// </summary>
        /// <param name="data">The embedded helpbytes resource data.</param>
        /// <param name="expectedProduct">The expected product identifier.</param>
        /// <returns>The validation result.</returns>
        public CertificateValidationResult ValidateLicenseData(byte[] data, string expectedProduct)
        {
            // Null and zero-length arrays both fail here as ParseError, so neither the decoder nor
            // the JSON parser sees them.
            if (data == null || data.Length == 0)
            {
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.ParseError,
                    "License data is empty.");
            }

            // Exceptions thrown anywhere below, including inside the certificate checks, are
            // caught here and reported as ParseError with a generic message.
            try
            {
                var json = Encoding.UTF8.GetString(data);
                return ValidateLicenseFile(json, expectedProduct);
            }
            catch (Exception)
            {
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.ParseError,
                    "Failed to parse license data.");
            }
        }

        private CertificateValidationResult ValidateLicenseFile(string json, string expectedProduct)
        {
            // Parse the license file
            LicenseFile? licenseFile;
            try
            {
                // Case-insensitive matching lets a property such as "Certificates" bind to the
                // "certificates" name set by JsonPropertyName.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                };
                // Malformed JSON throws and is reported below, while the JSON literal null
                // deserializes to a null LicenseFile and is handled by the next check.
                licenseFile = JsonSerializer.Deserialize<LicenseFile>(json, options);
            }
            catch (Exception)
            {
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.ParseError,
                    "Invalid license file format.");
            }

            // An explicit "certificates": null replaces the default empty list, so null and empty
            // are tested together.
            if (licenseFile == null || licenseFile.Certificates == null || licenseFile.Certificates.Count == 0)
            {
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.NoCertificateFound,
                    "License file contains no certificates.");
            }

            // Find certificate for this product
            LicenseCertificate? certificate = null;
            // Product matching ignores case and the first match wins, so for two certificates with
            // products "abc" and "ABC", a request for "Abc" gets the first. A null expectedProduct
            // matches a certificate whose Product is also null.
            foreach (var cert in licenseFile.Certificates)
            {
                if (string.Equals(cert.Product, expectedProduct, StringComparison.OrdinalIgnoreCase))
                {
                    certificate = cert;
                    break;
                }
            }

            if (certificate == null)
            {
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.WrongProduct,
                    "No certificate found for product: " + expectedProduct);
            }

            // Validate the certificate
            return this.ValidateCertificate(certificate);
        }

        /// <summary>
        /// Validates a license certificate.
        /// </summary>
        /// <param name="certificate">The certificate to validate.</param>
        /// <returns>The validation result.</returns>
        public CertificateValidationResult ValidateCertificate(LicenseCertificate? certificate)
        {
            // This method is public, so a null certificate can arrive directly and not only
            // through ValidateLicenseFile.
            if (certificate == null)
            {
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.Invalid,
                    "Certificate is null.");
            }

            // 1. Verify signature (check this FIRST before checking other fields to avoid
            //    corruption attacks causing unhandled exceptions)
            var signableContent = certificate.GetSignableContent();
            // The signed text is rebuilt by GetSignableContent from the deserialized fields, so a
            // change to any signed field alters the text and fails here. This runs before
            // LicenseType is read, because that getter throws on unknown type values.
            if (!CertificateSignature.Verify(signableContent, certificate.Signature, this.publicKey))
            {
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.SignatureInvalid,
                    "Certificate signature verification failed.");
            }

            // Revocation is checked only after the signature passes, the lookup ignores case, and
            // a certificate with a null Id skips this check.
            if (certificate.Id != null && revokedCertificateIds.Contains(certificate.Id))
            {
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.Revoked,
                    "Certificate has been revoked.");
            }

            // 2. Validate license type
            LicenseType licenseType;
            // The LicenseType getter accepts only "Developer" or "Release", ignoring case, and
            // throws for anything else, including null. The exception text is copied into the
            // ParseError message.
            try
            {
                licenseType = certificate.LicenseType;
            }
            catch (Exception ex)
            {
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.ParseError,
                    "Unknown license type in certificate: " + ex.Message);
            }

            // Release and Developer licenses are mutually exclusive on debugger state, so the same
            // certificate can pass or fail depending on whether a debugger is attached at the
            // moment of the call.
            if (licenseType == LicenseType.Release && Debugger.IsAttached)
            {
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.DebugNotAllowed,
                    "Release licenses cannot be used while a debugger is attached. " +
                    "Use a Developer license for development.");
            }

            if (licenseType == LicenseType.Developer && !Debugger.IsAttached)
            {
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.DebugNotAllowed,
                    "Developer licenses require a debugger to be attached. " +
                    "Use a Release license for production.");
            }

            // 3. Check expiration
            if (certificate.ExpirationDate.HasValue)
            {
                // The comparison is strict, so an expiration exactly equal to the current UTC time
                // still passes.
                if (certificate.ExpirationDate.Value < DateTime.UtcNow)
                {
                    return CertificateValidationResult.CreateFailure(
                        ValidationStatus.Expired,
                        "Certificate has expired on " + certificate.ExpirationDate.Value.ToString("yyyy-MM-dd"));
                }
            }

            // 4. Check hard version cap (maxBuildDate) - prevents use with newer SDK versions
            if (certificate.MaxBuildDate.HasValue)
            {
                // A build date later than MaxBuildDate fails, and a build date equal to it passes.
                var assemblyBuildDate = AssemblyBuildDate.Get();
                if (assemblyBuildDate > certificate.MaxBuildDate.Value)
                {
                    return CertificateValidationResult.CreateFailure(
                        ValidationStatus.VersionNotCovered,
                        "This SDK version (build " + assemblyBuildDate.ToString("yyyy-MM-dd") +
                        ") is not covered by this license (covered until " +
                        certificate.MaxBuildDate.Value.ToString("yyyy-MM-dd") + "). Please renew your license.");
                }
            }

            // 5. Verify the binary's own signature as defense-in-depth against binary patching.
            if (!BinarySignatureReader.IsTrustedBinary())
            {
                // This reuses the SignatureInvalid status and the same message as the certificate
                // signature check, so callers cannot tell the two failures apart.
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.SignatureInvalid,
                    "Certificate signature verification failed.");
            }

            // Reached only after every check passes. Edition, IsCommunity and RequiresActivation
            // on the result read from the certificate attached here.
            return CertificateValidationResult.CreateValid(certificate);
        }

        /// <summary>
        /// Set only in the constructor and passed unchanged to every signature verification.
        /// </summary>
        private readonly string publicKey;

        /// <summary>
        /// Static and shared by all validators, and compared ignoring case.
        /// </summary>
        private static readonly System.Collections.Generic.HashSet<string> revokedCertificateIds = new System.Collections.Generic.HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
        {
            "d80580dc-51ec-4611-a0f6-d0e7ca6c18f3",
            "da645421-c701-4a12-9392-e153bfcc9279",
            "48700e10-456b-4f3b-b5b4-e93e56e61c5e",
            "67a18be6-211c-48db-9eef-03898bd63623",
            "8b419878-2295-4697-9967-6d2b1003c8f7",
            "cefce19d-d5bc-42f1-81a7-3ffc68a1970b",
            "1ccd44b8-d836-4ce5-8ccd-ac166cf101a7",
            "8c63ab10-b893-4053-a6b8-1a47c916b229",
            "4316f2e5-b852-4788-adf7-504db4a10f57",
            "e4c11c99-ffe7-45ec-b434-2d77c82e1a2c"
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="CertificateValidator"/> class using the
        /// embedded public key.
        /// </summary>
        public CertificateValidator()
        {
            this.publicKey = PublicKeyProvider.PublicKeyXml;
        }
    }
}
