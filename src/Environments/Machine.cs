/*
 * Represents a deployment target as a stored document, holding its address, thumbprint, roles,
 * environments and last health result. The Tentacle version reported in Health is compared with
 * this assembly's version in two ways: an exact check drives NeedsUpgrading and StatusSummary, and
 * a major.minor check drives IsCompatible. Endpoint, StatusSummary and the version checks are
 * marked JsonIgnore and recomputed on each read. ContributeVariables adds the machine's identity
 * to a deployment's variable collection.
 */
using System;
using Octopus.Platform.Documents.Model.Environments;
using Octopus.Platform.Documents.Model.Variables;
using Octopus.Platform.Documents.ModelSupport;
using Octopus.Platform.Model;
using Octopus.Platform.Util;
using Octopus.Platform.Variables;
using Raven.Client.UniqueConstraints;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.Environments
{
    public class Machine : IContributeVariables, IDocument
    {
        private static readonly Version ExpectedVersion;
        private static readonly Version CompatibleVersion;

        static Machine()
        {
            ExpectedVersion = new Version(typeof(Machine).Assembly.GetFileVersion());
            CompatibleVersion = GetMajorMinorVersion(ExpectedVersion);
        }

        /// <summary>
        /// Creating the collections here means neither deserialized nor newly built machines expose
        /// a null Roles or EnvironmentIds, whose setters are private.
        /// </summary>
        [JsonConstructor]
        public Machine()
        {
            Roles = new ReferenceCollection();
            EnvironmentIds = new ReferenceCollection();
        }

        public Machine(string name, Uri uri, string thumbprint)
            : this()
        {
            Name = name;
            Uri = uri;
            // A null thumbprint is stored as an empty string.
            Thumbprint = thumbprint ?? string.Empty;
        }

        public string Id { get; set; }

        /// <summary>
        /// Uniqueness ignores case, so 'Web01' and 'web01' clash.
        /// </summary>
        [UniqueConstraintMessage("A machine named '{0}' already exists. Please choose a different name. To add the same machine to multiple environments, edit the machine details and select additional environments.")]
        [UniqueConstraint(CaseInsensitive = true)]
        public string Name { get; set; }

        public Uri Uri { get; set; }
        public string Thumbprint { get; set; }

        public string Squid { get; set; }

        public CommunicationStyle CommunicationStyle { get; set; }

        public MachineHealth Health { get; set; }

        public bool IsDisabled { get; set; }

        public ReferenceCollection Roles { get; private set; }

        public ReferenceCollection EnvironmentIds { get; private set; }

        /// <summary>
        /// A new endpoint is built on every read from the current Uri, Thumbprint, Squid and
        /// CommunicationStyle, so later edits show up on the next read.
        /// </summary>
        [JsonIgnore]
        public MachineEndpoint Endpoint
        {
            get { return new MachineEndpoint(Uri, Thumbprint, Squid, CommunicationStyle); }
        }

        [JsonIgnore]
        public string StatusSummary
        {
            get
            {
                // Checks run in a fixed order: a disabled machine reports as disabled whatever its
                // health, and an outdated version is reported before online or offline status.
                if (IsDisabled)
                    return "This machine has been disabled.";

                // NeedsUpgrading is false when Health is null, so Health.Version is only read here
                // when Health exists.
                if (NeedsUpgrading == true)
                    return string.Format("This machine is running an old version of Tentacle ({0}).", Health.Version);

                if (Health == null)
                    return "This machine was recently added. Please perform a health check.";

                switch (Health.Status)
                {
                    case MachineStatus.Online:
                        return "Octopus was able to successfully establish a connection with this machine on " + Health.LastChecked.NormalFormatDateAndTime();
                    case MachineStatus.Offline:
                        return "There was a problem communicating with this machine (last checked: " + Health.LastChecked.NormalFormatDateAndTime() + ")";
                    // Any status other than Online or Offline makes this getter throw.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [JsonIgnore]
        public bool? NeedsUpgrading
        {
            get
            {
                if (Health == null || Health.Version == null)
                    return false;

                return Health.Version < ExpectedVersion;
            }
        }

        [JsonIgnore]
        public bool IsCompatible
        {
            get
            {
                if (Health == null || Health.Version == null)
                    return true;

                return GetMajorMinorVersion(Health.Version) >= CompatibleVersion;
            }
        }

        /// <summary>
        /// Each read builds a fresh placeholder machine with a fixed name, URI and thumbprint and
        /// no Id.
        /// </summary>
        public static Machine Deleted
        {
            get { return new Machine("(Deleted)", new Uri("http://null"), "DELETED"); }
        }

        public void ContributeVariables(VariableCollection variables)
        {
            variables.Add(SpecialVariables.Machine.Id, Id);
            variables.Add(SpecialVariables.Machine.Name, Name);
            // Roles are joined with commas and no spaces, e.g. web and db give "web,db".
            variables.Add(SpecialVariables.Machine.Roles, string.Join(",", Roles));

            // Only passive Tentacles get a hostname variable, taken from the host part of the
            // endpoint's Uri.
            if (CommunicationStyle == CommunicationStyle.TentaclePassive)
                variables.Add(SpecialVariables.Machine.Hostname, Endpoint.Uri.Host);
        }

        public override string ToString()
        {
            return Name ?? "<unnamed machine>";
        }

        /// <summary>
        /// Build and revision are zeroed so comparisons see only major and minor.
        /// </summary>
        static Version GetMajorMinorVersion(Version version)
        {
            return new Version(version.Major, version.Minor, 0, 0);
        }
    }
}
