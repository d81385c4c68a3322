/*
 * Represents a request for input that holds a server task until someone answers through a form. It
 * is created in the Pending state with the current UTC time. Submit or Cancel each move it out of
 * Pending, and after either one both methods throw, so IsPending tells whether a transition is
 * still allowed.
 */
using System;
using Octopus.Platform.Model;
using Octopus.Platform.Model.Forms;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.ServerTasks
{
    public class Interruption : IReferenceRelatedDocuments
    {
        public Interruption(string waitingActorId, string title, string correlationId, string taskId)
        {
            WaitingActorId = waitingActorId;
            Title = title;
            CorrelationId = correlationId;
            TaskId = taskId;

            Created = DateTimeOffset.UtcNow;
            Status = InterruptionStatus.Pending;
            // The form is created from two null arguments.
            Form = new Form(null, null);
            RelatedDocumentIds = new ReferenceCollection();
            ResponsibleTeamIds = new ReferenceCollection();
        }

        public string Id { get; protected set; }
        public string Title { get; protected set; }
        public string CorrelationId { get; protected set; }
        public DateTimeOffset Created { get; protected set; }
        public InterruptionStatus Status { get; protected set; }
        public string WaitingActorId { get; protected set; }
        public Form Form { get; protected set; }
        public ReferenceCollection RelatedDocumentIds { get; private set; }
        public ReferenceCollection ResponsibleTeamIds { get; private set; }
        public string ProjectId { get; set; }
        public string EnvironmentId { get; set; }
        public string ResponsibleUserId { get; set; }
        public string TaskId { get; protected set; }

        /// <summary>
        /// Both the Newtonsoft and the Raven-bundled JsonIgnore attributes are applied, so neither
        /// serializer writes this computed flag.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [JsonIgnore]
        public bool IsPending => Status == InterruptionStatus.Pending;

        public void Submit()
        {
            CheckPending();
            Status = InterruptionStatus.Submitted;
        }

        public void Cancel()
        {
            CheckPending();
            Status = InterruptionStatus.Cancelled;
        }

        void CheckPending()
        {
            // Guards both transitions, e.g. Cancel after Submit throws InvalidOperationException
            // and leaves Status as Submitted.
            if (Status != InterruptionStatus.Pending) throw new InvalidOperationException("The interruption is not pending input");
        }
    }
}
