namespace PELDEBEX.Client.Phone.LogPanel
{
    using Framework.Phone.Action.EventArgs;
    using Library.BaseTreeList;
    using ServerCluster.Common;

    public class RemoveWorker : Library.BaseWorker.RemoveWorker<NewPhoneEventArgs>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveWorker" /> class. 
        /// </summary>
        public RemoveWorker(ctrlBaseTreeList<NewPhoneEventArgs> treeList)
        {
            m_treeList = treeList;
            m_itemType = ItemType.PHONE;
        }
    }
}
