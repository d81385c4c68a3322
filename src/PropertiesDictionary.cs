/*
 * Property values by name, compared case-sensitively; the copying constructor takes the entries
 * but not the source's comparer.
 */
using System.Collections.Generic;

namespace Octopus.Platform.Documents.Model
{
    public class PropertiesDictionary : Dictionary<string, PropertyValue>
    {
        public PropertiesDictionary()
        {
        }

        public PropertiesDictionary(IDictionary<string, PropertyValue> properties)
            : base(properties)
        {
        }
    }
}
