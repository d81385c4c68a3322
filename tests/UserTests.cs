/*
 * Checks invitation codes and the protections on built-in teams. Each invitation makes its own
 * random code, which a static format validator accepts or refuses, giving its reason through an
 * out parameter. Team permissions are checked against the id the team was saved with.
 */
using System;
using Octopus.Platform.Documents.Model.Users;
using Xunit;

namespace Documents.Model.Tests
{
    public class UserTests
    {
        [Fact]
        public void NewInvitationHasAFreshValidCodeAndExpiresAfterItsTime()
        {
            var invitation = new Invitation();
            string error;

            Assert.True(Invitation.ValidateInviteCodeFormat(invitation.InvitationCode, out error));
            Assert.Null(error);
            // The "IV-" prefix plus 30 letters or digits makes 33 characters, the length the
            // validator asks for.
            Assert.Matches("^IV-[A-Za-z0-9]{30}$", invitation.InvitationCode);
            // Two new invitations have different codes, so the code is made per instance rather
            // than fixed.
            Assert.NotEqual(invitation.InvitationCode, new Invitation().InvitationCode);
            Assert.False(invitation.HasExpired(invitation.Expires));
            // The Expires moment itself still counts as valid; one tick later the invitation has
            // expired.
            Assert.True(invitation.HasExpired(invitation.Expires.AddTicks(1)));
        }

        [Theory]
        [InlineData(null, "No invitation code was provided.")]
        [InlineData("IV-123", "The invitation code should be 33 characters long.")]
        [InlineData("XX-123456789012345678901234567890", "The invitation code should start with 'IV-'.")]
        public void BadlyFormattedCodeIsRefusedWithItsReason(string code, string expected)
        {
            string error;

            Assert.False(Invitation.ValidateInviteCodeFormat(code, out error));
            Assert.Equal(expected, error);
        }

        /// <summary>
        /// The columns are deleted, renamed, roles and members: administrators may change only
        /// members, everyone may change only roles, and an ordinary team may do all four.
        /// </summary>
        [Theory]
        [InlineData("teams-administrators", false, false, false, true)]
        [InlineData("teams-everyone", false, false, true, false)]
        [InlineData("teams-1", true, true, true, true)]
        public void BuiltInTeamsAreProtected(string id, bool deleted, bool renamed, bool roles, bool members)
        {
            // The id has no public setter, so Saved.WithId sets it through reflection as a saved
            // document would have it.
            var team = Saved.WithId(new Team("Team"), id);

            Assert.Equal(new[] { deleted, renamed, roles, members },
                new[] { team.CanBeDeleted, team.CanBeRenamed, team.CanChangeRoles, team.CanChangeMembers });
        }
    }
}
