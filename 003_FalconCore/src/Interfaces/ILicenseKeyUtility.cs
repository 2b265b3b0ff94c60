/*
 * Encrypts and decrypts a string with a given password.
 */
namespace Falcon.Core.Interfaces
{
    public interface ILicenseKeyUtility
    {
        string Encrypt(string data,string password);
        string Decrypt(string data,string password);
    }
}
