/*
 * Attaches one OctopusDocumentMetadata object to each document object without adding a field to
 * the document itself.
 */
using System.Runtime.CompilerServices;
using Octopus.Platform.Model;
using Octopus.Platform.Security.MasterKey;

namespace Octopus.Platform.Documents.Model
{
    public static class DocumentExtensions
    {
        /// <summary>
        /// The weak table creates an entry on first lookup, keys it by object reference rather than
        /// by Id, and lets it go once the document is collected.
        /// </summary>
        static readonly ConditionalWeakTable<object, OctopusDocumentMetadata> MetadataTable = new ConditionalWeakTable<object, OctopusDocumentMetadata>();

        public static OctopusDocumentMetadata GetMetadata(this IDocument document)
        {
            return MetadataTable.GetOrCreateValue(document);
        }
    }
}
