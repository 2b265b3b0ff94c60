using System;
using System.IO;
using System.Text;
using System.Text.Json;

namespace VisioForge.Core.Custom.Licensing
{
    /// <summary>
    /// On-disk record of the activations the server confirmed, one file per certificate and
    /// hardware id. A record younger than one day counts as fresh; a record younger than the
    /// seven-day grace period is still accepted when the server can't be reached.
    /// </summary>
    internal class ActivationCache
    {
        private static readonly TimeSpan freshMaxAge = TimeSpan.FromDays(1);

        private static readonly TimeSpan gracePeriod = TimeSpan.FromDays(7);

        private readonly string cacheDir;

        private readonly Func<DateTime> utcNow;

        /// <param name="cacheDirectory">Folder of the records; null uses the licensing folder under local application data.</param>
        /// <param name="utcNow">Clock giving UTC time; null uses DateTime.UtcNow.</param>
        public ActivationCache(string? cacheDirectory, Func<DateTime>? utcNow)
        {
            this.cacheDir = cacheDirectory ?? Path.Combine(PathHelper.ApplicationDataFolder, "VisioForge", "Licensing");
            this.utcNow = utcNow ?? (() => DateTime.UtcNow);
        }

        public bool IsValid(string certificateId, string hardwareId)
        {
            return this.IsYoungerThan(certificateId, hardwareId, freshMaxAge);
        }

        public bool ExistsWithinGracePeriod(string certificateId, string hardwareId)
        {
            return this.IsYoungerThan(certificateId, hardwareId, gracePeriod);
        }

        public void Store(string certificateId, string hardwareId)
        {
            if (string.IsNullOrEmpty(certificateId) || string.IsNullOrEmpty(hardwareId))
            {
                return;
            }

            try
            {
                Directory.CreateDirectory(this.cacheDir);
                var record = new ActivationRecord
                {
                    CertificateId = certificateId,
                    HardwareId = hardwareId,
                    Timestamp = this.utcNow()
                };

                File.WriteAllText(this.CachePath(certificateId, hardwareId), JsonSerializer.Serialize(record), Encoding.UTF8);
            }
            catch
            {
                // Cache write failure is non-fatal.
            }
        }

        public void Remove(string certificateId, string hardwareId)
        {
            try
            {
                var filePath = this.CachePath(certificateId, hardwareId);
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch
            {
                // A record that can't be deleted is left in place.
            }
        }

        private bool IsYoungerThan(string certificateId, string hardwareId, TimeSpan maxAge)
        {
            if (string.IsNullOrEmpty(certificateId) || string.IsNullOrEmpty(hardwareId))
            {
                return false;
            }

            try
            {
                var filePath = this.CachePath(certificateId, hardwareId);
                if (!File.Exists(filePath))
                {
                    return false;
                }

                var record = JsonSerializer.Deserialize<ActivationRecord>(File.ReadAllText(filePath, Encoding.UTF8));
                if (record == null || record.CertificateId != certificateId || record.HardwareId != hardwareId)
                {
                    return false;
                }

                var now = this.utcNow();

                // A timestamp in the future is rejected, as the revocation cache does.
                if (record.Timestamp > now.AddHours(1))
                {
                    return false;
                }

                return now - record.Timestamp < maxAge;
            }
            catch
            {
                return false;
            }
        }

        private string CachePath(string certificateId, string hardwareId)
        {
            byte[] hash;
            using (var sha = System.Security.Cryptography.SHA256.Create())
            {
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes("activation:" + certificateId + "|" + hardwareId));
            }

            var fileName = "act_" + BitConverter.ToString(hash).Replace("-", "").Substring(0, 16).ToLowerInvariant() + ".json";
            return Path.Combine(this.cacheDir, fileName);
        }

        private class ActivationRecord
        {
            public string? CertificateId { get; set; }
            public string? HardwareId { get; set; }
            public DateTime Timestamp { get; set; }
        }
    }
}
