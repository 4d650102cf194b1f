namespace PELDEBEX.ServerCluster.Common
{
    /// <summary>
    /// The direction of an item as the user sees it.
    /// </summary>
    public enum ItemDirection
    {
        Incoming,
        Outgoing
    }
}
