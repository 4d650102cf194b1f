namespace PELDEBEX.Library.CommonLibrary
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Formats values for display.
    /// </summary>
    public static class Format
    {
        /// <summary>
        /// Formats a duration as h:mm:ss, or m:ss under an hour.
        /// </summary>
        public static string formatDuration(TimeSpan duration)
        {
            return duration.TotalHours >= 1
                ? string.Format("{0}:{1:00}:{2:00}", (int)duration.TotalHours, duration.Minutes, duration.Seconds)
                : string.Format("{0}:{1:00}", duration.Minutes, duration.Seconds);
        }

        /// <summary>
        /// Gets the description of an enum value, or its name where it has none.
        /// </summary>
        public static string getDescription(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attributes = field == null ? new object[0] : field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? ((DescriptionAttribute)attributes[0]).Description : value.ToString();
        }
    }
}
