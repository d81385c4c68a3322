using System.Collections.Generic;
using Octopus.Platform.Documents.Model;
using Octopus.Platform.Model;
using Octopus.Platform.Security.MasterKey;

namespace Octopus.Platform.Variables
{
    /// <summary>
    /// Variables by name, in the order they were contributed; values are kept as given, so an
    /// encrypted one stays encrypted until Apply.
    /// </summary>
    public class VariableCollection : List<KeyValuePair<string, PropertyValue>>
    {
        public void Add(string name, string value)
        {
            Add(name, new PropertyValue(value));
        }

        public void Add(string name, PropertyValue value)
        {
            Add(new KeyValuePair<string, PropertyValue>(name, value));
        }

        /// <summary>
        /// Each name with its plain text, encrypted values decrypted; a later value of a name
        /// replaces an earlier one. No variable here is scoped, so all of them apply to the scope.
        /// </summary>
        public Dictionary<string, string> Apply(ScopeSpecification scope, IMasterKeyEncryption encryption)
        {
            var evaluated = new Dictionary<string, string>();
            foreach (var variable in this)
            {
                evaluated[variable.Key] = encryption.ToPlaintextString(variable.Value);
            }
            return evaluated;
        }
    }
}
