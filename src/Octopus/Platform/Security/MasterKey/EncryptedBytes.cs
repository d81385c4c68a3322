namespace Octopus.Platform.Security.MasterKey
{
    /// <summary>
    /// Ciphertext together with the initialization vector it was made with, which decryption needs.
    /// </summary>
    public class EncryptedBytes
    {
        public EncryptedBytes(byte[] ciphertext, byte[] initializationVector)
        {
            Ciphertext = ciphertext;
            InitializationVector = initializationVector;
        }

        public byte[] Ciphertext { get; private set; }
        public byte[] InitializationVector { get; private set; }
    }
}
