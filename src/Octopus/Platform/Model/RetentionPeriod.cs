namespace Octopus.Platform.Model
{
    /// <summary>
    /// How long backups are kept.
    /// </summary>
    public class RetentionPeriod
    {
        public bool ShouldKeepForever { get; private set; }

        public static RetentionPeriod KeepForever()
        {
            return new RetentionPeriod { ShouldKeepForever = true };
        }
    }
}
