using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using VisioForge.Core.Custom;
using VisioForge.Core.Custom.Licensing;
using Xunit;

public class LicensingTests
{
    // No key is made here: the certificates below carry no good signature and are only read for
    // their signed content and product.
    static LicenseCertificate Cert(string signature, Action<LicenseCertificate> edit = null)
    {
        var c = new LicenseCertificate
        {
            Id = Guid.NewGuid().ToString(), Product = "TestProduct", Edition = "Premium", Type = "Release",
            IssuedTo = "Tester \"Q\"", ExpirationDate = new DateTime(2099, 1, 1, 0, 0, 0, DateTimeKind.Utc),
            Signature = signature,
        };
        edit?.Invoke(c);
        return c;
    }

    static byte[] FileOf(params LicenseCertificate[] certs) =>
        Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new LicenseFile { Version = "1", Certificates = certs.ToList() }));

    [Fact]
    public void SignedContentSurvivesTheFileFormatAndCoversEachField()
    {
        var cert = Cert("sig", c => { c.Community = true; c.MaxBuildDate = new DateTime(2030, 5, 1, 0, 0, 0, DateTimeKind.Utc); });
        var read = JsonSerializer.Deserialize<LicenseFile>(Encoding.UTF8.GetString(FileOf(cert)),
            new JsonSerializerOptions { PropertyNameCaseInsensitive = true }).Certificates.Single();
        var content = read.GetSignableContent();
        Assert.Equal(cert.GetSignableContent(), content);
        Assert.Contains("\"issuedTo\":\"Tester \\\"Q\\\"\"", content);

        read.Community = false;
        Assert.NotEqual(content, read.GetSignableContent());
        read.Community = true;
        read.ExpirationDate = read.ExpirationDate.Value.AddDays(1);
        Assert.NotEqual(content, read.GetSignableContent());
    }

    [Fact]
    public void MalformedDataAndWrongKeysAreReportedNotThrown()
    {
        var v = new CertificateValidator();
        Assert.Equal(ValidationStatus.ParseError, v.ValidateLicenseData(new byte[0], "P").Status);
        Assert.Equal(ValidationStatus.ParseError, v.ValidateLicenseData(Encoding.UTF8.GetBytes("not json"), "P").Status);
        Assert.Equal(ValidationStatus.NoCertificateFound, v.ValidateLicenseData(Encoding.UTF8.GetBytes("{\"certificates\":[]}"), "P").Status);
        Assert.Equal(ValidationStatus.WrongProduct, v.ValidateLicenseData(FileOf(new LicenseCertificate { Product = "Other" }), "P").Status);
        Assert.Equal(ValidationStatus.NoCertificateFound, new LicenseManager().Validate("P").Status);

        Assert.False(ChkStr.ChkStrAny("0123-4567-89AB-CDEF-0123-4567"));
        Assert.Equal(1, ChkStr.ChkStrVEPre("short"));
    }

    [Fact]
    public void HardwareFingerprintIsStableHex()
    {
        var id = HardwareFingerprint.Generate();
        Assert.Matches("^[0-9a-f]{64}$", id);
        Assert.Equal(id, HardwareFingerprint.Generate());
    }

    [Fact]
    public void ActivationCacheKeepsFreshAndGraceWindows()
    {
        var dir = Path.Combine(Path.GetTempPath(), "actcache-" + Guid.NewGuid().ToString("N"));
        var now = new DateTime(2030, 1, 1, 12, 0, 0, DateTimeKind.Utc);
        try
        {
            var cache = new ActivationCache(dir, () => now);
            cache.Store("cert", "hw");
            Assert.True(cache.IsValid("cert", "hw"));
            Assert.False(cache.IsValid("cert", "other-hw"));

            now = now.AddDays(2);
            var reopened = new ActivationCache(dir, () => now);
            Assert.False(reopened.IsValid("cert", "hw"));
            Assert.True(reopened.ExistsWithinGracePeriod("cert", "hw"));

            now = now.AddDays(-3);
            Assert.False(reopened.IsValid("cert", "hw")); // stored in the future of this clock

            now = now.AddDays(1);
            reopened.Remove("cert", "hw");
            Assert.False(reopened.ExistsWithinGracePeriod("cert", "hw"));
        }
        finally
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
    }

    [Fact]
    public async Task RevocationAnswerIsReadAnd429OrNoServerIsUnknown()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        var server = Task.Run(async () =>
        {
            foreach (var (code, body) in new[] { (200, "{\"revoked\":true}"), (429, "") })
            {
                var ctx = await listener.GetContextAsync();
                ctx.Response.StatusCode = code;
                var bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        });
        try
        {
            var client = new ActivationClient($"http://127.0.0.1:{port}/");
            Assert.True(await client.CheckRevocationAsync("c1"));
            Assert.Null(await client.CheckRevocationAsync("c1"));
            await server;
        }
        finally
        {
            listener.Close();
        }

        var offline = await new ActivationClient($"http://127.0.0.1:{port}").ActivateAsync("c1", "hw");
        Assert.False(offline.Success);
        Assert.True(offline.IsNetworkError);
    }
}
