using System.Collections.Generic;

namespace Octopus.Platform.Documents.Model
{
    /// <summary>
    /// Values a caller attaches to one loaded document instance, by name; see
    /// DocumentExtensions.GetMetadata.
    /// </summary>
    public class OctopusDocumentMetadata : Dictionary<string, object>
    {
    }
}
