namespace PELDEBEX.Client.Framework.Default.Types
{
    /// <summary>
    /// The state of the connection to the server.
    /// </summary>
    public enum ConnectionStatus
    {
        Disconnected,
        Connecting,
        Complete
    }
}
