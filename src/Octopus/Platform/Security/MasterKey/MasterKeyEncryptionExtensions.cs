/*
 * Both directions use UTF-8, so any string round-trips exactly through StringToCiphertext and
 * ToPlaintextString.
 */
using System.Text;

namespace Octopus.Platform.Security.MasterKey
{
    /// <summary>
    /// Text goes in and comes out as UTF-8.
    /// </summary>
    public static class MasterKeyEncryptionExtensions
    {
        public static EncryptedBytes StringToCiphertext(this IMasterKeyEncryption encryption, string plaintext)
        {
            // A null plaintext throws in GetBytes before any encryption happens.
            return encryption.Encrypt(Encoding.UTF8.GetBytes(plaintext));
        }

        public static string ToPlaintextString(this IMasterKeyEncryption encryption, EncryptedBytes encrypted)
        {
            return Encoding.UTF8.GetString(encryption.Decrypt(encrypted));
        }
    }
}
