/*
 * Holds a single maintenance-mode flag stored under a fixed singleton ID.
 */
namespace Octopus.Platform.Documents.Model.Maintenance
{
    public class MaintenanceConfiguration
    {
        public static string SingletonId = "maintenance";

        public bool IsInMaintenanceMode { get; set; }
    }
}
