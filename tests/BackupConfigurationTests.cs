/*
 * Exercises the backup schedule of BackupConfiguration. By default a backup is due every four
 * hours counted from midnight, and retention keeps every backup. The tests also cover a custom
 * schedule and switching to manual backups only. After that switch there is no due time, and both
 * the overdue check and advancing the schedule throw.
 */
using System;
using Octopus.Platform.Documents.Model.Backup;
using Xunit;

namespace Documents.Model.Tests
{
    public class BackupConfigurationTests
    {
        /// <summary>
        /// Local midnight, on a day with no daylight-saving change.
        /// </summary>
        static readonly DateTimeOffset Midnight = new DateTimeOffset(new DateTime(2026, 6, 1));

        [Fact]
        public void DefaultScheduleRunsEveryFourHoursFromMidnightAndKeepsEverything()
        {
            // Created at 05:30, so the next four-hour slot counted from midnight is 08:00.
            var backup = new BackupConfiguration(Midnight.AddHours(5.5));

            Assert.Equal(Midnight.AddHours(8), backup.NextDue.Value);
            Assert.False(backup.IsOverdue(Midnight.AddHours(7)));
            // A backup that is due at exactly 08:00 already counts as overdue at 08:00.
            Assert.True(backup.IsOverdue(Midnight.AddHours(8)));

            // Advancing at 08:30 moves to the next slot, 12:00, not to 08:30 plus four hours.
            backup.Next(Midnight.AddHours(8.5));
            Assert.Equal(Midnight.AddHours(12), backup.NextDue.Value);
            Assert.True(backup.Retention.ShouldKeepForever);
        }

        [Fact]
        public void ScheduleStartsFromTheGivenTimeAndTakesASlotThatIsNow()
        {
            var backup = new BackupConfiguration(Midnight);

            backup.AutomaticBackupSchedule(Midnight.AddHours(13.5), TimeSpan.FromHours(1.5), TimeSpan.FromHours(6));

            // 13:30 itself is the next due time; 1.5 hours plus two 6-hour steps also comes to
            // 13.5 hours.
            Assert.Equal(Midnight.AddHours(13.5), backup.NextDue.Value);
            Assert.True(backup.IsOverdue(Midnight.AddHours(13.5)));
        }

        [Fact]
        public void ManualBackupsOnlyClearsTheSchedule()
        {
            var backup = new BackupConfiguration(Midnight);

            backup.ManualBackupsOnly();

            Assert.False(backup.BackupAutomatically);
            Assert.Null(backup.NextDue);
            Assert.Throws<InvalidOperationException>(() => backup.IsOverdue(Midnight));
            Assert.Throws<InvalidOperationException>(() => backup.Next(Midnight));
        }
    }
}
