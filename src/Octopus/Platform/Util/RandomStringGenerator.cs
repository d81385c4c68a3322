using System.Security.Cryptography;

namespace Octopus.Platform.Util
{
    /// <summary>
    /// Letters and digits from a cryptographic random source, so the result can serve as a secret.
    /// </summary>
    public static class RandomStringGenerator
    {
        const string Characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        public static string Generate(int length)
        {
            return RandomNumberGenerator.GetString(Characters, length);
        }
    }
}
