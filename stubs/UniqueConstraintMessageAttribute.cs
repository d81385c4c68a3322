// Stand-in for the document database client, which is not rebuilt: a marker attribute with no
// constraint check behind it (see the README).
using System;

namespace Raven.Client.UniqueConstraints
{
    [AttributeUsage(AttributeTargets.Property)]
    public class UniqueConstraintMessageAttribute : Attribute
    {
        public UniqueConstraintMessageAttribute(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
