/*
 * Checks the credential and secret-value behaviour built on a master-key cipher: a feed that keeps
 * its password only as ciphertext, the cipher's own round trip, and a property value that holds
 * either cleartext or ciphertext. Each test uses one instance-level cipher made from 32 random
 * bytes. xUnit builds a new test-class instance for each test, so no test sees another's key.
 * Plaintext is read back through the same cipher that produced it, except in one test that uses a
 * second key on purpose.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Octopus.Platform.Documents.Model;
using Octopus.Platform.Documents.Model.NuGet;
using Octopus.Platform.Security.MasterKey;
using Xunit;

namespace Documents.Model.Tests
{
    public class EncryptionTests
    {
        /// <summary>
        /// Thirty-two random bytes make a 256-bit key, so nothing in these tests depends on a fixed
        /// key value.
        /// </summary>
        readonly MasterKeyEncryption encryption = new MasterKeyEncryption(RandomNumberGenerator.GetBytes(32));

        [Fact]
        public void FeedStoresThePasswordEncryptedAndGivesItBack()
        {
            var feed = new Feed("MyGet", "https://www.myget.org/F/team/");

            feed.SetCredentials("bob", "s3cret", encryption);

            // Comparing against the UTF-8 bytes only rules out the password being kept as its
            // plain encoded text.
            Assert.NotEqual(Encoding.UTF8.GetBytes("s3cret"), feed.Password.Ciphertext);
            Assert.Equal("s3cret", feed.DecryptPassword(encryption));
            // IsType both asserts the runtime type and returns the cast value, so the user name
            // and password can be read from it.
            var credential = Assert.IsType<NetworkCredential>(feed.GetCredentials(encryption));
            Assert.Equal("bob", credential.UserName);
            Assert.Equal("s3cret", credential.Password);
        }

        [Fact]
        public void BlankUsernameClearsTheCredentials()
        {
            var feed = new Feed("MyGet", "https://www.myget.org/F/team/");
            feed.SetCredentials("bob", "s3cret", encryption);

            // A username of only whitespace counts as blank, so the earlier credentials are
            // dropped and the new password is not stored.
            feed.SetCredentials(" ", "ignored", encryption);

            Assert.Null(feed.Username);
            Assert.Null(feed.Password);
            Assert.Null(feed.DecryptPassword(encryption));
            // With no username, the feed hands back the default network credentials object itself
            // rather than null.
            Assert.Same(CredentialCache.DefaultNetworkCredentials, feed.GetCredentials(encryption));
        }

        [Fact]
        public void SameTextEncryptsDifferentlyAndOnlyItsOwnKeyGivesItBack()
        {
            var first = encryption.StringToCiphertext("s3cret");
            var second = encryption.StringToCiphertext("s3cret");
            string underAnotherKey;
            // A wrong key may either throw a CryptographicException or yield other text, so both
            // outcomes end in underAnotherKey and only the return of the original text is ruled
            // out.
            try
            {
                underAnotherKey = new MasterKeyEncryption(RandomNumberGenerator.GetBytes(32)).ToPlaintextString(first);
            }
            catch (CryptographicException)
            {
                underAnotherKey = null;
            }

            // Encrypting the same text twice gives different ciphertext, so the output is not a
            // fixed mapping of the input.
            Assert.NotEqual(first.Ciphertext, second.Ciphertext);
            Assert.Equal("s3cret", encryption.ToPlaintextString(second));
            Assert.NotEqual("s3cret", underAnotherKey);
        }

        [Fact]
        public void PropertyValueHoldsOneFormAndGivesPlaintextEitherWay()
        {
            var value = new PropertyValue("hello");
            Assert.False(value.IsEncrypted);
            Assert.Equal("hello", encryption.ToPlaintextString(value));

            value.EncryptedValue = encryption.StringToCiphertext("hush");
            // Both sides are set explicitly, so the asserts below hold whether or not assigning
            // EncryptedValue alone clears the cleartext.
            value.CleartextValue = null;

            Assert.True(value.IsEncrypted);
            Assert.Null(value.CleartextValue);
            Assert.Equal("hush", encryption.ToPlaintextString(value));

            // Assigning non-null cleartext drops the ciphertext, so the value holds one form at a
            // time.
            value.CleartextValue = "open";

            Assert.False(value.IsEncrypted);
            Assert.Null(value.EncryptedValue);
            // A null string given to the constructor is kept as an empty string.
            Assert.Equal(string.Empty, new PropertyValue((string)null).CleartextValue);
        }

        [Fact]
        public void PlaintextOfNullArgumentsThrows()
        {
            Assert.Throws<ArgumentNullException>(() => PropertyValueEncryptionExtensions.ToPlaintextString(null, new PropertyValue("x")));
            // The cast picks the PropertyValue overload, because ToPlaintextString is also called
            // with the ciphertext type in this file.
            Assert.Throws<ArgumentNullException>(() => encryption.ToPlaintextString((PropertyValue)null));
        }
    }
}
