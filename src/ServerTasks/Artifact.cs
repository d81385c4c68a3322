/*
 * Records a file produced by a server task, with its creation time and the IDs of related
 * documents. Its single attachment key is derived from the document ID and the fixed name
 * "content". That key cannot be computed until Id is set.
 */
using System;
using System.Collections.Generic;
using Octopus.Platform.Model;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.ServerTasks {
	public class Artifact : IDocument, IHaveAttachments, IReferenceRelatedDocuments {
		public Artifact() {
			Created = DateTimeOffset.UtcNow;
			RelatedDocumentIds = new ReferenceCollection();
		}

		public Artifact(string filename) : this() {
			Filename = filename;
		}

		public string Id { get; protected set; }
		public string Filename { get; set; }

		public string Source { get; set; }
		public ReferenceCollection RelatedDocumentIds { get; private set; }
		public DateTimeOffset Created { get; set; }

		public string ProjectId { get; set; }
		public string EnvironmentId { get; set; }

		/// <summary>
		/// For ID "artifacts-1" this gives "attachments/artifacts-1/content"; it throws while Id is
		/// null.
		/// </summary>
		[JsonIgnore]
		public string ContentAttachmentKey { get { return AttachmentKey.For(this, "content"); } }

		[JsonIgnore]
		IEnumerable<string> IHaveAttachments.AttachmentKeys {
			get {
				yield return ContentAttachmentKey;
			}
		}

		/// <summary>
		/// The filename doubles as the document's display name.
		/// </summary>
		[JsonIgnore]
		string IDocument.Name {
			get { return Filename; }
		}
	}
}
