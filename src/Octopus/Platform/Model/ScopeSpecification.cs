namespace Octopus.Platform.Model
{
    /// <summary>
    /// The scope that variables are evaluated for; a new instance is the empty scope. The variables
    /// of this library are added without a scope, so every one of them applies to any scope.
    /// </summary>
    public class ScopeSpecification
    {
    }
}
