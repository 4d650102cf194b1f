namespace PELDEBEX.ServerCluster.License
{
    /// <summary>
    /// The licensed features of the client.
    /// </summary>
    public enum ClientFeatureType
    {
        /// <summary>
        /// The only licensed feature this enum defines.
        /// </summary>
        Comments
    }
}
