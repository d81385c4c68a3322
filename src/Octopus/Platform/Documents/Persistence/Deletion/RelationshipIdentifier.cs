/*
 * An enumeration naming, one member each, the links between kinds of document that the deletion
 * code in this namespace can refer to, each written as source To target.
 */
namespace Octopus.Platform.Documents.Persistence.Deletion
{
    /// <summary>
    /// Members take implicit int values from 0 in declaration order, so ApiKeyToUser is 0 and
    /// VariableSetToMachine is 29. Inserting, removing or reordering a member shifts the value of
    /// every member after it, which matters wherever those numbers are stored or compared.
    /// </summary>
    public enum RelationshipIdentifier
    {
        ApiKeyToUser,
        ArtifactToEnvironment,
        ArtifactToProject,
        ArtifactToRelatedDocuments,
        CurrentDeploymentProcessToStepTemplate,
        DashboardConfigurationToEnvironment,
        DashboardConfigurationToProject,
        DeploymentToEnvironment,
        DeploymentToProject,
        DeploymentToVariableSet,
        DeploymentToRelease,
        DeploymentToTask,
        DeploymentProcessToProject,
        DeploymentProcessToEnvironment,
        DeploymentProcessToManualStepResponsibleTeam,
        InterruptionToProject,
        InterruptionToEnvironment,
        InterruptionToTask,
        MachineToEnvironment,
        ProjectToLibraryVariableSet,
        ProjectToProjectGroup,
        ProjectGroupToEnvironment,
        ProjectGroupToRetentionPolicy,
        ReleaseToProject,
        TeamToEnvironment,
        TeamToProject,
        TeamToMember,
        VariableSetToOwner,
        VariableSetToEnvironment,
        VariableSetToMachine,
    }
}
