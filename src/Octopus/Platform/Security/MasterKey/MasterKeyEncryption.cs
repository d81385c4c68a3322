using System.Security.Cryptography;

namespace Octopus.Platform.Security.MasterKey
{
    /// <summary>
    /// AES under the server's master key, with a fresh random initialization vector for every value,
    /// so the same text encrypts differently each time.
    /// </summary>
    public class MasterKeyEncryption : IMasterKeyEncryption
    {
        readonly byte[] masterKey;

        /// <param name="masterKey">An AES key: 16, 24 or 32 bytes.</param>
        public MasterKeyEncryption(byte[] masterKey)
        {
            this.masterKey = masterKey;
        }

        public EncryptedBytes Encrypt(byte[] plaintext)
        {
            using (var aes = CreateAes())
            {
                var iv = RandomNumberGenerator.GetBytes(aes.BlockSize / 8);
                return new EncryptedBytes(aes.EncryptCbc(plaintext, iv), iv);
            }
        }

        public byte[] Decrypt(EncryptedBytes encrypted)
        {
            using (var aes = CreateAes())
            {
                return aes.DecryptCbc(encrypted.Ciphertext, encrypted.InitializationVector);
            }
        }

        Aes CreateAes()
        {
            var aes = Aes.Create();
            aes.Key = masterKey;
            return aes;
        }
    }
}
