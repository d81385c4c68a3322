/*
 * Describes one deployment of a release of a project into an environment and exposes its details
 * as variables for that run. Every constructor passes through the parameterless one. This means
 * the creation time and both reference collections are set before any other field is assigned.
 * Several of the ID properties are marked as audit-related.
 */
using System;
using System.Linq;
using Octopus.Platform.Documents.Model.Variables;
using Octopus.Platform.Model;
using Octopus.Platform.Variables;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.Projects
{
    public class Deployment : IContributeVariables, IDocument
    {
        public Deployment()
        {
            // The creation time is taken in UTC when the object is constructed.
            Created = DateTimeOffset.UtcNow;
            SkipActions = new ReferenceCollection();
            SpecificMachineIds = new ReferenceCollection();
        }

        public Deployment(string releaseId, string projectId, string environmentId)
            : this(releaseId, projectId, environmentId, string.Empty)
        {
        }

        /// <summary>
        /// Runs the parameterless constructor first for the timestamp and collections, then stores
        /// the IDs; a null name is kept as an empty string.
        /// </summary>
        [JsonConstructor]
        public Deployment(string releaseId, string projectId, string environmentId, string name) : this()
        {
            Name = name ?? string.Empty;
            ReleaseId = releaseId;
            ProjectId = projectId;
            EnvironmentId = environmentId;
        }

        public string Id { get; protected set; }

        public string Name { get; set; }

        public DateTimeOffset Created { get; set; }

        public bool ForcePackageDownload { get; set; }

        public bool ForcePackageRedeployment { get; set; }

        public string Comments { get; set; }

        public ReferenceCollection SkipActions { get; set; }
        public ReferenceCollection SpecificMachineIds { get; set; }
        public bool UseGuidedFailure { get; set; }

        [AuditRelated]
        public string EnvironmentId { get; set; }

        [AuditRelated]
        public string TaskId { get; set; }

        [AuditRelated]
        public string ReleaseId { get; set; }

        [AuditRelated]
        public string ProjectId { get; set; }

        public string DeploymentProcessId { get; set; }

        public string ManifestVariableSetId { get; set; }

        [AuditRelated]
        public string ProjectGroupId { get; set; }

        public void ContributeVariables(VariableCollection variables)
        {
            variables.Add(SpecialVariables.Deployment.Id, Id);
            variables.Add (SpecialVariables.Deployment.Name, Name);
            // Converts the creation time to the server's local zone and formats it with the
            // current culture's full date and time pattern, so the text varies with server
            // settings.
            variables.Add(SpecialVariables.Deployment.Created, Created.ToLocalTime().ToString("F"));
            variables.Add(SpecialVariables.Deployment.Comments, Comments);
            variables.Add(SpecialVariables.Deployment.ForcePackageDownload, ForcePackageDownload.ToString());
            // Joins the selected machine IDs with commas into a single variable value.
            variables.Add(SpecialVariables.Deployment.SpecificMachines, String.Join(",", SpecificMachineIds));
        }
    }
}
