/*
 * Stores a team that links member users, external security groups, user roles, projects and
 * environments. Two fixed ids mark built-in teams, and the Can flags restrict them. The
 * administrators team cannot be deleted, renamed or have its roles changed, but its members can
 * change. The everyone team cannot be deleted, renamed or have its members changed, but its roles
 * can change. Any other team allows all four.
 */
using Octopus.Platform.Documents.Model.Users;
using Octopus.Platform.Model;
using Raven.Client.UniqueConstraints;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.Users
{
    public class Team
        : IDocument
    {
        public static readonly string OctopusAdministratorsTeamId = "teams-administrators";
        public static readonly string EveryoneTeamId = "teams-everyone";

        /// <summary>
        /// The collections are created here and have private setters, which is why their properties
        /// tell the serializer to reuse them rather than replace them.
        /// </summary>
        public Team()
        {
            MemberUserIds = new ReferenceCollection();
            UserRoleIds = new ReferenceCollection();
            ProjectIds = new ReferenceCollection();
            EnvironmentIds = new ReferenceCollection();
            ExternalSecurityGroups = new NamedReferenceItemCollection();
        }

        public Team(string name)
            : this()
        {
            Name = name;
        }

        public string Id { get; protected set; }

        /// <summary>
        /// Uniqueness is declared without the case-insensitive option that machine and feed names
        /// use.
        /// </summary>
        [UniqueConstraint]
        public string Name { get; set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Reuse)]
        public ReferenceCollection MemberUserIds { get; private set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Reuse)]
        public NamedReferenceItemCollection ExternalSecurityGroups { get; private set; }

        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Reuse)]
        public ReferenceCollection UserRoleIds { get; private set; }
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Reuse)]
        public ReferenceCollection ProjectIds { get; private set; }
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Reuse)]
        public ReferenceCollection EnvironmentIds { get; private set; }

        /// <summary>
        /// Each flag compares only the Id, so a team whose Id is still null passes all four checks.
        /// </summary>
        [JsonIgnore]
        public bool CanBeDeleted => Id != OctopusAdministratorsTeamId && Id != EveryoneTeamId;
        [JsonIgnore]
        public bool CanBeRenamed => CanBeDeleted;
        [JsonIgnore]
        public bool CanChangeRoles => Id != OctopusAdministratorsTeamId;
        [JsonIgnore]
        public bool CanChangeMembers => Id != EveryoneTeamId;
    }
}
