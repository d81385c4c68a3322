/*
 * Defines a reusable step template document and the parameters it declares. Properties and
 * parameters live in readonly collections created with the object. The JSON attributes make the
 * deserializer fill those existing instances rather than replace them. This matters because
 * neither collection has a setter.
 */
using System.Collections.Generic;
using Octopus.Platform.Variables;
using Raven.Client.UniqueConstraints;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.Projects
{
    public class ActionTemplate  : IDocument
    {
        readonly PropertiesDictionary properties = new PropertiesDictionary();
        readonly List<ActionTemplateParameter> parameters = new List<ActionTemplateParameter>();

        public ActionTemplate()
        {
        }

        [JsonConstructor]
        public ActionTemplate(string name)
        {
            Name = name;
        }

        public string Id { get; protected set; }

        [UniqueConstraintMessage("A step template named '{0}' already exists. Please choose a different name.")]
        [UniqueConstraint(CaseInsensitive = true)]
        public string Name { get; set; }

        public string Description { get; set; }
        
        public int Version { get; set; }

        public string ActionType { get; set; }

        /// <summary>
        /// With Reuse, deserialized entries are added into the existing dictionary; without it, a
        /// getter-only property could not receive them.
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Reuse)]
        public PropertiesDictionary Properties
        {
            get { return properties; }
        }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Reuse)]
        public List<ActionTemplateParameter> Parameters
        {
            get { return parameters; }
        }
    }

    public class ActionTemplateParameter
    {
        [JsonConstructor]
        public ActionTemplateParameter(string name)
        {
            Name = name;
            // Display setting keys match ignoring case, so "Type" and "type" name the same entry.
            // Assigning a different dictionary through the setter drops this comparer.
            DisplaySettings = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        }

        public string Name { get; set; }
        public string Label { get; set; }
        public string HelpText { get; set; }
        public string DefaultValue { get; set; }
        public IDictionary<string, string> DisplaySettings { get; set; }
    }
}
