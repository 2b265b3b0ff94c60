/*
 * Validates license certificate bytes for a product and handles the online activation and
 * revocation checks for single certificate ids. A caller first passes the bytes to
 * SetCertificateAsync, which stores a copy and runs activation for every certificate that needs
 * it, recording each outcome. Validate then checks those bytes against a product and the current
 * debugger state, and keeps the results in a static cache that all instances share.
 * ValidateActivationAsync checks revocation first, using a one-day file cache when it is fresh,
 * then the activation client and the local activation cache, and falls back to cached state when
 * the server is unreachable. The sync lock guards the stored bytes and the last result.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;


namespace VisioForge.Core.Custom.Licensing
{ 
    public class LicenseManager
    {
        private readonly CertificateValidator certificateValidator;
        private readonly ActivationClient activationClient = new(null);
        private readonly ActivationCache activationCache;
        private readonly object sync = new();
        /// <summary>
        /// Per-instance map from certificate id to the outcome of ValidateActivationAsync; only
        /// RefreshActivationsAsync fills it and only GetActivationStatus reads it.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> activationStatusCache = new();
        /// <summary>
        /// Private copy of the caller's bytes, replaced under sync; null means no certificate is
        /// configured.
        /// </summary>
        private byte[] certificateData;
        /// <summary>
        /// Written by Validate and by the revoked and unreachable branches of
        /// ValidateActivationAsync, so it holds whichever of these ran last.
        /// </summary>
        private CertificateValidationResult lastResult;
        /// <summary>
        /// volatile because async continuations of CheckRevocationAsync write it while other
        /// threads may read RevocationCheckFailed without taking the lock.
        /// </summary>
        private volatile bool revocationCheckFailed;

        // Process-wide validation cache keyed by (SHA256(data)+"|"+product+"|"+debugger).
        // Makes validation effectively once-per-process per license file: the same PFX/string shared across
        // multiple LicenseManager instances (e.g. N engines in a pipeline) validates only once.
        private static readonly ConcurrentDictionary<string, Lazy<CachedValidation>> sharedValidationCache = new();

        // How long a cached revocation response is considered fresh. Within this window no network call is made.
        private static readonly TimeSpan revocationCacheMaxAge = TimeSpan.FromDays(1);

        /// <summary>
        /// Fixed subfolder of the per-user local application data folder that holds the revocation
        /// cache files; StoreCachedRevocation creates it on its first write.
        /// </summary>
        private static readonly string licenseCacheDir = Path.Combine(PathHelper.ApplicationDataFolder, "VisioForge", "Licensing");

        /// <summary>
        /// Wrapper placed inside a Lazy so that each cache key gets one computed result that later
        /// callers share.
        /// </summary>
        private sealed class CachedValidation
        {
            public CachedValidation(CertificateValidationResult result)
            {
                this.Result = result;
                this.UsageCount = 1;
            }

            public CertificateValidationResult Result { get; }

            public int UsageCount { get; }
        }

        public LicenseManager()
        {
            this.certificateValidator = new CertificateValidator();
            this.activationCache = new ActivationCache(null, null);
        }

        /// <summary>
        /// The clone keeps later changes to the caller's array from altering the stored bytes.
        /// Clearing lastResult makes LastResult read null until the next validation, and null data
        /// removes the certificate.
        /// </summary>
        public async Task SetCertificateAsync(byte[] data)
        {
            lock (sync)
            {
                certificateData = data != null ? (byte[])data.Clone() : null;
                lastResult = null;
            }

            // Awaited after the lock is released because a lock cannot span an await; the refresh
            // re-reads the bytes under the lock itself.
            await RefreshActivationsAsync();
        }

        public bool HasCertificate
        {
            get
            {
                lock (sync)
                {
                    return certificateData != null;
                }
            }
        }

        public CertificateValidationResult Validate(string expectedProduct)
        {
            lock (sync)
            {
                // With no certificate the call fails at once and never touches the shared cache.
                if (certificateData == null)
                {
                    lastResult = CertificateValidationResult.CreateFailure(ValidationStatus.NoCertificateFound,
                        "No license certificate configured.");
                    return lastResult;
                }

                // The debugger state is read once and folded into the key, so attaching or
                // detaching a debugger later gives a different key and a fresh validation rather
                // than a result made under the other state.
                var isDebuggerAttached = Debugger.IsAttached;
                var cacheKey = BuildValidationCacheKey(certificateData, expectedProduct, isDebuggerAttached);
                // ExecutionAndPublication lets one thread run the validator for a new key while
                // other callers with the same key block and receive its result. Failure results
                // are cached the same way as successes until ClearValidationCache runs.
                var entry = sharedValidationCache.GetOrAdd(
                    cacheKey,
                    _ => new Lazy<CachedValidation>(
                        () => new CachedValidation(
                            ValidateCertificateDataWithDebuggerEnforcement(certificateData, expectedProduct, isDebuggerAttached)),
                        LazyThreadSafetyMode.ExecutionAndPublication));

                var cached = entry.Value; // blocking for the first caller, instant for the rest.
                lastResult = CloneResult(cached.Result); // safe copy: callers may mutate LastResult

                return lastResult;
            }
        }

        /// <summary>
        /// Adds debugger rules only to results that are already valid: a Release license passes
        /// only without a debugger, and a Developer license passes only with one. For example, a
        /// valid Developer certificate run outside a debugger becomes DebugNotAllowed. Invalid
        /// results pass through unchanged.
        /// </summary>
        private CertificateValidationResult ValidateCertificateDataWithDebuggerEnforcement(byte[] data, string expectedProduct, bool isDebuggerAttached)
        {
            var result = certificateValidator.ValidateLicenseData(data, expectedProduct);
            if (result.IsValid && result.Certificate.LicenseType == LicenseType.Release && isDebuggerAttached)
            {
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.DebugNotAllowed,
                    "Release licenses cannot be used while a debugger is attached.");
            }

            if (result.IsValid && result.Certificate.LicenseType == LicenseType.Developer && !isDebuggerAttached)
            {
                return CertificateValidationResult.CreateFailure(
                    ValidationStatus.DebugNotAllowed,
                    "Developer licenses require a debugger to be attached.");
            }

            return result;
        }

        /// <summary>
        /// The key is the uppercase hex SHA-256 of the bytes (64 characters), then the product in
        /// Base64, then "1" or "0" for the debugger, joined by "|". Base64 has no "|", so a product
        /// name cannot shift the separators, and a null product gives the same key as an empty one.
        /// </summary>
        private static string BuildValidationCacheKey(byte[] data, string product, bool isDebuggerAttached)
        {
            byte[] hash;
            using (var sha = System.Security.Cryptography.SHA256.Create())
            {
                hash = sha.ComputeHash(data);
            }

            var hex = BitConverter.ToString(hash).Replace("-", string.Empty);
            var prod = Convert.ToBase64String(Encoding.UTF8.GetBytes(product ?? string.Empty));
            var dbg = isDebuggerAttached ? "1" : "0";
            return hex + "|" + prod + "|" + dbg;
        }

        private static CertificateValidationResult CloneResult(CertificateValidationResult source)
        {
            return new CertificateValidationResult
            {
                IsValid = source.IsValid,
                Status = source.Status,
                Message = source.Message,
                Certificate = CloneCertificate(source.Certificate),
            };
        }

        /// <summary>
        /// Copies each listed property into a new instance; a null certificate stays null, so
        /// failure results clone without error.
        /// </summary>
        private static LicenseCertificate CloneCertificate(LicenseCertificate source)
        {
            if (source == null)
            {
                return null;
            }

            return new LicenseCertificate
            {
                Id = source.Id,
                Product = source.Product,
                Edition = source.Edition,
                Type = source.Type,
                IssuedTo = source.IssuedTo,
                Email = source.Email,
                ExpirationDate = source.ExpirationDate,
                IsLifetime = source.IsLifetime,
                MaxActivations = source.MaxActivations,
                RequiresActivation = source.RequiresActivation,
                MaxBuildDate = source.MaxBuildDate,
                Community = source.Community,
                Signature = source.Signature,
            };
        }

        /// <summary>
        /// Drops the results of every instance in the process, so the next Validate call on any of
        /// them validates again.
        /// </summary>
        internal static void ClearValidationCache()
        {
            sharedValidationCache.Clear();
        }

        /// <summary>
        /// Reports the count only for an entry whose Lazy has already run, so the query never
        /// triggers validation. The key uses the debugger state at call time, so it matches only
        /// entries made under that same state, and 0 means null data or no such entry yet.
        /// </summary>
        internal static int GetUsageCount(byte[] data, string expectedProduct)
        {
            if (data == null)
            {
                return 0;
            }

            var key = BuildValidationCacheKey(data, expectedProduct, Debugger.IsAttached);
            return sharedValidationCache.TryGetValue(key, out var entry) && entry.IsValueCreated
                ? entry.Value.UsageCount
                : 0;
        }

        /// <summary>
        /// Decides whether certificateId may be used on the machine identified by
        /// HardwareFingerprint. Revocation is checked first and overrides everything else; only for
        /// NotRevoked are the activation cache, server validation and then activation tried, in
        /// that order.
        /// </summary>
        public async Task<bool> ValidateActivationAsync(string certificateId)
        {
            var hardwareId = HardwareFingerprint.Generate();

            var revocationStatus = await CheckRevocationAsync(certificateId);

            switch (revocationStatus)
            {
                case RevocationStatus.Revoked:
                    // Invalidate any local cache entry so future offline calls don't serve a stale "allowed".
                    lock (sync)
                    {
                        lastResult = CertificateValidationResult.CreateFailure(
                            ValidationStatus.Revoked,
                            "Certificate has been revoked.");
                    }
                    activationCache.Remove(certificateId, hardwareId);
                    return false;

                case RevocationStatus.Unknown:
                    // Server unreachable: only a still-fresh cached activation is acceptable.
                    if (activationCache.IsValid(certificateId, hardwareId))
                    {
                        return true;
                    }
                    lock (sync)
                    {
                        lastResult = CertificateValidationResult.CreateFailure(
                            ValidationStatus.ServerUnreachable,
                            "Unable to verify revocation status. Server unreachable.");
                    }
                    return false;

                default: // NotRevoked
                    break;
            }

            // Fast path: fresh cached activation.
            if (activationCache.IsValid(certificateId, hardwareId))
            {
                return true;
            }

            // Reached only when no fresh cached activation exists. A successful answer is still
            // refused, and nothing is cached, when the server clock differs from local UTC by more
            // than 24 hours.
            var validationResult = await activationClient.ValidateAsync(certificateId, hardwareId);
            if (validationResult.Success)
            {
                if (IsClockSkewed(validationResult.ServerTime))
                {
                    return false;
                }
                activationCache.Store(certificateId, hardwareId);
                return true;
            }

            // Network error takes precedence over NotActivated.
            if (validationResult.IsNetworkError)
            {
                // The cache is asked through ExistsWithinGracePeriod here, since the IsValid check
                // above has already failed.
                return activationCache.ExistsWithinGracePeriod(certificateId, hardwareId);
            }

            // Server says not activated → attempt activation.
            var activateResult = await activationClient.ActivateAsync(certificateId, hardwareId);
            if (activateResult.Success)
            {
                if (IsClockSkewed(activateResult.ServerTime))
                {
                    return false;
                }
                activationCache.Store(certificateId, hardwareId);
                return true;
            }

            // If activation failed due to network error, fall back to optimistic cache.
            if (activateResult.IsNetworkError)
            {
                return activationCache.ExistsWithinGracePeriod(certificateId, hardwareId);
            }

            // Definitive server rejection.
            return false;
        }

        /// <summary>
        /// Read without taking sync. It holds null after SetCertificateAsync until Validate or a
        /// failing activation branch sets it.
        /// </summary>
        public CertificateValidationResult LastResult
        {
            get
            {
                return lastResult;
            }
        }

        /// <summary>
        ///     Performs online revocation check.
        ///     Returns: NotRevoked, Revoked, or Unknown (server unreachable).
        ///     Includes file-based cache for offline resilience.
        /// </summary>
        public async Task<RevocationStatus> CheckRevocationAsync(string certificateId)
        {
            // An empty id counts as not revoked, with no disk or network lookup.
            if (string.IsNullOrEmpty(certificateId))
            {
                return RevocationStatus.NotRevoked;
            }

            // Fast path: fresh on-disk cached revocation response. No network call.
            var cached = LoadCachedRevocation(certificateId);
            if (cached.HasValue)
            {
                RevocationCheckFailed = false;
                return cached.Value;
            }

            // Handled as three states: null becomes Unknown and sets the failure flag, true
            // becomes Revoked, and false becomes NotRevoked.
            var status = await activationClient.CheckRevocationAsync(certificateId);

            if (status == null)
            {
                RevocationCheckFailed = true;
                Trace.TraceWarning("[VisioForge Licensing] Revocation check failed. Server may be unreachable.");
                return RevocationStatus.Unknown;
            }

            RevocationCheckFailed = false;
            var result = status.Value ? RevocationStatus.Revoked : RevocationStatus.NotRevoked;

            // Only NotRevoked answers are written, so a revoked id goes to the server on every
            // call. A new revocation is seen once the last NotRevoked record is a day old.
            if (result == RevocationStatus.NotRevoked)
            {
                StoreCachedRevocation(certificateId, result);
            }

            return result;
        }

        private string RevocationCachePath(string certificateId)
        {
            byte[] hash;
            using (var sha = System.Security.Cryptography.SHA256.Create())
            {
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes("revocation:" + certificateId));
            }

            // The file is named from the first 16 hex characters (64 bits) of SHA-256 over
            // "revocation:" plus the id, giving rev_ followed by 16 lowercase hex digits and
            // .json, so the id itself never appears in the path.
            var fileName = "rev_" + BitConverter.ToString(hash).Replace("-", "").Substring(0, 16).ToLowerInvariant() + ".json";
            return Path.Combine(licenseCacheDir, fileName);
        }

        private RevocationStatus? LoadCachedRevocation(string certificateId)
        {
            try
            {
                var filePath = RevocationCachePath(certificateId);
                if (!File.Exists(filePath))
                {
                    return null;
                }

                var json = File.ReadAllText(filePath, Encoding.UTF8);
                var cached = JsonSerializer.Deserialize<RevocationRecord>(json);
                if (cached == null)
                {
                    return null;
                }

                // Records a day old or older count as a miss, which forces a network check.
                if (DateTime.UtcNow - cached.Timestamp >= revocationCacheMaxAge)
                {
                    return null;
                }

                // Reject future timestamps from clock tampering.
                if (cached.Timestamp > DateTime.UtcNow.AddHours(1))
                {
                    return null;
                }

                // Any stored status other than NotRevoked is treated as a miss, not as a cached
                // revocation.
                return cached.Status == (int)RevocationStatus.NotRevoked
                    ? RevocationStatus.NotRevoked
                    : null;
            }
            catch
            {
                // Files that are missing, malformed or unreadable all count as a miss, so the
                // caller goes to the network.
                return null;
            }
        }

        /// <summary>
        /// Writes the status as its integer value with the current UTC time, replacing any earlier
        /// record for the same id.
        /// </summary>
        private void StoreCachedRevocation(string certificateId, RevocationStatus status)
        {
            try
            {
                if (!Directory.Exists(licenseCacheDir))
                {
                    Directory.CreateDirectory(licenseCacheDir);
                }

                var cache = new RevocationRecord
                {
                    Status = (int)status,
                    Timestamp = DateTime.UtcNow
                };

                var json = JsonSerializer.Serialize(cache);
                var filePath = RevocationCachePath(certificateId);
                File.WriteAllText(filePath, json, Encoding.UTF8);
            }
            catch
            {
                // Cache write failure is non-fatal.
            }
        }

        /// <summary>
        /// Disk form of a cached revocation answer; Status holds the integer value of a
        /// RevocationStatus.
        /// </summary>
        private class RevocationRecord
        {
            public int Status { get; set; }
            public DateTime Timestamp { get; set; }
        }

        /// <summary>
        /// Returns only what RefreshActivationsAsync recorded. Null means an empty id or no
        /// recorded outcome, while false means activation was checked and refused.
        /// </summary>
        public bool? GetActivationStatus(string certificateId)
        {
            if (string.IsNullOrEmpty(certificateId))
            {
                return null;
            }

            if (activationStatusCache.TryGetValue(certificateId, out var cached))
            {
                return cached;
            }

            return null;
        }

        public bool RevocationCheckFailed
        {
            get => revocationCheckFailed;
            private set => revocationCheckFailed = value;
        }

        private static bool IsClockSkewed(DateTime serverTime)
        {
            if (serverTime == default)
            {
                return false; // server didn't report time; don't block
            }

            var localNow = DateTime.UtcNow;
            // The absolute value makes both directions count. For example, a server 30 hours
            // behind local time gives 30 > 24 and is rejected, while a 23-hour gap passes.
            var skewHours = Math.Abs((localNow - serverTime).TotalHours);
            if (skewHours > 24.0)
            {
                Trace.TraceWarning(
                    "[VisioForge Licensing] System clock skew detected ({0:F1}h). Activation rejected.",
                    skewHours);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs after every SetCertificateAsync. It parses the bytes as a JSON license file with
        /// case-insensitive property names and, one certificate at a time, runs
        /// ValidateActivationAsync for each certificate that requires activation and has an id. Any
        /// exception, including bytes that are not valid JSON, is logged and ends the loop, so
        /// SetCertificateAsync does not fail for these; outcomes recorded before the exception
        /// remain.
        /// </summary>
        private async Task RefreshActivationsAsync()
        {
            try
            {
                byte[] data;
                lock (sync)
                {
                    if (certificateData == null)
                    {
                        return;
                    }

                    // The copy is taken under the lock so a concurrent SetCertificateAsync cannot
                    // replace the bytes while they are parsed outside it.
                    data = (byte[])certificateData.Clone();
                }

                var json = Encoding.UTF8.GetString(data);
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
                var licenseFile = JsonSerializer.Deserialize<LicenseFile>(json, options);
                if (licenseFile?.Certificates == null)
                {
                    return;
                }

                foreach (var certificate in licenseFile.Certificates)
                {
                    if (!certificate.RequiresActivation || string.IsNullOrEmpty(certificate.Id))
                    {
                        continue;
                    }

                    var activated = await ValidateActivationAsync(certificate.Id);
                    // If an id appears more than once, the later result overwrites the earlier
                    // one.
                    activationStatusCache[certificate.Id] = activated;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceWarning("[VisioForge Licensing] Background activation failed: " + ex.Message);
            }
        }
    }
}
