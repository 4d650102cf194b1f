namespace PELDEBEX.ServerCluster.Common
{
    /// <summary>
    /// The kinds of items the server keeps.
    /// </summary>
    public enum ItemType
    {
        PHONE,
        Call
    }
}
