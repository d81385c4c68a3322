/*
 * Where an interruption stands: still waiting, answered by a user, or cancelled.
 */
namespace Octopus.Platform.Documents.Model.ServerTasks
{
    public enum InterruptionStatus
    {
        Pending,
        Submitted,
        Cancelled
    }
}
