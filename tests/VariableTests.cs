/*
 * Checks the variables that environments, deployments, steps and actions add to a
 * VariableCollection. Contributed runs one ContributeVariables method against an empty collection
 * and flattens the result to key and cleartext pairs. Tests that care about order or encryption
 * read the collection directly instead, since the dictionary loses order and shows an encrypted
 * value only as null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using Octopus.Platform.Documents.Model;
using Octopus.Platform.Documents.Model.Environments;
using Octopus.Platform.Documents.Model.Projects;
using Octopus.Platform.Security.MasterKey;
using Octopus.Platform.Variables;
using Xunit;

namespace Documents.Model.Tests
{
    public class VariableTests
    {
        static Dictionary<string, string> Contributed(Action<VariableCollection> contribute)
        {
            var variables = new VariableCollection();
            contribute(variables);
            // ToDictionary throws on a repeated key, so going through it also asserts that no key
            // is contributed twice.
            return variables.ToDictionary(v => v.Key, v => v.Value.CleartextValue);
        }

        [Fact]
        public void EnvironmentContributesIdNameAndInvariantSortOrder()
        {
            var environment = Saved.WithId(new DeploymentEnvironment("Production") { SortOrder = -3 }, "environments-1");
            var culture = CultureInfo.CurrentCulture;
            // Swedish number formatting uses a different minus sign, so the sort order coming out
            // as "-3" shows it is written with invariant formatting; this is why the sort order is
            // negative.
            CultureInfo.CurrentCulture = new CultureInfo("sv-SE");
            try
            {
                Assert.Equal(new Dictionary<string, string>
                {
                    { SpecialVariables.Environment.Id, "environments-1" },
                    { SpecialVariables.Environment.Name, "Production" },
                    { SpecialVariables.Environment.SortOrder, "-3" },
                }, Contributed(environment.ContributeVariables));
            }
            finally
            {
                // Restoring the culture in finally keeps a failed assert from leaving other tests
                // under Swedish formatting.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DeletedEnvironmentIsANewPlaceholderWithNoId()
        {
            var deleted = DeploymentEnvironment.Deleted;

            // Each read of Deleted builds a new instance, so changing one placeholder cannot
            // affect the next.
            Assert.NotSame(deleted, DeploymentEnvironment.Deleted);
            Assert.Null(deleted.Id);
            // The placeholder's name is "(Deleted)", and its missing id does not stop it
            // contributing variables.
            Assert.Equal("(Deleted)", Contributed(deleted.ContributeVariables)[SpecialVariables.Environment.Name]);
        }

        [Fact]
        public void DeploymentContributesItsDetails()
        {
            var deployment = Saved.WithId(new Deployment("releases-1", "projects-1", "environments-1", "Deploy 1.0"), "deployments-1");
            deployment.Comments = "Hotfix";
            deployment.ForcePackageDownload = true;
            deployment.SpecificMachineIds.Add("machines-1");
            deployment.SpecificMachineIds.Add("machines-2");

            Assert.Equal(new Dictionary<string, string>
            {
                { SpecialVariables.Deployment.Id, "deployments-1" },
                { SpecialVariables.Deployment.Name, "Deploy 1.0" },
                { SpecialVariables.Deployment.Created, deployment.Created.ToLocalTime().ToString("F") },
                { SpecialVariables.Deployment.Comments, "Hotfix" },
                { SpecialVariables.Deployment.ForcePackageDownload, "True" },
                { SpecialVariables.Deployment.SpecificMachines, "machines-1,machines-2" },
            }, Contributed(deployment.ContributeVariables));
        }

        [Fact]
        public void StepAndActionContributeIdNameThenPropertiesStillEncrypted()
        {
            var encryption = new MasterKeyEncryption(RandomNumberGenerator.GetBytes(32));
            var action = new DeploymentAction { Name = "Deploy web" };
            action.Properties["Custom.Port"] = new PropertyValue("8080");
            action.Properties["Custom.Password"] = new PropertyValue(encryption.StringToCiphertext("s3cret"));
            var step = new DeploymentStep { Name = "Web" };
            // The step receives the very same encrypted PropertyValue object as the action.
            step.Properties["Custom.Password"] = action.Properties["Custom.Password"];
            var actionVariables = new VariableCollection();
            action.ContributeVariables(actionVariables);
            var stepVariables = new VariableCollection();
            step.ContributeVariables(stepVariables);

            // Id and name come first, then the properties in the order they were added.
            Assert.Equal(new[] { SpecialVariables.Action.Id, SpecialVariables.Action.Name, "Custom.Port", "Custom.Password" }, actionVariables.Select(v => v.Key));
            // The encrypted property is contributed as it is: its cleartext reads null and
            // IsEncrypted stays true, so contributing does not decrypt it.
            Assert.Equal(new[] { action.Id, "Deploy web", "8080", null }, actionVariables.Select(v => v.Value.CleartextValue));
            Assert.True(actionVariables[3].Value.IsEncrypted);
            Assert.Equal(new[] { SpecialVariables.Step.Id, SpecialVariables.Step.Name, "Custom.Password" }, stepVariables.Select(v => v.Key));
            Assert.Equal(new[] { step.Id, "Web", null }, stepVariables.Select(v => v.Value.CleartextValue));
            Assert.True(stepVariables[2].Value.IsEncrypted);
        }

        [Fact]
        public void DefaultVersionTemplateUsesTheVersionVariables()
        {
            // The default template is matched as the exact string of three variable references
            // joined by dots.
            Assert.Equal("#{Version.LastMajor}.#{Version.LastMinor}.#{Version.NextPatch}", VersioningStrategy.DefaultVariable);
        }
    }
}
