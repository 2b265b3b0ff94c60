/*
 * Contract for turning text into password-protected ciphertext and back again.
 */
namespace Falcon.Core.Entities
{
    public interface ILicenseKeyUtility
    {
        string Encrypt(string data, string password);
        string Decrypt(string data, string password);
    }
}
