using System;
using Octopus.Platform.Model;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.Backup
{
    public class BackupConfiguration
    {
        [JsonConstructor]
        protected BackupConfiguration()
        {
            // Retention is set here too, so a loaded document that has none in its JSON keeps
            // everything.
            Retention = RetentionPeriod.KeepForever();
        }

        public BackupConfiguration(DateTimeOffset now)
        {
            // Set up a default backup schedule starting at midnight, then every 4 hours.
            AutomaticBackupSchedule(now, TimeSpan.Zero, TimeSpan.FromHours(4));
            Retention = RetentionPeriod.KeepForever();
        }

        public static string SingletonId = "backup";

        /// <summary>
        /// Required for JSON serialization as the Raven naming convention is overridden.
        /// </summary>
        public string Id { get; set; }

        public string BackupToDirectory { get; set; }

        public bool IsMasterKeyBackedUp { get; set; }

        /// <summary>
        /// The schedule setters are protected so that the schedule only changes through
        /// AutomaticBackupSchedule and ManualBackupsOnly, which keep NextDue in step.
        /// </summary>
        public bool BackupAutomatically { get; protected set; }

        public TimeSpan? BackupEvery { get; protected set; }

        public TimeSpan? StartingFrom { get; protected set; }

        public DateTimeOffset? NextDue { get; protected set; }
        
        public RetentionPeriod Retention { get; set; }

        /// <summary>
        /// True if a backup should be taken now.
        /// </summary>
        /// <param name="now">Effectively, the current server time.</param>
        public bool IsOverdue(DateTimeOffset now)
        {
            if (!BackupAutomatically)
            {
                throw new InvalidOperationException("Automatic backups are not enabled.");
            }

            // NextDue is set whenever automatic backups are turned on, so Value is present here.
            return NextDue.Value <= now;
        }

        public void AutomaticBackupSchedule(DateTimeOffset now, TimeSpan starting, TimeSpan repeat)
        {
            BackupAutomatically = true;
            StartingFrom = starting;
            BackupEvery = repeat;

            // Works out NextDue at once, so IsOverdue can be called straight after.
            Next(now);
        }

        public void ManualBackupsOnly()
        {
            BackupAutomatically = false;
            NextDue = null;
        }

        /// <summary>
        /// Advance the time of the next backup.
        /// </summary>
        /// <param name="now">Effectively, the current time.</param>
        public void Next(DateTimeOffset now)
        {
            if (!BackupAutomatically)
            {
                throw new InvalidOperationException("Automatic backups are not enabled.");
            }

            // Find the first backup time that hasn't already happened.
            var next = now.ToLocalTime().Date.Add(StartingFrom.Value);
            // A zero BackupEvery would never move on, so repeat must be positive.
            while (next < now)
            {
                next += BackupEvery.Value;
            }

            NextDue = next;
        }
    }
}
