/*
 * Holds a package feed as a document, with a URI and optional credentials whose password is kept
 * encrypted with the master key. SetCredentials, GetCredentials and DecryptPassword all take an
 * IMasterKeyEncryption, which turns the password into ciphertext on the way in and back into
 * plaintext on the way out.
 */
using System.Net;
using Octopus.Platform.Model;
using Octopus.Platform.Packages;
using Octopus.Platform.Security.MasterKey;
using Raven.Client.UniqueConstraints;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.NuGet
{
    public class Feed
        : IFeed, IDocument, IHaveCustomId

    {
        public static string BuiltInId = "feeds-builtin";

        public Feed() { }

        [JsonConstructor]
        public Feed(string name, string feedUri)
        {
            Name = name;
            FeedUri = feedUri;
            Username = string.Empty;
        }

        public string Id { get; protected set; }

        [UniqueConstraintMessage("A feed named '{0}' already exists. Please choose a different name.")]
        [UniqueConstraint(CaseInsensitive = true)]
        public string Name { get; set; }

        /// <summary>
        /// The prefix is joined to Name and lowercased, e.g. "My Feed" gives "feeds-my feed", and a
        /// null Name gives "feeds-".
        /// </summary>
        public string GetInitialCustomId() { return ("feeds-" + Name).ToLowerInvariant(); }

        public string FeedUri { get; set; }


        public string Username { get; set; }
        public EncryptedBytes Password { get; set; }

        public void SetCredentials(string username, string password, IMasterKeyEncryption encryption)
        {
            // A blank or whitespace username clears both username and password, so no old
            // ciphertext stays behind.
            if (!string.IsNullOrWhiteSpace(username))
            {
                this.Username = username;
                this.Password = encryption.StringToCiphertext(password);
            }
            else
            {
                this.Username = null;
                this.Password = null;
            }
        }

        public ICredentials GetCredentials(IMasterKeyEncryption encryption)
        {
            // Without a username, the process's default network credentials are returned instead.
            if (string.IsNullOrWhiteSpace(Username))
                return CredentialCache.DefaultNetworkCredentials;
            return new NetworkCredential(Username, DecryptPassword(encryption));
        }

        public static Feed Deleted
        {
            // Each read builds a fresh placeholder feed with a fixed Id and an empty URI.
            get { return new Feed("(Deleted)", "") { Id = "feeds-null" }; }
        }

        public string DecryptPassword(IMasterKeyEncryption encryption)
        {
            return Password == null
                ? null
                : encryption.ToPlaintextString(Password);
        }
    }
}
