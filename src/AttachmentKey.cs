using System;

namespace Octopus.Platform.Documents.Model
{
    /// <summary>
    /// Builds the keys that tie attachments to the documents that own them.
    /// </summary>
    internal static class AttachmentKey
    {
        /// <summary>
        /// Constructs an attachment key for a given document and attachment ID.
        /// </summary>
        /// <param name="document">The document to be attached.</param>
        /// <param name="attachmentId">An ID for the attachment.</param>
        /// <exception cref="ArgumentException">attachmentId is empty or all white-space.</exception>
        /// <exception cref="ArgumentNullException">document or attachmentId is null.</exception>
        /// <exception cref="NotSupportedException">Cannot construct key without document ID.</exception>
        public static string For(IDocument document, string attachmentId)
        {
            if (document == null)
                throw new ArgumentNullException("document");
            if (attachmentId == null)
                throw new ArgumentNullException("attachmentId");

            if (string.IsNullOrWhiteSpace(attachmentId))
                throw new ArgumentException("A non-whitespace attachmentId must be provided");
            // A document that has not been saved yet has no Id, and a key without one would clash
            // with others.
            if (document.Id == null)
                throw new NotSupportedException(
                    string.Format("The Id property has not been set on this {0}, so an attachment key cannot be calculated.",
                    document.GetType().Name));

            // The attachment part is lower-cased, so "Content" and "content" give the same key,
            // for example "attachments/artifacts-1/content".
            return string.Format("attachments/{0}/{1}", document.Id, attachmentId.ToLowerInvariant());
        }
    }
}
