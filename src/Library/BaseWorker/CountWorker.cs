namespace PELDEBEX.Library.BaseWorker
{
    using System;
    using System.Linq;
    using BaseTreeList;
    using Client.Framework;
    using Client.Framework.Default.EventArgs;
    using ServerCluster.Common;

    /// <summary>
    /// Announces the number of unread items of a tree list, as Default.EventKeys.ItemCount, whenever its items change.
    /// </summary>
    public class CountWorker<T> where T : class, ITreeListArgs
    {
        private readonly ItemType m_itemType;
        private readonly ctrlBaseTreeList<T> m_treeList;

        /// <summary>
        /// Initializes a new instance of the <see cref="CountWorker{T}"/> class.
        /// </summary>
        public CountWorker(ItemType itemType, ctrlBaseTreeList<T> treeList)
        {
            m_itemType = itemType;
            m_treeList = treeList;
            m_treeList.ArgsChanged += delegate { ResetCount(); };
        }

        /// <summary>
        /// Counts the unread items and announces the number.
        /// </summary>
        public void ResetCount()
        {
            var count = m_treeList.Args.Count(args => !args.IsRead);
            ModuleInfoCollection.DefaultModule.RaiseEvent("Default.EventKeys.ItemCount", m_treeList,
                new ItemCountEventArgs(m_itemType, count));
        }
    }
}
