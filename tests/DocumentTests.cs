/*
 * Covers document behaviour that spans several models. An artifact has an attachment key only once
 * it has an id. Metadata belongs to one loaded instance, not to an id. Several documents build
 * their ids from an owner's id or from their own name.
 */
using System;
using Octopus.Platform.Documents.Model;
using Octopus.Platform.Documents.Model.Dashboards;
using Octopus.Platform.Documents.Model.Environments;
using Octopus.Platform.Documents.Model.NuGet;
using Octopus.Platform.Documents.Model.Projects;
using Octopus.Platform.Documents.Model.ServerTasks;
using Octopus.Platform.Documents.Model.Users;
using Xunit;

namespace Documents.Model.Tests
{
    public class DocumentTests
    {
        [Fact]
        public void SavedArtifactKeysItsContentUnderItsId()
        {
            var artifact = Saved.WithId(new Artifact("log.txt"), "artifacts-1");

            Assert.Equal("attachments/artifacts-1/content", artifact.ContentAttachmentKey);
            Assert.Equal(new[] { "attachments/artifacts-1/content" }, ((IHaveAttachments)artifact).AttachmentKeys);
        }

        [Fact]
        public void UnsavedArtifactHasNoAttachmentKey()
        {
            var artifact = new Artifact("log.txt");

            // Before an id is set there is nothing to build the key from, so the getter throws.
            Assert.Throws<NotSupportedException>(() => artifact.ContentAttachmentKey);
        }

        [Fact]
        public void MetadataBelongsToOneDocumentInstance()
        {
            var machine = new Machine { Id = "machines-1" };
            machine.GetMetadata()["etag"] = "42";

            Assert.Same(machine.GetMetadata(), machine.GetMetadata());
            Assert.Equal("42", machine.GetMetadata()["etag"]);
            // A second instance with the same id starts with empty metadata, so metadata doesn't
            // follow the id.
            Assert.Empty(new Machine { Id = "machines-1" }.GetMetadata());
        }

        [Fact]
        public void IdsAreBuiltFromTheirOwners()
        {
            Assert.Equal("DashboardConfiguration-users-1", DashboardConfiguration.GetIdForUser("users-1"));
            Assert.Equal("deploymentprocess-projects-1", DeploymentProcess.GetIdForOwner("projects-1"));
            // Passing the owning document gives the same id as passing its id string.
            Assert.Equal("deploymentprocess-machines-1", DeploymentProcess.GetIdForOwner(new Machine { Id = "machines-1" }));
            // The feed's id is "feeds-" followed by its name in lower case.
            Assert.Equal("feeds-myget", new Feed("MyGet", "https://www.myget.org/F/team/").GetInitialCustomId());
            Assert.Equal("invite-IV-abc", Invitation.FormatId("IV-abc"));
        }
    }
}
