using System;
using System.Collections.Generic;
using System.Linq;
using Octopus.Platform.Documents.Model.Snapshots;
using Octopus.Platform.Documents.Model.Variables;
using Octopus.Platform.Extensions;
using Octopus.Platform.Model;
using Octopus.Platform.Security.MasterKey;
using Octopus.Platform.Util;
using Octopus.Platform.Variables;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.Projects
{
    /// <summary>
    /// The ordered steps of a project's deployment; snapshots give frozen copies that releases can
    /// point to.
    /// </summary>
    public class DeploymentProcess : IHaveSnapshots, IDocument
    {
        public DeploymentProcess()
        {
            Steps = new List<DeploymentStep>();
        }

        public string Id { get; protected set; }
        public string ProjectId { get; set; }

        public List<DeploymentStep> Steps { get; protected set; }

        public bool ModifiedSinceLastSnapshot { get; set; }
        public int LastSnapshotNumber { get; set; }
        public string LastSnapshotId { get; set; }

        public bool IsFrozen { get; set; }

        public int Version { get; set; }

        string IDocument.Name
        {
            get { return "Deployment process"; }
        }

        /// <summary>
        /// The copy has no Id and is frozen; steps are copied one by one, so later changes to this
        /// process do not reach it.
        /// </summary>
        public object Snapshot()
        {
            var snapshot = new DeploymentProcess
            {
                ProjectId = ProjectId,
                IsFrozen = true,
                LastSnapshotNumber = LastSnapshotNumber,
                LastSnapshotId = LastSnapshotId,
                ModifiedSinceLastSnapshot = false
            };

            foreach (var step in Steps.Select(step => step.Duplicate()))
            {
                snapshot.Steps.Add(step);
            }

            return snapshot;
        }

        /// <summary>
        /// NuGet package references are determined by looking at any action with the
        /// package ID property
        /// </summary>
        /// <returns></returns>
        public IList<DeploymentAction> GetPackageActions()
        {
            return
                Steps
                   .SelectMany(s => s.Actions)
                   .Where(s => s.Properties.ContainsKey(SpecialVariables.Action.Package.NuGetPackageId))
                   .ToList();
        }

        /// <summary>
        /// Pre-acquisition steps are those before the first package step AND the first step requiring package acquisition
        /// </summary>
        /// <returns></returns>
        public IList<DeploymentStep> GetPreAcquisitionSteps()
        {
            // Stops at the first step that either needs packages acquired or holds a package
            // action; all steps from there on count as post-acquisition, even those without
            // packages.
            return
                Steps
                    .TakeWhile(s => !s.RequiresPackagesToBeAcquired && !s.Actions.Any(IsPackageAction))
                    .ToList();
        }

        /// <summary>
        /// Post-acquisition steps are those after the first package step OR the first step requiring package acquisition
        /// </summary>
        /// <returns></returns>
        public IList<DeploymentStep> GetPostAcquisitionSteps()
        {
            return
                Steps
                    .Skip(GetPreAcquisitionSteps().Count)
                    .ToList();
        }

        public bool IsPackageAction(DeploymentAction action)
        {
            return action.Properties.ContainsKey(SpecialVariables.Action.Package.NuGetPackageId);
        }

        [JsonIgnore]
        public IEnumerable<DeploymentAction> AllActions
        {
            get { return Steps.SelectMany(s => s.Actions); }
        }

        public ReferenceCollection GetTargetRoles(string deploymentActionId,
            IMasterKeyEncryption encryption)
        {
            // SingleOrDefault throws if the action ID shows up under more than one step.
            var step = Steps.SingleOrDefault(s => s.Actions.Any(a => a.Id == deploymentActionId));
            if (step == null)
                throw new ArgumentException("Could not find an action with id " + deploymentActionId);

            var deploymentAction = FindAction(deploymentActionId);
            // Apply any step-level properties (ours override any the user has defined on the action)
            var actionProps = new PropertiesDictionary(deploymentAction.Properties);
            foreach (var stepProp in step.Properties)
                actionProps[stepProp.Key] = stepProp.Value;
            // Grab the target roles and evaluate any variables
            var variables = new VariableCollection();
            PropertyValue value;
            if (actionProps.TryGetValue(SpecialVariables.Action.TargetRoles, out value))
                variables.Add(SpecialVariables.Action.TargetRoles, value);
            // Evaluated with an empty scope, so only unscoped values and the encryption key count
            // here.
            var evaluatedVariableDictionary = variables.Apply(new Octopus.Platform.Model.ScopeSpecification(), encryption);
            return evaluatedVariableDictionary.GetStrings(SpecialVariables.Action.TargetRoles);
        }

        /// <summary>
        /// Find a deployment action. We assume that the action ID is always unique
        /// </summary>
        /// <param name="deploymentActionId">The action ID to find</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">deploymentActionId is null.</exception>
        /// <exception cref="InvalidOperationException">deploymentActionId was not found.</exception>
        public DeploymentAction FindAction(string deploymentActionId)
        {
            if (deploymentActionId == null)
                throw new System.ArgumentNullException("deploymentActionId");

            // Single throws when the ID is missing or found twice, so action IDs must be unique
            // across all steps.
            return AllActions.Single(s => s.Id == deploymentActionId);
        }

        /// <summary>
        /// Get a step number, starting at 1 for the first step, 2 for the second and so on
        /// </summary>
        /// <param name="stepId">The <see cref="DeploymentStep.Id">ID</see> of the step for which to get the index.</param>
        /// <returns>The step number of a step with the given ID.</returns>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException">
        /// stepId is not contained in Steps.
        /// </exception>
        public string GetStepNumber(string stepId)
        {
            for (int i = 0; i < Steps.Count; i++)
            {
                if (Steps[i].Id == stepId)
                    return string.Format("{0:n0}", (i + 1));
            }

            throw new System.Collections.Generic.KeyNotFoundException("No step with ID " + stepId + " could be found.");
        }

        public string GetActionNumber(DeploymentAction action)
        {
            for (int si = 0; si < Steps.Count; si++)
            {
                DeploymentStep step = Steps[si];

                // A step with one action gets a plain step number such as "3"; otherwise the
                // action is numbered within its step, such as "3.2".
                if (step.Actions.Count == 1)
                {
                    if (step.Actions[0].Id == action.Id)
                        return string.Format("{0:n0}", (si + 1));
                }
                else
                {
                    for (int ai = 0; ai < step.Actions.Count; ai++)
                    {
                        if (step.Actions[ai].Id == action.Id)
                            return string.Format("{0:n0}.{1:n0}", (si + 1), (ai + 1));
                    }
                }
            }

            throw new System.Collections.Generic.KeyNotFoundException("No action with ID " + action.Id + " could be found.");
        }

        public int GetActionIndex(DeploymentAction action)
        {
            // A zero-based position across all steps; First throws if the action is missing.
            return AllActions
                .Select((s, i) => new { s.Id, Number = i })
                .First(si => si.Id == action.Id)
                .Number;
        }


        /// <summary>
        /// One process for each owner, with an ID made from the owner's ID; for example
        /// "projects-1" gives "deploymentprocess-projects-1".
        /// </summary>
        public static string GetIdForOwner(string ownerId)
        {
            return "deploymentprocess-" + ownerId;
        }

        public static string GetIdForOwner(IDocument owner)
        {
            return GetIdForOwner(owner.Id);
        }

        public DeploymentAction FindActionByName(string actionName)
        {
            // Returns null when no action has the name, and throws when two share it; names are
            // compared with case.
            return AllActions.SingleOrDefault(a => a.Name == actionName);
        }
    }
}
