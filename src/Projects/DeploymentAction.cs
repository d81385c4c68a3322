/*
 * Represents one action inside a deployment step: its type, its free-form properties, and the
 * environments it is limited to. A new action gets a random GUID as its ID. Duplicate copies that
 * ID instead of generating a fresh one. The ID, the name and every property are contributed as
 * variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Octopus.Platform.Documents.Model.Variables;
using Octopus.Platform.Model;
using Octopus.Platform.Util;
using Octopus.Platform.Variables;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.Projects
{
    public class DeploymentAction : IContributeVariables
    {
        readonly PropertiesDictionary properties = new PropertiesDictionary();
        readonly ReferenceCollection environments = new ReferenceCollection();

        public DeploymentAction()
        {
            // Gives each new action a unique ID; the public setter allows it to be replaced
            // afterwards.
            Id = Guid.NewGuid().ToString();
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public string ActionType { get; set; }

        /// <summary>
        /// Reuse makes the deserializer add into this readonly collection instead of needing a
        /// setter.
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Reuse)]
        public ReferenceCollection Environments
        {
            get { return environments; }
        }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Reuse)]
        public PropertiesDictionary Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// An empty environment list means the action applies everywhere. Otherwise only listed IDs
        /// match, so with {"environments-1"} a call for "environments-2" returns false.
        /// </summary>
        public bool AppliesToEnvironment(string environmentId)
        {
            return environments.Count == 0 || environments.Contains(environmentId);
        }

        public override string ToString()
        {
            return Name;
        }
        
        /// <summary>
        /// Make a complete copy of this action and return that copy
        /// </summary>
        /// <returns></returns>
        public DeploymentAction Duplicate()
        {
            // The constructor's fresh GUID is overwritten on the next line, so the copy carries
            // the same ID as the source.
            var action = new DeploymentAction();
            action.Id = Id;
            action.Name = Name;
            action.ActionType = ActionType;

            // Entries go into the copy's own collections, so adding or removing entries on one
            // action does not change the other.
            action.Properties.AddRange(properties);
            action.Environments.AddRange(environments);

            return action;
        }

        public void ContributeVariables(VariableCollection variables)
        {
            variables.Add(SpecialVariables.Action.Id, Id);
            variables.Add(SpecialVariables.Action.Name, Name);
            // Contribute the properties
            foreach (var prop in properties)
                variables.Add(prop.Key, prop.Value);
        }
    }
}
