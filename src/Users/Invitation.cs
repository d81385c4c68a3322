using System;
using Octopus.Platform.Documents.Model;
using Octopus.Platform.Model;
using Octopus.Platform.Util;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.Users
{
    public class Invitation
    {
        const int HoursUntilExpiry = 48;
        
        public Invitation()
        {
            // "IV-" plus 30 generated characters gives the 33 that ValidateInviteCodeFormat checks
            // for.
            InvitationCode = "IV-" + RandomStringGenerator.Generate(30);
            // Expiry is fixed at construction, 48 hours from then in UTC.
            Expires = DateTimeOffset.UtcNow.AddHours(HoursUntilExpiry);
            AddToTeamIds = new ReferenceCollection();
        }

        /// <summary>
        /// Restores the stored code and expiry instead of generating new ones on each load.
        /// </summary>
        [JsonConstructor]
        public Invitation(string invitationCode, DateTimeOffset expires)
        {
            InvitationCode = invitationCode;
            Expires = expires;
        }

        public string Id { get; protected set; }

        /// <summary>
        /// The case-sensitive code the invited user needs to enter in order to register an account.
        /// </summary>
        public string InvitationCode { get; set; }

        /// <summary>
        /// The teams to add the invitee to when they enter a valid code.
        /// </summary>
        public ReferenceCollection AddToTeamIds { get; set; }

        /// <summary>
        /// After this point in time, the invite will no longer be valid. Only registration attempts after this point in
        /// time will be invalid.
        /// </summary>
        public DateTimeOffset Expires { get; set; }

        /// <summary>
        /// The ID of the user created for the invitee. This field needs to be set to prevent multiple people guessing the
        /// verification url at the same time and creating multiple accounts. The field should be set soon after the
        /// verification code is confirmed as correct, but also before any user account details have been entered to
        /// prevent a user account from being left in a strange state.
        /// </summary>
        public string InvitedUserId { get; set; }

        /// <summary>
        /// Validates that the inviteCode is of a valid format, and returns an error message if not.
        /// </summary>
        public static bool ValidateInviteCodeFormat(string inviteCode, out string error)
        {
            // Null or blank is rejected first, so the Length check never runs on null.
            if (string.IsNullOrWhiteSpace(inviteCode))
            {
                error = "No invitation code was provided.";
                return false;
            }
            if (inviteCode.Length != 33)
            {
                error = "The invitation code should be 33 characters long.";
                return false;
            }
            if (!inviteCode.StartsWith("IV-"))
            {
                error = "The invitation code should start with 'IV-'.";
                return false;
            }
            error = null;
            return true;
        }
        
        /// <summary>
        /// Tests whether this instance of an Invitation is expired, based on when the user is registering and
        /// the expiry time.
        /// </summary>
        public bool HasExpired(DateTimeOffset now)
        {
            // Strictly later: at exactly Expires the invitation is still valid.
            return now > Expires;
        }

        public static string FormatId(string inviteCode)
        {
            // E.g. a code "IV-" plus 30 characters gives the id "invite-IV-" plus those
            // characters.
            return "invite-" + inviteCode;
        }
    }
}
