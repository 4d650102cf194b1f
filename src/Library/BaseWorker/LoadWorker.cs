namespace PELDEBEX.Library.BaseWorker
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;
    using BaseTreeList;
    using log4net;
    using ServerCluster.Common;

    /// <summary>
    /// Loads the items of a tree list's host from the server.
    /// </summary>
    public abstract class LoadWorker<T> where T : class, ITreeListArgs
    {
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        protected ItemType m_itemType;
        private DateTime m_lastLoad = DateTime.MinValue;

        /// <summary>
        /// Gets or sets the host whose tree list is loaded.
        /// </summary>
        public ITreeListHost<T> Host { get; protected set; }

        /// <summary>
        /// Reads the items changed since the timestamp from the server.
        /// </summary>
        protected abstract IList<T> LoadDB(DateTime fromTimestamp);

        /// <summary>
        /// Loads the items into the host's tree list.
        /// </summary>
        /// <param name="afterInit">Whether the host sets its view up afterwards.</param>
        /// <param name="showWait">Whether the owner shows the wait cursor meanwhile.</param>
        /// <param name="append">Whether the items changed since the last load are added to those listed,
        /// instead of all items replacing them.</param>
        /// <param name="owner">The form that waits.</param>
        public void Run(bool afterInit, bool showWait, bool append, Form owner)
        {
            m_logger.DebugFormat("Loading '{0}' items...", m_itemType);
            var cursor = owner == null ? null : owner.Cursor;
            if (showWait && owner != null)
                owner.Cursor = Cursors.WaitCursor;
            try
            {
                var started = DateTime.UtcNow;
                var items = LoadDB(append ? m_lastLoad : DateTime.MinValue);
                m_lastLoad = started;
                Host.TreeList.SetArgs(items, append);
                if (afterInit)
                    Host.AfterInit();
            }
            finally
            {
                if (owner != null)
                    owner.Cursor = cursor;
            }
        }
    }
}
