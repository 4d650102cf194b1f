namespace PELDEBEX.Library.BaseWorker
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using BaseTreeList;
    using Client.Access.Proxy;
    using Client.Framework;
    using Client.Framework.Default.EventArgs;
    using Client.Framework.Default.Types;
    using FormLibrary;
    using ServerCluster.Common;
    using Global = PELDEBEX.Client.Global.Global;

    /// <summary>
    /// Edits the logged-in user's comment on an item and stores it on the server.
    /// </summary>
    public abstract class CommentWorker<T> where T : class, ITreeListArgs
    {
        protected ctrlBaseTreeList<T> m_treeList;
        protected ItemType m_itemType;

        /// <summary>
        /// Stores the item's state with its comment and returns the item as it stands now.
        /// </summary>
        protected abstract T Update(T args, ItemNew itemNew);

        /// <summary>
        /// Shows the comment of the first item in a dialog over the owner; on OK stores it.
        /// </summary>
        /// <param name="args">The selected items.</param>
        /// <param name="refreshList">Whether the item's row shows the stored comment.</param>
        /// <param name="notify">Whether ItemUpdated (Comment) is raised with the list as sender.</param>
        /// <param name="owner">The form the dialog opens over.</param>
        public void Run(IList<T> args, bool refreshList, bool notify, Form owner)
        {
            var item = args[0];
            var itemNew = ServerProvider.Server.ItemNewDB.Read(m_itemType, new Guid(item.UID), Global.LoginUserId);
            using (var dialog = new frmComment(itemNew.Comment))
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK)
                    return;
                itemNew.Comment = dialog.Comment;
            }
            if (itemNew.CommentId == Guid.Empty)
                itemNew.CommentId = Guid.NewGuid();
            item = Update(item, itemNew);
            if (refreshList)
                m_treeList.UpdateArgs(item, false, true);
            if (notify)
                ModuleInfoCollection.DefaultModule.RaiseEvent("Default.EventKeys.ItemUpdated", m_treeList,
                    new ItemUpdatedEventArgs<T>(ItemUpdatedType.Comment, new List<T> { item }));
        }
    }
}
