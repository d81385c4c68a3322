/*
 * The result of a machine's last health check, held in MachineHealth.Status.
 */
namespace Octopus.Platform.Documents.ModelSupport
{
    public enum MachineStatus
    {
        Online,
        Offline
    }
}
