/*
 * The states of a call. Format.getDescription returns each value's Description text, and the
 * phone-line viewer shows that text as the call's status.
 */
namespace PELDEBEX.ServerCluster.Phone
{
    using System.ComponentModel;

    /// <summary>
    /// The state of a call.
    /// </summary>
    public enum CallState
    {
        [Description("Ringing")]
        Ringing,
        [Description("Connected")]
        Connected,
        [Description("Completed")]
        Completed,
        [Description("Missed")]
        Missed,
        [Description("Busy")]
        Busy,
        [Description("Voicemail")]
        Voicemail
    }
}
