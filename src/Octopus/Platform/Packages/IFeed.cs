using System.Net;
using Octopus.Platform.Security.MasterKey;

namespace Octopus.Platform.Packages
{
    /// <summary>
    /// What a package client reads of a feed.
    /// </summary>
    public interface IFeed
    {
        string Id { get; }

        string Name { get; }

        string FeedUri { get; }

        ICredentials GetCredentials(IMasterKeyEncryption encryption);
    }
}
