namespace PELDEBEX.Library.BaseWorker
{
    using System;
    using System.Collections.Generic;
    using BaseTreeList;
    using Client.Access.Proxy;
    using Client.Framework;
    using Client.Framework.Default.EventArgs;
    using Client.Framework.Default.Types;
    using ServerCluster.Common;
    using Global = PELDEBEX.Client.Global.Global;

    /// <summary>
    /// Stores the read state of items on the server and tells the other listeners.
    /// </summary>
    public abstract class MarkReadWorker<T> where T : class, ITreeListArgs
    {
        protected ctrlBaseTreeList<T> m_treeList;
        protected ItemType m_itemType;

        /// <summary>
        /// Stores the items' read state for the logged-in user and raises ItemUpdated (IsRead) with the list as sender.
        /// </summary>
        public void Run(IList<T> args)
        {
            var itemNewDB = ServerProvider.Server.ItemNewDB;
            foreach (var item in args)
            {
                var itemNew = itemNewDB.Read(m_itemType, new Guid(item.UID), Global.LoginUserId);
                itemNew.IsRead = item.IsRead;
                itemNewDB.Update(itemNew);
            }
            ModuleInfoCollection.DefaultModule.RaiseEvent("Default.EventKeys.ItemUpdated", m_treeList,
                new ItemUpdatedEventArgs<T>(ItemUpdatedType.IsRead, args));
        }
    }
}
