namespace PELDEBEX.ServerCluster.Common
{
    using System;

    /// <summary>
    /// The state of one item for one user: direction, known, read, timestamp and comment.
    /// </summary>
    [Serializable]
    public class ItemNew
    {
        public ItemType ItemType { get; set; }

        public Guid ItemId { get; set; }

        public Guid UserId { get; set; }

        public ItemDirection Direction { get; set; }

        public bool IsKnown { get; set; }

        public bool IsRead { get; set; }

        public DateTime Timestamp { get; set; }

        public Guid CommentId { get; set; }

        public string Comment { get; set; }
    }
}
