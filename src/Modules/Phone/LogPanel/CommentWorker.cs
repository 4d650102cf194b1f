namespace PELDEBEX.Client.Phone.LogPanel
{
    using Access.Proxy;
    using Framework.Phone.Action.EventArgs;
    using Library.BaseTreeList;
    using ServerCluster.Common;

    public class CommentWorker : Library.BaseWorker.CommentWorker<NewPhoneEventArgs>
    {
        /// <summary>
        /// Set once in the constructor; the single-argument constructor takes it from
        /// ServerProvider.Server.PhoneDB.
        /// </summary>
        private readonly IPhoneDB m_itemDB;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommentWorker" /> class. 
        /// </summary>
        /// <param name="treeList">The list ctrl.</param>
        public CommentWorker(ctrlBaseTreeList<NewPhoneEventArgs> treeList)
            : this(treeList, ServerProvider.Server.PhoneDB)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommentWorker" /> class. 
        /// </summary>
        public CommentWorker(ctrlBaseTreeList<NewPhoneEventArgs> treeList, IPhoneDB itemDB)
        {
            m_treeList = treeList;
            m_itemDB = itemDB;
            // m_treeList and m_itemType are fields of the base worker; this worker marks its items
            // as phones.
            m_itemType = ItemType.PHONE;
        }

        #region CommentWorker<NewPhoneEventArgs> Members

        /// <summary>
        /// Updates the specified arguments.
        /// </summary>
        /// <param name="args">The args.</param>
        /// <param name="itemNew">The item new.</param>
        /// <returns></returns>
        protected override NewPhoneEventArgs Update(NewPhoneEventArgs args, ItemNew itemNew)
        {
            /* in this case we have to extend the base class
             * as we do not hold the item itself as a property
             * but as a reference to the item. */
            args.Phone = m_itemDB.Update(args.Phone, itemNew);
            // The same args instance is returned after its Phone was replaced, so a caller still
            // holding args sees the updated phone.
            return args;
        }
        #endregion
    }
}
