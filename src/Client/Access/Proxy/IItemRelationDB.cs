namespace PELDEBEX.Client.Access.Proxy
{
    using System;
    using System.Collections.Generic;
    using ServerCluster.Common;

    /// <summary>
    /// The server's relations between entities and items.
    /// </summary>
    public interface IItemRelationDB
    {
        /// <summary>
        /// Lists the relations of the item.
        /// </summary>
        IList<ItemRelation> ListAll(ItemType itemType, Guid itemId);
    }
}
