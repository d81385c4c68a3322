/*
 * Describes one deployment step as a named, conditional group of actions plus free-form
 * properties. Each new step gets its own GUID Id. Duplicate copies the step while keeping that Id
 * and duplicating every action. ContributeVariables publishes the step's Id, Name and every
 * property into a deployment's variables.
 */
using System;
using System.Collections.Generic;
using Octopus.Platform.Model;
using Octopus.Platform.Documents.Model.Variables;
using Octopus.Platform.Variables;
using Octopus.Platform.Documents.Model.Projects;
using Raven.Imports.Newtonsoft.Json;
using Octopus.Platform.Util;

namespace Octopus.Platform.Documents.Model.Projects

{
    public class DeploymentStep : IContributeVariables
    {
        private readonly PropertiesDictionary properties = new PropertiesDictionary();
        private readonly List<DeploymentAction> actions = new List<DeploymentAction>();

        public DeploymentStep()
        {
            Id = Guid.NewGuid().ToString();
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public DeploymentStepCondition Condition { get; set; }
        public bool RequiresPackagesToBeAcquired { get; set; }


        /// <summary>
        /// Actions and Properties have no setter, so the serializer is told to fill these existing
        /// collections instead of replacing them.
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Reuse)]
        public List<DeploymentAction> Actions
        {
            get { return actions; }
        }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Reuse)]
        public PropertiesDictionary Properties
        {
            get { return properties; }
        }

        public DeploymentStep Duplicate()
        {
            var step = new DeploymentStep();
            // The copy keeps this step's Id, overwriting the GUID its constructor generated.
            step.Id = this.Id;
            step.Name = this.Name;
            step.Condition = this.Condition;
            step.Properties.AddRange(this.properties);
            step.RequiresPackagesToBeAcquired = this.RequiresPackagesToBeAcquired;

            foreach (var action in Actions)
            {
                // Actions are copied through their own Duplicate method, so the two steps do not
                // share action objects.
                step.Actions.Add(action.Duplicate());
            }
            return step;
        }

        public void ContributeVariables(VariableCollection variables)
        {
            variables.Add(SpecialVariables.Step.Id, Id);
            variables.Add(SpecialVariables.Step.Name, Name);
            // Every property becomes a variable under its own key, added after the step Id and
            // Name.
            foreach (var property in properties)
            {
                variables.Add(property.Key, property.Value);
            }
        }
    }
}
