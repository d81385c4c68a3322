using System;

namespace Octopus.Platform.Documents.ModelSupport
{
    /// <summary>
    /// What the last health check found.
    /// </summary>
    public class MachineHealth
    {
        public MachineStatus Status { get; set; }

        public DateTimeOffset LastChecked { get; set; }

        /// <summary>
        /// The version of Tentacle the machine runs.
        /// </summary>
        public Version Version { get; set; }
    }
}
