namespace VisioForge.Core.Custom.Licensing
{
    /// <summary>
    /// Represents the result of certificate validation.
    /// </summary>
    public class CertificateValidationResult
    {
        /// <summary>Gets a value indicating whether the license is valid.</summary>
        public bool IsValid { get; internal set; }

        /// <summary>Gets the validation status.</summary>
        public ValidationStatus Status { get; internal set; }

        /// <summary>Gets the validation message.</summary>
        public string? Message { get; internal set; }

        /// <summary>Gets the certificate (if valid).</summary>
        public LicenseCertificate? Certificate { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the license requires activation via serial key.
        /// </summary>
        public bool RequiresActivation
        {
            get
            {
                // Reads false whenever there is no certificate, which is always the case for a
                // failure result.
                return Certificate != null && Certificate.RequiresActivation;
            }
        }

        /// <summary>
        /// Gets true if this is a community (free) license.
        /// </summary>
        public bool IsCommunity
        {
            get
            {
                return Certificate != null && Certificate.Community;
            }
        }

        /// <summary>
        /// Gets the edition of the license (e.g., "Premium", "Professional", "Standard").
        /// </summary>
        public string? Edition => Certificate?.Edition;

        /// <summary>
        /// Checks if the license edition covers the required edition level.
        /// </summary>
        /// <param name="requiredLevel">3 = Premium, 2 = Professional, 1 = Standard.</param>
        /// <returns>True if the license edition is at or above the required level.</returns>
        public bool EditionCoversLevel(int requiredLevel)
        {
            // Editions other than the three named, including a null edition or a failure result
            // with no certificate, stay at level 0 and satisfy only a required level of 0 or
            // below.
            var currentLevel = 0;
            // Lowercased with the invariant culture so "Premium", "premium" and "PREMIUM" all map
            // to the same level.
            var edition = this.Edition?.ToLowerInvariant();

            if (edition == "premium")
            {
                currentLevel = 3;
            }
            else if (edition == "professional")
            {
                currentLevel = 2;
            }
            else if (edition == "standard")
            {
                currentLevel = 1;
            }

            // For example, "Professional" gives level 2, so required levels 1 and 2 pass and level
            // 3 fails.
            return currentLevel >= requiredLevel;
        }

        internal static CertificateValidationResult CreateValid(LicenseCertificate certificate)
        {
            return new CertificateValidationResult
            {
                IsValid = true,
                Status = ValidationStatus.Valid,
                Message = "Certificate is valid.",
                Certificate = certificate
            };
        }

        /// <summary>
        /// Failure results never carry a certificate, so Edition reads null and IsCommunity and
        /// RequiresActivation read false.
        /// </summary>
        internal static CertificateValidationResult CreateFailure(ValidationStatus status, string message)
        {
            return new CertificateValidationResult
            {
                IsValid = false,
                Status = status,
                Message = message,
                Certificate = null
            };
        }
    }
}
