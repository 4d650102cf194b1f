namespace PELDEBEX.Client.Access.Cache.Shared
{
    using Proxy;
    using ServerCluster.Common;

    /// <summary>
    /// The business entities as the client reads them.
    /// </summary>
    public static class CommonDB
    {
        /// <summary>
        /// Reads the entity item named by the entity.
        /// </summary>
        public static EntityItem GetEntityItem(EntityBase entity)
        {
            return ServerProvider.Server.CommonDB.Read(entity);
        }
    }
}
