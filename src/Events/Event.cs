/*
 * Records something that happened as an event document whose message can contain linked spans
 * pointing at other documents. EventBuilder, usually obtained through Event.Build, accumulates
 * message text, span offsets and extra related ids. Build, or the implicit conversion, turns these
 * into an Event. Every span's document id and every id passed to AlsoRelatesTo end up in
 * RelatedDocumentIds before RelatedDocumentReferences.Update runs on the finished event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Octopus.Platform.Documents.Model.Environments;
using Octopus.Platform.Documents.ModelSupport;
using Octopus.Platform.Model;
using Octopus.Platform.Util;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.Events
{
    public class Event : IReferenceRelatedDocuments
    {
        /// <summary>
        /// New events default to the current UTC time and to an identity source naming the command
        /// line or tools; both can be overwritten through their setters.
        /// </summary>
        public Event()
        {
            RelatedDocumentIds = new ReferenceCollection();
            Occurred = DateTimeOffset.UtcNow;
            MessageReferences = new List<EventReference>();
            IdentityEstablishedWith = "Command-line or tools";
        }

        //Id is read-only to allow the id to be set once and once only at the
        //point of the event being emitted.
        public string Id { get; protected set; }

        public ReferenceCollection RelatedDocumentIds { get; private set; }
        public string ProjectId { get; set; }
        public string EnvironmentId { get; set; }
        public EventCategory Category { get; set; }
        public string UserId { get; set; }
        public string Username { get; set; }
        public DateTimeOffset Occurred { get; set; }
        public string Message { get; set; }
        public List<EventReference> MessageReferences { get; private set; }
        public string Comments { get; set; }
        public string Details { get; set; }
        public string IdentityEstablishedWith { get; set; }

        /// <summary>
        /// Creates an <see cref="EventBuilder"/> which can be used to build up an event
        /// </summary>
        public static EventBuilder Build(EventCategory category)
        {
            return new EventBuilder(category);
        }
    }

    public class EventBuilder
    {
        readonly EventCategory category;
        readonly List<EventReference> references = new List<EventReference>();
        /// <summary>
        /// Extra related ids are held in a set that ignores case, so "Projects-1" and "projects-1"
        /// are kept once.
        /// </summary>
        readonly HashSet<string> additionalReferences = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        readonly StringBuilder messageBuilder = new StringBuilder();
        string comments;
        string username;
        string userId;

        public EventBuilder(EventCategory category)
        {
            this.category = category;
        }

        public EventBuilder Append(string message)
        {
            messageBuilder.Append(message);
            return this;
        }

        public EventBuilder AppendReference(string displayText, string documentId)
        {
            //the current message length will be the start point of the reference
            var refStartIndex = messageBuilder.Length;
            messageBuilder.Append(displayText);

            // Offsets count from the start of the whole message built so far, e.g. after
            // Append("Deployed ") a call AppendReference("Web", "projects-1") records start 9 and
            // length 3; displayText must not be null, since its length is read.
            references.Add(new EventReference(documentId, refStartIndex, displayText.Length));
            return this;
        }

        public EventBuilder AlsoRelatesTo(string documentId)
        {
            additionalReferences.Add(documentId);
            return this;
        }

        public EventBuilder AlsoRelatesTo(ReferenceCollection relatedDocumentIds)
        {
            foreach (var id in relatedDocumentIds)
            {
                additionalReferences.Add(id);
            }
            return this;
        }

        public EventBuilder WithComment(string comment)
        {
            // A later call replaces the earlier comment; By likewise keeps only the last user
            // given.
            comments = comment;
            return this;
        }

        public EventBuilder By(string responsibleUsername, string responsibleUserId)
        {
            userId = responsibleUserId;
            username = responsibleUsername;
            return this;
        }

        /// <summary>
        /// Lets a builder chain be passed or assigned wherever an Event is expected, calling Build
        /// implicitly.
        /// </summary>
        public static implicit operator Event(EventBuilder builder)
        {
            return builder.Build();
        }

        public Event Build()
        {
            // Each call creates a new Event from the builder's current state, so the builder can
            // keep growing and be built again.
            var evt = new Event
            {
                Username = username,
                UserId = userId,
                Category = category,
                Comments = comments,
                Message = messageBuilder.ToString(),
            };

            // Span references keep their append order, which is also the order of increasing start
            // offsets.
            evt.MessageReferences.AddRange(references);

            //add the additional references
            evt.RelatedDocumentIds.AddRange(additionalReferences);
            //add the referenced ids
            evt.RelatedDocumentIds.AddRange(references.Select(r => r.ReferencedDocumentId));

            // Add reverse relationships to speed up querying for related events
            RelatedDocumentReferences.Update(evt);

            return evt;
        }
    }
}
