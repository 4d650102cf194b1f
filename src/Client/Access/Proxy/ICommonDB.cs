namespace PELDEBEX.Client.Access.Proxy
{
    using ServerCluster.Common;

    /// <summary>
    /// The server's business entities.
    /// </summary>
    public interface ICommonDB
    {
        EntityItem Read(EntityBase entity);
    }
}
