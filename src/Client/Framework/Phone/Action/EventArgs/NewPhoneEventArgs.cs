namespace PELDEBEX.Client.Framework.Phone.Action.EventArgs
{
    using System;
    using Library.BaseTreeList;
    using ServerCluster.Common;

    /// <summary>
    /// A call with the logged-in user's state of it.
    /// </summary>
    [Serializable]
    public class NewPhoneEventArgs : System.EventArgs, ITreeListArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewPhoneEventArgs"/> class.
        /// </summary>
        public NewPhoneEventArgs(ServerCluster.Phone.Phone phone, ItemDirection itemDirection, bool isKnown,
                                 bool isRead, bool ifRecord)
            : this(phone, itemDirection, isKnown, isRead, ifRecord, DateTime.UtcNow)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NewPhoneEventArgs"/> class.
        /// </summary>
        public NewPhoneEventArgs(ServerCluster.Phone.Phone phone, ItemDirection itemDirection, bool isKnown,
                                 bool isRead, bool ifRecord, DateTime timestamp)
        {
            Phone = phone;
            ItemDirection = itemDirection;
            IsKnown = isKnown;
            IsRead = isRead;
            IfRecord = ifRecord;
            Timestamp = timestamp;
            ImageIndex = -1;
        }

        public ServerCluster.Phone.Phone Phone { get; set; }

        public ItemDirection ItemDirection { get; set; }

        public bool IsKnown { get; set; }

        public bool IsRead { get; set; }

        /// <summary>
        /// Gets or sets whether the call was recorded.
        /// </summary>
        public bool IfRecord { get; set; }

        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the path of the call's recording file.
        /// </summary>
        public string BinaryFilePath { get; set; }

        /// <summary>
        /// Gets or sets the index of the node image.
        /// </summary>
        public int ImageIndex { get; set; }

        /// <summary>
        /// Gets or sets the comment of the call, kept on the call itself.
        /// </summary>
        public Guid CommentId
        {
            get { return Phone.CommentId; }
            set { Phone.CommentId = value; }
        }

        public string UID
        {
            get { return Phone.Id.ToString(); }
        }

        /// <summary>
        /// Gets the id of the parent node: calls are not nested.
        /// </summary>
        public string ParentID
        {
            get { return string.Empty; }
        }
    }
}
