// Stand-in for the document database client, which is not rebuilt: a marker attribute with no
// serializer behind it (see the README).
using System;

namespace Raven.Imports.Newtonsoft.Json
{
    [AttributeUsage(AttributeTargets.Constructor)]
    public class JsonConstructorAttribute : Attribute
    {
    }
}
