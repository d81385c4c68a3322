using System.Collections.Generic;

namespace Octopus.Platform.Model.Forms
{
    /// <summary>
    /// What an interruption asks of a user: the elements shown and the values given for them, by
    /// element name. Either is empty when given null.
    /// </summary>
    public class Form
    {
        public Form(IDictionary<string, string> values, IList<object> elements)
        {
            Values = values ?? new Dictionary<string, string>();
            Elements = elements ?? new List<object>();
        }

        public IDictionary<string, string> Values { get; private set; }

        public IList<object> Elements { get; private set; }
    }
}
