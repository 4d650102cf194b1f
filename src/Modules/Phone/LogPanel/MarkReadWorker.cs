namespace PELDEBEX.Client.Phone.LogPanel
{
    using Framework.Phone.Action.EventArgs;
    using Library.BaseTreeList;
    using ServerCluster.Common;

    public class MarkReadWorker : Library.BaseWorker.MarkReadWorker<NewPhoneEventArgs>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MarkReadWorker" /> class. 
        /// </summary>
        public MarkReadWorker(ctrlBaseTreeList<NewPhoneEventArgs> treeList)
        {
            m_treeList = treeList;
            m_itemType = ItemType.PHONE;
        }
    }
}
