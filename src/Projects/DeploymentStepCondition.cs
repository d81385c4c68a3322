namespace Octopus.Platform.Documents.Model.Projects
{
    /// <summary>
    /// When a step runs, given how the steps before it went.
    /// </summary>
    public enum DeploymentStepCondition
    {
        Success,
        Failure,
        Always
    }
}
