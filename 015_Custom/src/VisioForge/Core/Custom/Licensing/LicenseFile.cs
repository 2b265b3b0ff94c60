using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace VisioForge.Core.Custom.Licensing
{
    /// <summary>
    /// Represents a license file containing one or more certificates.
    /// </summary>
    public class LicenseFile
    {
        /// <summary>License file version.</summary>
        [JsonPropertyName("version")]
        public string? Version { get; set; }

        /// <summary>Date when the license file was issued.</summary>
        [JsonPropertyName("issuedDate")]
        public DateTime IssuedDate { get; set; }

        /// <summary>List of license certificates.</summary>
        [JsonPropertyName("certificates")]
        public List<LicenseCertificate> Certificates { get; set; } = new List<LicenseCertificate>();
    }
}
