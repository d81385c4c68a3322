/*
 * Builds a two-step deployment process and prints what its queries report, with one action's
 * target roles kept encrypted. It then collects the variables that an environment and a deployment
 * contribute, and prints each one decrypted. Last, it renders an audit event to HTML and prints a
 * machine's status. All encryption uses one key made for this run.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using Octopus.Platform.Documents.Model;
using Octopus.Platform.Documents.Model.Environments;
using Octopus.Platform.Documents.Model.Events;
using Octopus.Platform.Documents.Model.Projects;
using Octopus.Platform.Documents.ModelSupport;
using Octopus.Platform.Security.MasterKey;
using Octopus.Platform.Util;
using Octopus.Platform.Variables;

namespace Documents.Model.Example
{
    static class Program
    {
        static void Main()
        {
            // A key of 32 random bytes is an AES-256 key; it is never stored, so what it encrypts
            // can be read only within this run.
            var encryption = new MasterKeyEncryption(RandomNumberGenerator.GetBytes(32));

            var migrate = new DeploymentAction { Name = "Migrate database" };
            migrate.Properties["Script.Body"] = new PropertyValue("migrate.sql");
            var deployWeb = new DeploymentAction { Name = "Deploy web site" };
            deployWeb.Properties[SpecialVariables.Action.Package.NuGetPackageId] = new PropertyValue("Acme.Web");
            // Stored encrypted; GetTargetRoles is given the same encryption so it can decrypt the
            // value and split it at commas into web and app.
            deployWeb.Properties[SpecialVariables.Action.TargetRoles] = new PropertyValue(encryption.StringToCiphertext("web, app"));
            var database = new DeploymentStep { Name = "Database" };
            database.Actions.Add(migrate);
            var web = new DeploymentStep { Name = "Web" };
            web.Actions.Add(deployWeb);
            var process = new DeploymentProcess();
            process.Steps.Add(database);
            process.Steps.Add(web);

            Console.WriteLine("Package actions: " + string.Join(", ", process.GetPackageActions()));
            // As in the tests, the steps ahead of the first step holding a package action come
            // before acquisition, so Database is listed.
            Console.WriteLine("Steps before package acquisition: " + string.Join(", ", process.GetPreAcquisitionSteps().Select(s => s.Name)));
            // deployWeb is the only action of step 2, so its number is 2 rather than 2.1.
            Console.WriteLine("Number of '{0}': {1}", deployWeb.Name, process.GetActionNumber(deployWeb));
            Console.WriteLine("Target roles of '{0}' (stored encrypted): {1}", deployWeb.Name, string.Join(", ", process.GetTargetRoles(deployWeb.Id, encryption)));

            var variables = new VariableCollection();
            new DeploymentEnvironment("Production") { SortOrder = 2 }.ContributeVariables(variables);
            var deployment = new Deployment("releases-1", "projects-1", "environments-1", "Deploy 1.0 to Production") { Comments = "Monthly release" };
            deployment.SpecificMachineIds.Add("machines-1");
            deployment.ContributeVariables(variables);
            Console.WriteLine("Variables of the environment and the deployment:");
            foreach (var variable in variables)
            {
                // Every value goes through decryption, as in VariableCollection.Apply.
                Console.WriteLine("  {0} = {1}", variable.Key, encryption.ToPlaintextString(variable.Value));
            }

            // The last piece holds <, & and >, which have meaning in HTML, so the output shows how
            // ToHtml treats them.
            Event evt = Event.Build(EventCategory.Created)
                .Append("Deployed ")
                .AppendReference("Acme Web", "projects-1")
                .Append(" to <Production & Staging>");
            Console.WriteLine("Audit event as HTML: " + EventFormatter.ToHtml(evt));

            // The version is read from this library's file version attribute, which new Version
            // must be able to parse.
            var machine = new Machine("web01", new Uri("https://web01:10933/"), "1F2E3D4C")
            {
                Health = new MachineHealth
                {
                    Status = MachineStatus.Offline,
                    LastChecked = DateTimeOffset.Now,
                    Version = new Version(typeof(Machine).Assembly.GetFileVersion())
                }
            };
            Console.WriteLine("Status of {0}: {1}", machine, machine.StatusSummary);
        }
    }
}
