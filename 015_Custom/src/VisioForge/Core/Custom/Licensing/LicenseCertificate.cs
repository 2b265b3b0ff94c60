using System;
using System.Text;
using System.Text.Json.Serialization;

namespace VisioForge.Core.Custom.Licensing
{
    /// <summary>
    /// Represents a license certificate containing product licensing information.
    /// </summary>
    public class LicenseCertificate
    {
        /// <summary>Id of the license certificate.</summary>
        [JsonPropertyName("id")]
        public string? Id { get; set; }

        /// <summary>Product identifier.</summary>
        [JsonPropertyName("product")]
        public string? Product { get; set; }

        /// <summary>Edition of the license (e.g., "Premium", "Professional", "Standard").</summary>
        [JsonPropertyName("edition")]
        public string? Edition { get; set; }

        /// <summary>Type of the license (Developer or Release).</summary>
        [JsonPropertyName("type")]
        public string? Type { get; set; }

        /// <summary>Issued to (company or individual name).</summary>
        [JsonPropertyName("issuedTo")]
        public string? IssuedTo { get; set; }

        /// <summary>Email of the license holder.</summary>
        [JsonPropertyName("email")]
        public string? Email { get; set; }

        /// <summary>Expiration date of the license (null = never expires).</summary>
        [JsonPropertyName("expirationDate")]
        public DateTime? ExpirationDate { get; set; }

        /// <summary>Whether this is a lifetime license.</summary>
        [JsonPropertyName("isLifetime")]
        public bool IsLifetime { get; set; }

        /// <summary>
        /// Maximum number of simultaneous activations of this license.
        /// </summary>
        [JsonPropertyName("maxActivations")]
        public int MaxActivations { get; set; }

        /// <summary>True if this license requires activation via serial key.</summary>
        [JsonPropertyName("requiresActivation")]
        public bool RequiresActivation { get; set; }

        /// <summary>
        /// Hard upper bound on SDK assembly build date.
        /// If set and the current assembly is newer, validation fails.
        /// This prevents using the license with a newer SDK version.
        /// </summary>
        [JsonPropertyName("maxBuildDate")]
        public DateTime? MaxBuildDate { get; set; }

        /// <summary>
        /// True if this is a community (free) license.
        /// Omitted from JSON when false (the default) so existing signed certificates stay valid.
        /// </summary>
        [JsonPropertyName("community")]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool Community { get; set; }

        /// <summary>Signature of all above fields (base64 encoded).</summary>
        [JsonPropertyName("signature")]
        public string? Signature { get; set; }

        /// <summary>Gets the license type as an enum.</summary>
        [JsonIgnore]
        public LicenseType LicenseType
        {
            get
            {
                // Matched ignoring case; any other value, including null, throws instead of
                // defaulting, so an unexpected type never silently becomes one of the two.
                if (string.Equals(this.Type, "Developer", StringComparison.OrdinalIgnoreCase))
                {
                    return LicenseType.Developer;
                }
                else if (string.Equals(this.Type, "Release", StringComparison.OrdinalIgnoreCase))
                {
                    return LicenseType.Release;
                }
                throw new InvalidOperationException($"Unknown license type: '{this.Type}'");
            }
        }

        /// <summary>
        /// Gets the content that should be signed (all fields except signature).
        /// </summary>
        public string GetSignableContent()
        {
            // Create a deterministic string representation for signing
            var sb = new StringBuilder();
            // Field order, names and formatting here must match what the issuer signed; reordering
            // or reformatting anything breaks every existing certificate.
            sb.Append('{');
            // Null and empty strings both serialize as "", so the signature does not distinguish
            // them.
            sb.AppendFormat("\"id\":\"{0}\"", this.EscapeJsonString(this.Id));
            sb.AppendFormat(",\"product\":\"{0}\"", this.EscapeJsonString(this.Product));
            sb.AppendFormat(",\"edition\":\"{0}\"", this.EscapeJsonString(this.Edition));
            sb.AppendFormat(",\"type\":\"{0}\"", this.EscapeJsonString(this.Type));
            sb.AppendFormat(",\"issuedTo\":\"{0}\"", this.EscapeJsonString(this.IssuedTo));
            sb.AppendFormat(",\"email\":\"{0}\"", this.EscapeJsonString(this.Email));

            if (this.ExpirationDate.HasValue)
            {
                // The round-trip "o" format ends in "Z" for UTC, an offset for local time and
                // nothing for an unspecified kind, so the deserialized DateTimeKind must match the
                // one used when signing.
                sb.AppendFormat(",\"expirationDate\":\"{0}\"", this.ExpirationDate.Value.ToString("o"));
            }
            else
            {
                sb.Append(",\"expirationDate\":null");
            }

            sb.AppendFormat(",\"isLifetime\":{0}", this.IsLifetime ? "true" : "false");
            // Always included, even when zero.
            sb.AppendFormat(",\"maxActivations\":{0}", this.MaxActivations);
            sb.AppendFormat(",\"requiresActivation\":{0}", this.RequiresActivation ? "true" : "false");

            if (this.MaxBuildDate.HasValue)
            {
                sb.AppendFormat(",\"maxBuildDate\":\"{0}\"", this.MaxBuildDate.Value.ToString("o"));
            }
            else
            {
                sb.Append(",\"maxBuildDate\":null");
            }

            // Include community only when true so certificates that don't carry the field keep
            // their pre-field signable content.
            if (this.Community)
            {
                // Written only when true, matching the JsonIgnore on the property that omits false
                // when serializing.
                sb.Append(",\"community\":true");
            }

            sb.Append('}');
            return sb.ToString();
        }

        private string EscapeJsonString(string? value)
        {
            // Null and empty both return an empty string.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            var sb = new StringBuilder(value.Length + 20);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < 0x20)
                        {
                            sb.AppendFormat("\\u{0:X4}", (int)c);
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
