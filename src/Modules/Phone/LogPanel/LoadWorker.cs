namespace PELDEBEX.Client.Phone.LogPanel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Access.Proxy;
    using Framework.Phone.Action.EventArgs;
    using Library.BaseTreeList;
    using ServerCluster.Common;
    using ServerCluster.Phone;
    using Global = PELDEBEX.Client.Global.Global;

    public class LoadWorker : Library.BaseWorker.LoadWorker<NewPhoneEventArgs>
    {
        private readonly IPhoneDB m_itemDB;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadWorker"/> class. 
        /// </summary>
        public LoadWorker(ITreeListHost<NewPhoneEventArgs> host, IPhoneDB itemDB)
        {
            Host = host;
            m_itemDB = itemDB;
            m_itemType = ItemType.PHONE;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadWorker"/> class. 
        /// </summary>
        public LoadWorker(ITreeListHost<NewPhoneEventArgs> host)
            : this(host, ServerProvider.Server.PhoneDB)
        {           
        }

        /// <summary>
        /// Reads the DB.
        /// </summary>
        /// <param name="fromTimestamp">From timestamp.</param>
        /// <returns></returns>
        protected override IList<NewPhoneEventArgs> LoadDB(DateTime fromTimestamp)
        {   
            // The read is scoped to Global.LoginUserId, and fromTimestamp is passed through
            // unchanged.
            IList<PhoneUser> items = m_itemDB.ReadAll(Global.LoginUserId, fromTimestamp);
            // ToList runs GetArgs for every item now instead of on each enumeration, so each row
            // yields one NewPhoneEventArgs; an empty read gives an empty list.
            return items.Select(GetArgs).ToList();
        }

        /// <summary>
        /// Gets the args.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public NewPhoneEventArgs GetArgs(PhoneUser item)
        {
            // The fifth argument is true for any RecordingId other than Guid.Empty, so an item
            // with an empty recording id gives false.
            return new NewPhoneEventArgs(new Phone(item), item.ItemNewDirection,
                                         item.ItemNewIsKnown, item.ItemNewIsRead,
                                         item.RecordingId != Guid.Empty, item.ItemNewTimestamp);
        }        
    }
}
