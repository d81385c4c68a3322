/*
 * Checks how a machine describes its state, decides whether its agent version needs upgrading, and
 * contributes variables. The expected version is read from the file version of the assembly that
 * defines Machine, so the tests follow whatever version that build carries. MachineWith builds
 * each machine with a chosen status and version and a fixed health-check time, so the summaries
 * can be matched exactly.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Octopus.Platform.Documents.Model.Environments;
using Octopus.Platform.Documents.ModelSupport;
using Octopus.Platform.Util;
using Octopus.Platform.Variables;
using Xunit;

namespace Documents.Model.Tests
{
    public class MachineTests
    {
        /// <summary>
        /// Read at run time from the model assembly's FileVersion; every version compared below is
        /// derived from it, so none is hard-coded.
        /// </summary>
        static readonly Version Expected = new Version(FileVersionInfo.GetVersionInfo(typeof(Machine).Assembly.Location).FileVersion);
        static readonly DateTimeOffset Checked = new DateTimeOffset(2026, 12, 13, 9, 30, 0, TimeSpan.Zero);

        static Machine MachineWith(MachineStatus status, Version version)
        {
            return new Machine("web01", new Uri("https://web01.example.com:10933/"), "ABC123")
            {
                Health = new MachineHealth { Status = status, LastChecked = Checked, Version = version }
            };
        }

        [Fact]
        public void StatusSummaryTellsEachState()
        {
            // Keeping only Major and Minor leaves Build undefined, which compares lower than
            // Expected whenever Expected has a build part, so this counts as an older version.
            var older = new Version(Expected.Major, Expected.Minor);

            // A machine with no health data gives the recently-added message.
            Assert.Equal("This machine was recently added. Please perform a health check.", new Machine().StatusSummary);
            Assert.Equal("Octopus was able to successfully establish a connection with this machine on " + Checked.NormalFormatDateAndTime(),
                MachineWith(MachineStatus.Online, Expected).StatusSummary);
            Assert.Equal("There was a problem communicating with this machine (last checked: " + Checked.NormalFormatDateAndTime() + ")",
                MachineWith(MachineStatus.Offline, Expected).StatusSummary);
            // An online machine on an older version gets the upgrade message instead of the online
            // one.
            Assert.Equal("This machine is running an old version of Tentacle (" + older + ").",
                MachineWith(MachineStatus.Online, older).StatusSummary);
            var disabled = MachineWith(MachineStatus.Online, older);
            disabled.IsDisabled = true;
            // Being disabled takes precedence over the old-version message.
            Assert.Equal("This machine has been disabled.", disabled.StatusSummary);
        }

        [Fact]
        public void MajorAndMinorDecideCompatibility()
        {
            var sameMinor = MachineWith(MachineStatus.Online, new Version(Expected.Major, Expected.Minor));
            var olderMajor = MachineWith(MachineStatus.Online, new Version(Expected.Major - 1, 9, 9));
            var current = MachineWith(MachineStatus.Online, Expected);
            var unknown = new Machine();

            // Read across the rows: same major and minor with an older build needs upgrading but
            // stays compatible; an older major needs upgrading and is incompatible; the current
            // version needs neither; a machine with no health data is not flagged and counts as
            // compatible.
            Assert.Equal(new bool?[] { true, true, false, false }, new[] { sameMinor, olderMajor, current, unknown }.Select(m => m.NeedsUpgrading));
            Assert.Equal(new[] { true, false, true, true }, new[] { sameMinor, olderMajor, current, unknown }.Select(m => m.IsCompatible));
        }

        [Fact]
        public void OnlyAPassiveMachineContributesItsHostname()
        {
            var machine = MachineWith(MachineStatus.Online, Expected);
            machine.Id = "machines-1";
            machine.Squid = "SQ-WEB01";
            machine.Roles.Add("web");
            machine.Roles.Add("db");
            // The same machine contributes twice with only the communication style changed in
            // between, so any difference between the two collections comes from the style.
            machine.CommunicationStyle = CommunicationStyle.TentaclePassive;
            var passive = new VariableCollection();
            machine.ContributeVariables(passive);
            machine.CommunicationStyle = CommunicationStyle.TentacleActive;
            var active = new VariableCollection();
            machine.ContributeVariables(active);

            // In passive style, the host part of the Uri follows id, name and roles, and the roles
            // are joined by commas in the order they were added.
            Assert.Equal(new[] { "machines-1", "web01", "web,db", "web01.example.com" }, passive.Select(v => v.Value.CleartextValue));
            // In active style, only these three keys are contributed, in this order.
            Assert.Equal(new[] { SpecialVariables.Machine.Id, SpecialVariables.Machine.Name, SpecialVariables.Machine.Roles }, active.Select(v => v.Key));
            // The endpoint carries the machine's current values, including the style set last.
            Assert.Equal(new object[] { machine.Uri, "ABC123", "SQ-WEB01", CommunicationStyle.TentacleActive },
                new object[] { machine.Endpoint.Uri, machine.Endpoint.Thumbprint, machine.Endpoint.Squid, machine.Endpoint.CommunicationStyle });
        }
    }
}
