namespace PELDEBEX.Library.BaseWorker
{
    using System;
    using System.Collections.Generic;
    using BaseTreeList;
    using Client.Access.Proxy;
    using ServerCluster.Common;
    using Global = PELDEBEX.Client.Global.Global;

    /// <summary>
    /// Deletes items on the server and from the tree list.
    /// </summary>
    public abstract class RemoveWorker<T> where T : class, ITreeListArgs
    {
        protected ctrlBaseTreeList<T> m_treeList;
        protected ItemType m_itemType;

        /// <summary>
        /// Deletes the items for the logged-in user and removes them from the list.
        /// </summary>
        public void Run(IList<T> args)
        {
            foreach (var item in args)
                ServerProvider.Server.ItemNewDB.Delete(m_itemType, new Guid(item.UID), Global.LoginUserId);
            m_treeList.RemoveArgs(args);
        }
    }
}
