/*
 * Models an environment document with a name, description, sort order and guided-failure flag, and
 * publishes its ID, name and sort order as variables. The two shorter constructors chain into the
 * two-argument one. As a result, every new instance starts with a non-null description and a sort
 * order of zero.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Octopus.Platform.Documents.Model.Variables;
using Octopus.Platform.Variables;
using Raven.Client.UniqueConstraints;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.Environments
{
    [Description("Environment")]
    public class DeploymentEnvironment : IContributeVariables, IDocument
    {
        public DeploymentEnvironment() : this(null)
        {
        }

        public DeploymentEnvironment(string name) : this(name, null)
        {
        }

        [JsonConstructor]
        public DeploymentEnvironment(string name, string description)
        {
            Name = name;
            // A missing description is stored as an empty string, so Description is non-null after
            // construction.
            Description = description ?? string.Empty;
            SortOrder = 0;
        }

		[Restrictable("environments")]
        public string Id { get; protected set; }

        /// <summary>
        /// Name uniqueness is enforced ignoring case, so "Prod" and "prod" clash.
        /// </summary>
        [UniqueConstraintMessage("An environment named '{0}' already exists. Please choose a different name.")]
        [UniqueConstraint(CaseInsensitive = true)]
        public string Name { get; set; }
        
        public string Description { get; set; }
        
        public int SortOrder { get; set; }

        public bool UseGuidedFailure { get; set; }
        
        /// <summary>
        /// Each read builds a new placeholder instance with a null ID, so changing one returned
        /// object does not affect the next.
        /// </summary>
        public static DeploymentEnvironment Deleted
        {
            get
            {
                return new DeploymentEnvironment("(Deleted)"){Id = null, Description = "This environment no longer exists"};
            }
        }
            
        public void ContributeVariables(VariableCollection variables)
        {
            variables.Add(SpecialVariables.Environment.Id, Id);
            variables.Add(SpecialVariables.Environment.Name, Name);
            // Formats with the invariant culture, so the variable text does not depend on the
            // server's regional settings; 10 becomes "10".
            variables.Add(SpecialVariables.Environment.SortOrder, SortOrder.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
