namespace PELDEBEX.Client.Framework.Default.EventArgs
{
    using ServerCluster.Common;

    /// <summary>
    /// The number of unread items of a type.
    /// </summary>
    public class ItemCountEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ItemCountEventArgs"/> class.
        /// </summary>
        public ItemCountEventArgs(ItemType itemType, int count)
        {
            ItemType = itemType;
            Count = count;
        }

        public ItemType ItemType { get; private set; }

        public int Count { get; private set; }
    }
}
