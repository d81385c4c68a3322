/*
 * The byte-level encryption that the string extensions and VariableCollection.Apply build on.
 */
namespace Octopus.Platform.Security.MasterKey
{
    public interface IMasterKeyEncryption
    {
        EncryptedBytes Encrypt(byte[] plaintext);

        byte[] Decrypt(EncryptedBytes encrypted);
    }
}
