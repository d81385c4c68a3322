/*
 * Documents that implement this append their own variables to a shared collection.
 */
using Octopus.Platform.Variables;

namespace Octopus.Platform.Documents.Model.Variables
{
    public interface IContributeVariables
    {
        void ContributeVariables(VariableCollection variables);
    }
}
