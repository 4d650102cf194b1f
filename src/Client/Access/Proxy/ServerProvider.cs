namespace PELDEBEX.Client.Access.Proxy
{
    /// <summary>
    /// Holds the server the client is connected to.
    /// </summary>
    public static class ServerProvider
    {
        public static IClientImpl Server { get; set; }
    }
}
