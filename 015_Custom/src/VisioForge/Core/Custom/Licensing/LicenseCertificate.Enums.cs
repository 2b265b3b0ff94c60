/*
 * Defines the license kinds, the outcomes a certificate validation can report, and the three
 * revocation answers, where Unknown stands for a server that could not be reached.
 */
namespace VisioForge.Core.Custom.Licensing
{
    public enum LicenseType
    {
        Release,
        Developer
    }

    public enum ValidationStatus
    {
        Valid,
        Invalid,
        Expired,
        WrongProduct,
        SignatureInvalid,
        Revoked,
        ActivationRequired,
        ServerUnreachable,
        FileNotFound,
        ParseError,
        NoCertificateFound,
        VersionNotCovered,
        DebugNotAllowed
    }

    public enum RevocationStatus
    {
        NotRevoked,
        Revoked,
        Unknown
    }
}
