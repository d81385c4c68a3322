using System;
using System.Collections.Generic;
using Octopus.Platform.Model;

namespace Octopus.Platform.Extensions
{
    public static class VariableDictionaryExtensions
    {
        /// <summary>
        /// The comma-separated items of a variable, trimmed, with empty items dropped; "web, db"
        /// gives web and db. A name with no value gives an empty collection.
        /// </summary>
        public static ReferenceCollection GetStrings(this IDictionary<string, string> variables, string name)
        {
            var strings = new ReferenceCollection();
            string value;
            if (!variables.TryGetValue(name, out value) || value == null)
                return strings;

            foreach (var item in value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                strings.Add(item);
            }
            return strings;
        }
    }
}
