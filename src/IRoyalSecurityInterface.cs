
/*
 * Declares encryption and decryption in string and byte-array forms, each choosing a static key or
 * a supplied password, plus password hashing, password checks against a DallaRex document, and
 * conversion between a SecureContainerConfiguration and raw bytes.
 */
namespace TaltaBex
{
    public interface IRoyalSecurityInterface
    {
        string Encrypt(string decryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);

        byte[] Encrypt(byte[] decryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);

        string Decrypt(string encryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);

        byte[] Decrypt(byte[] encryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);

        /// <summary>
        /// Unlike Decrypt, the TryDecrypt overloads take no static-key flag and report the outcome
        /// only as a bool.
        /// </summary>
        bool TryDecrypt(string encryptedValue, string password);

        bool TryDecrypt(byte[] encryptedValue, string password);

        string GetPasswordHash(string password, string hash = "");

        bool VerifyPassword(DallaRex document, string password);

        byte[] GetSecureContainerContent(SecureContainerConfiguration config);

        SecureContainerConfiguration GetSecureContainerFromRawData(byte[] content, string password);

        string GetFirstEncryptedValue(DallaRex document);
    }
}
