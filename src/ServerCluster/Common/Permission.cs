namespace PELDEBEX.ServerCluster.Common
{
    /// <summary>
    /// The permissions a user may hold.
    /// </summary>
    public enum Permission
    {
        AllowDeleteItems
    }
}
