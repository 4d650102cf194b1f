namespace PELDEBEX.ServerCluster.Recording
{
    /// <summary>
    /// The kinds of recordings.
    /// </summary>
    public enum RecordingType
    {
        PhoneCall,
        Voicemail
    }
}
