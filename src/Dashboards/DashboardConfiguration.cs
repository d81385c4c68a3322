/*
 * Holds one dashboard's selected project and environment ID collections, stored under a document
 * ID built from a user ID.
 */
using Octopus.Platform.Model;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.Dashboards
{
    public class DashboardConfiguration
    {
        public DashboardConfiguration()
        {
            IncludedEnvironmentIds = new ReferenceCollection();
            IncludedProjectIds = new ReferenceCollection();
        }

        public string Id { get; set; }

        public ReferenceCollection IncludedProjectIds { get; private set; }

        public ReferenceCollection IncludedEnvironmentIds { get; private set; }

        /// <summary>
        /// Prefixes the user ID with a fixed string, so "users-1" gives
        /// "DashboardConfiguration-users-1". A null user ID yields just the prefix.
        /// </summary>
        public static string GetIdForUser(string userId)
        {
            return "DashboardConfiguration-" + userId;
        }
    }
}
