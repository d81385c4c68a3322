using Octopus.Platform.Model;

namespace Octopus.Platform.Documents.Model
{
    /// <summary>
    /// A document tied to others by id; RelatedDocumentReferences.Update works out ProjectId and
    /// EnvironmentId from RelatedDocumentIds.
    /// </summary>
    public interface IReferenceRelatedDocuments
    {
        ReferenceCollection RelatedDocumentIds { get; }

        string ProjectId { get; set; }

        string EnvironmentId { get; set; }
    }
}
