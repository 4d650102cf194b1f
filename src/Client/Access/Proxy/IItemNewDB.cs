namespace PELDEBEX.Client.Access.Proxy
{
    using System;
    using ServerCluster.Common;

    /// <summary>
    /// The server's state of items for each user.
    /// </summary>
    public interface IItemNewDB
    {
        /// <summary>
        /// Reads the user's state of the item.
        /// </summary>
        ItemNew Read(ItemType itemType, Guid itemId, Guid userId);

        /// <summary>
        /// Stores the user's state of the item.
        /// </summary>
        void Update(ItemNew itemNew);

        /// <summary>
        /// Deletes the item for the user.
        /// </summary>
        void Delete(ItemType itemType, Guid itemId, Guid userId);
    }
}
