/*
 * Checks the deployment process queries against one fixed three-step process. The tests cover
 * which actions carry a package, and where package acquisition splits the steps. They also cover
 * lookups by id and name, the numbering of steps and actions, and the exceptions raised for
 * unknown ids. Others show how target roles resolve between a step and its action, that a snapshot
 * is isolated from later edits, and how actions filter by environment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Octopus.Platform.Documents.Model;
using Octopus.Platform.Documents.Model.Projects;
using Octopus.Platform.Security.MasterKey;
using Octopus.Platform.Variables;
using Xunit;

namespace Documents.Model.Tests
{
    public class DeploymentProcessTests
    {
        const string PackageId = SpecialVariables.Action.Package.NuGetPackageId;
        const string TargetRoles = SpecialVariables.Action.TargetRoles;

        static DeploymentStep Step(string name, params string[] actionNames)
        {
            var step = new DeploymentStep { Name = name };
            step.Actions.AddRange(actionNames.Select(n => new DeploymentAction { Name = n }));
            return step;
        }

        /// <summary>
        /// Three steps; the second holds two actions, the second of them a package action.
        /// </summary>
        static DeploymentProcess Process()
        {
            var process = new DeploymentProcess();
            process.Steps.Add(Step("Prepare", "Check disk"));
            process.Steps.Add(Step("Deploy", "Stop site", "Deploy web"));
            process.Steps.Add(Step("Notify", "Email"));
            // Only Deploy web gets the package id, so it is the one package action, and Deploy is
            // the first step that needs packages.
            process.Steps[1].Actions[1].Properties[PackageId] = new PropertyValue("Web");
            return process;
        }

        [Fact]
        public void QueriesFindTheStepsAndActions()
        {
            var process = Process();
            var deployWeb = process.Steps[1].Actions[1];

            Assert.Equal(new[] { deployWeb }, process.GetPackageActions());
            Assert.Equal(new[] { process.Steps[0] }, process.GetPreAcquisitionSteps());
            // The post-acquisition steps start at the step holding the package action and run to
            // the end of the process.
            Assert.Equal(process.Steps.Skip(1), process.GetPostAcquisitionSteps());
            Assert.Same(deployWeb, process.FindAction(deployWeb.Id));
            Assert.Same(deployWeb, process.FindActionByName("Deploy web"));
            // Name lookup is case-sensitive and returns null on a miss; a name held by two actions
            // throws instead, as MissingIdsThrow shows.
            Assert.Null(process.FindActionByName("deploy web"));
            Assert.Equal("3", process.GetStepNumber(process.Steps[2].Id));
            // A step with a single action numbers that action by the step alone: 3, not 3.1.
            Assert.Equal("3", process.GetActionNumber(process.Steps[2].Actions[0]));
            // With several actions, the number is the step's position, a dot, then the action's
            // position within the step, both counted from 1.
            Assert.Equal("2.2", process.GetActionNumber(deployWeb));
            Assert.Equal(2, process.GetActionIndex(deployWeb));
        }

        [Fact]
        public void StepThatRequiresPackagesEndsThePreAcquisitionSteps()
        {
            var process = Process();
            // Flagging the first step moves the split ahead of it, even though the step holds no
            // package action, so no step runs before acquisition.
            process.Steps[0].RequiresPackagesToBeAcquired = true;

            Assert.Empty(process.GetPreAcquisitionSteps());
            Assert.Equal(process.Steps, process.GetPostAcquisitionSteps());
        }

        [Fact]
        public void MissingIdsThrow()
        {
            var process = Process();
            var stranger = new DeploymentAction();
            // Renaming Email to Check disk makes that name ambiguous.
            process.Steps[2].Actions[0].Name = "Check disk";

            Assert.Throws<ArgumentNullException>(() => process.FindAction(null));
            // An action that isn't in the process throws here, unlike a name lookup that finds
            // nothing.
            Assert.Throws<InvalidOperationException>(() => process.FindAction(stranger.Id));
            Assert.Throws<InvalidOperationException>(() => process.FindActionByName("Check disk"));
            Assert.Throws<KeyNotFoundException>(() => process.GetStepNumber("missing"));
            Assert.Throws<KeyNotFoundException>(() => process.GetActionNumber(stranger));
            Assert.Throws<InvalidOperationException>(() => process.GetActionIndex(stranger));
            // For target roles, an unknown action gives an ArgumentException rather than the
            // exceptions of the other lookups.
            Assert.Throws<ArgumentException>(() => process.GetTargetRoles(stranger.Id, new MasterKeyEncryption(RandomNumberGenerator.GetBytes(32))));
        }

        [Fact]
        public void TargetRolesOfTheStepOverrideTheActionsAndAreDecrypted()
        {
            var encryption = new MasterKeyEncryption(RandomNumberGenerator.GetBytes(32));
            var process = Process();
            var deployWeb = process.Steps[1].Actions[1];
            // A plain value set on the action alone is used as it stands.
            deployWeb.Properties[TargetRoles] = new PropertyValue("app");

            Assert.Equal(new[] { "app" }, process.GetTargetRoles(deployWeb.Id, encryption));

            // Once the step has a value of its own, it wins over the action's; it is decrypted,
            // and the empty item after the trailing comma is dropped.
            process.Steps[1].Properties[TargetRoles] = new PropertyValue(encryption.StringToCiphertext("web, db,"));

            Assert.Equal(new[] { "web", "db" }, process.GetTargetRoles(deployWeb.Id, encryption));
            // An action whose step and whose own properties set no roles gives an empty result,
            // not an error.
            Assert.Empty(process.GetTargetRoles(process.Steps[0].Actions[0].Id, encryption));
        }

        [Fact]
        public void SnapshotIsAFrozenCopyThatLaterEditsDoNotReach()
        {
            var process = Process();
            // Taken before the edits below, so each assertion checks that one edit didn't reach
            // it: the rename, the changed property, the added environment, the new step property
            // and the added step.
            var snapshot = (DeploymentProcess)process.Snapshot();
            var deployWeb = process.Steps[1].Actions[1];
            deployWeb.Name = "Renamed";
            deployWeb.Properties[PackageId] = new PropertyValue("Other");
            deployWeb.Environments.Add("environments-2");
            process.Steps[1].Properties["Custom.Extra"] = new PropertyValue("x");
            process.Steps.Add(Step("Late", "Late action"));

            Assert.True(snapshot.IsFrozen);
            Assert.Equal(process.Steps.Take(3).Select(s => s.Id), snapshot.Steps.Select(s => s.Id));
            // The first four actions are those of the original three steps, 1 + 2 + 1; the late
            // step's action isn't in the snapshot.
            Assert.Equal(process.AllActions.Take(4).Select(a => a.Id), snapshot.AllActions.Select(a => a.Id));
            Assert.Equal("Deploy web", snapshot.Steps[1].Actions[1].Name);
            Assert.Equal("Web", snapshot.Steps[1].Actions[1].Properties[PackageId].CleartextValue);
            Assert.Empty(snapshot.Steps[1].Actions[1].Environments);
            Assert.Empty(snapshot.Steps[1].Properties);
        }

        [Fact]
        public void ActionWithNoEnvironmentsAppliesEverywhere()
        {
            var action = new DeploymentAction();

            // An empty environment list means the action applies to any environment.
            Assert.True(action.AppliesToEnvironment("environments-1"));

            action.Environments.Add("environments-1");

            // Environment ids match ignoring case, and a duplicate keeps the environment list.
            Assert.True(action.Duplicate().AppliesToEnvironment("Environments-1"));
            Assert.False(action.AppliesToEnvironment("environments-2"));
        }
    }
}
