using System;

namespace Octopus.Platform.Util
{
    public static class DateTimeOffsetExtensions
    {
        /// <summary>
        /// E.g. "Sunday, 13 December 2026 2:05 PM +00:00", in the current culture.
        /// </summary>
        public static string NormalFormatDateAndTime(this DateTimeOffset value)
        {
            return value.ToString("dddd, d MMMM yyyy h:mm tt zzz");
        }
    }
}
