/*
 * A plain list of ExternalSecurityGroup that keeps its order and allows duplicates.
 */
using System.Collections.Generic;

namespace Octopus.Platform.Documents.Model.Users
{
    public class NamedReferenceItemCollection : List<ExternalSecurityGroup>
    {
    }
}
