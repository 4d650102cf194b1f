namespace PELDEBEX.Library.BaseTreeList
{
    using System;

    /// <summary>
    /// An item that a tree list shows and the workers handle.
    /// </summary>
    public interface ITreeListArgs
    {
        /// <summary>
        /// Gets the unique id of the item, its id as text.
        /// </summary>
        string UID { get; }

        bool IsRead { get; set; }

        Guid CommentId { get; set; }
    }
}
