using System.Diagnostics;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace VisioForge.Core.Custom.Licensing;

/// <summary>
/// Client for online activation and validation of license certificates.
/// </summary>
public class ActivationClient
{
    /// <summary>
    /// Default activation server URL.
    /// </summary>
    public const string DefaultServerUrl = "https://licensing.visioforge.example";

    private readonly string _serverUrl;
    /// <summary>
    /// One static client is shared by all instances. Its 15-second timeout surfaces as
    /// TaskCanceledException, which is reported as a network error.
    /// </summary>
    private static readonly HttpClient _httpClient = new() { Timeout = TimeSpan.FromSeconds(15) };

    /// <summary>
    /// Initializes a new instance of the <see cref="ActivationClient"/> class.
    /// </summary>
    /// <param name="serverUrl">The activation server URL. Uses <see cref="DefaultServerUrl"/> if null.</param>
    public ActivationClient(string? serverUrl = null)
    {
        var rawUrl = string.IsNullOrEmpty(serverUrl) ? DefaultServerUrl : serverUrl!;
        _serverUrl = rawUrl.TrimEnd('/');
    }

    /// <summary>
    /// Activates a certificate with the server.
    /// </summary>
    public async Task<ActivationResult> ActivateAsync(string certificateId, string hardwareId)
    {
        try
        {
            // The thumbprint is null when the assembly has no Authenticode block or no location,
            // and it is sent as JSON null.
            var request = new { CertificateId = certificateId, HardwareId = hardwareId, MachineName = Environment.MachineName, AssemblyThumbprint = BinarySignatureReader.GetSignerThumbprint() };
            var json = JsonSerializer.Serialize(request);
            var content = new StringContent(json, Encoding.UTF8, "application/json");

            var response = await _httpClient.PostAsync($"{_serverUrl}/api/activation/activate", content);

            if (response.IsSuccessStatusCode)
            {
                var responseJson = await response.Content.ReadAsStringAsync();
                // Names match case-insensitively, so camelCase response bodies bind. If the body
                // has no success field, Success stays false even on HTTP 2xx.
                var result = JsonSerializer.Deserialize<ActivationRequest>(responseJson, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

                // A body of literal null deserializes to null. That yields Success false, zero
                // activations and ServerTime of DateTime.MinValue.
                return new ActivationResult
                {
                    Success = result?.Success ?? false,
                    Message = result?.Message ?? "Activation successful.",
                    RemainingActivations = result?.RemainingActivations ?? 0,
                    ServerTime = result?.ServerTime ?? default
                };
            }

            return new ActivationResult { Success = false, Message = $"Activation failed (HTTP {(int)response.StatusCode})." };
        }
        catch (HttpRequestException)
        {
            return new ActivationResult { Success = false, Message = "Activation server unreachable.", IsNetworkError = true };
        }
        catch (TaskCanceledException)
        {
            return new ActivationResult { Success = false, Message = "Activation request timed out.", IsNetworkError = true };
        }
        catch (Exception)
        {
            return new ActivationResult { Success = false, Message = "Activation failed." };
        }
    }

    /// <summary>
    /// Validates a certificate with the server.
    /// </summary>
    public async Task<ActivationResult> ValidateAsync(string certificateId, string hardwareId)
    {
        // ValidateAsync catches only network and timeout errors. Other exceptions, such as
        // malformed JSON, reach the caller.
        try
        {
            // Both ids are escaped so reserved characters cannot split or alter the query string.
            var url = $"{_serverUrl}/api/activation/validate?certificateId={Uri.EscapeDataString(certificateId)}&hardwareId={Uri.EscapeDataString(hardwareId)}";
            var response = await _httpClient.GetAsync(url);

            if (response.IsSuccessStatusCode)
            {
                var responseJson = await response.Content.ReadAsStringAsync();
                var result = JsonSerializer.Deserialize<ActivationRequest>(responseJson, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

                return new ActivationResult
                {
                    Success = result?.Success ?? false,
                    Message = result?.Message ?? "Validation complete.",
                    ServerTime = result?.ServerTime ?? default
                };
            }

            return new ActivationResult { Success = false, Message = $"Validation failed (HTTP {(int)response.StatusCode})." };
        }
        catch (HttpRequestException)
        {
            return new ActivationResult { Success = false, Message = "Activation server unreachable.", IsNetworkError = true };
        }
        catch (TaskCanceledException)
        {
            return new ActivationResult { Success = false, Message = "Validation request timed out.", IsNetworkError = true };
        }
    }

    /// <summary>
    /// Deactivates a certificate from the server.
    /// </summary>
    public async Task<ActivationResult> DeactivateAsync(string certificateId, string hardwareId)
    {
        try
        {
            var request = new { CertificateId = certificateId, HardwareId = hardwareId };
            var json = JsonSerializer.Serialize(request);
            var content = new StringContent(json, Encoding.UTF8, "application/json");

            using var req = new HttpRequestMessage(HttpMethod.Post, $"{_serverUrl}/api/activation/deactivate");
            req.Content = content;

            var response = await _httpClient.SendAsync(req);
            // Only the status code decides the result. The response body is not read.
            return new ActivationResult { Success = response.IsSuccessStatusCode, Message = response.IsSuccessStatusCode ? "Deactivation successful." : $"Deactivation failed (HTTP {(int)response.StatusCode})." };
        }
        catch (Exception)
        {
            return new ActivationResult { Success = false, Message = "Deactivation failed." };
        }
    }

    /// <summary>
    /// Checks if a certificate has been revoked.
    /// </summary>
    /// <param name="certificateId">The certificate ID to check.</param>
    /// <returns>True if revoked, false if not, null if check failed.</returns>
    public async Task<bool?> CheckRevocationAsync(string certificateId)
    {
        try
        {
            var url = $"{_serverUrl}/api/activation/check-revocation?certificateId={Uri.EscapeDataString(certificateId)}";
            var response = await _httpClient.GetAsync(url);

            if (response.IsSuccessStatusCode)
            {
                var json = await response.Content.ReadAsStringAsync();
                using var doc = JsonDocument.Parse(json);
                
                // A 2xx body without "revoked" falls through to the warning path and returns null.
                // A non-boolean value throws, and the catch below turns that into null.
                if (doc.RootElement.TryGetProperty("revoked", out var revokedElement))
                {
                    return revokedElement.GetBoolean();
                }
            }

            // Rate limited — treat as transient, report the check as not completed
            if (response.StatusCode == (System.Net.HttpStatusCode)429)
            {
                Trace.TraceInformation("[VisioForge Licensing] Revocation check rate-limited (429). Revocation status unknown.");
                return null;
            }

            Trace.TraceWarning("[VisioForge Licensing] Revocation check failed with HTTP {0}.", (int)response.StatusCode);
            return null;
        }
        catch (HttpRequestException)
        {
            return null;
        }
        catch (TaskCanceledException)
        {
            return null;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Internal response model from server.
    /// </summary>
    private class ActivationRequest
    {
        /// <summary>
        /// These properties mirror the server's response body, not a request.
        /// </summary>
        public bool Success { get; set; }
        public string? Message { get; set; }
        public int RemainingActivations { get; set; }
        public DateTime ServerTime { get; set; }
    }
}

/// <summary>
/// Result of an activation/validation operation.
/// </summary>
public class ActivationResult
{
    /// <summary>
    /// Gets or sets a value indicating whether the operation succeeded.
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// Gets or sets the message from the server.
    /// </summary>
    public string? Message { get; set; }

    /// <summary>
    /// Gets or sets remaining activations allowed.
    /// </summary>
    public int RemainingActivations { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this is a network error.
    /// </summary>
    public bool IsNetworkError { get; set; }

    /// <summary>
    /// Gets or sets the server time for offline validation.
    /// </summary>
    public DateTime ServerTime { get; set; }
}
