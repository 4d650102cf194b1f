namespace PELDEBEX.Library.BaseTreeList
{
    using System.Data;

    /// <summary>
    /// The control that fills a tree list: its table, rows, columns and filter.
    /// </summary>
    public interface ITreeListHost<T> where T : class, ITreeListArgs
    {
        ctrlBaseTreeList<T> TreeList { get; }

        /// <summary>
        /// Loads the items into the tree list.
        /// </summary>
        void InitArgs();

        /// <summary>
        /// Sets the view up once the items are loaded.
        /// </summary>
        void AfterInit();

        /// <summary>
        /// Fills the row from the item; false leaves the item out.
        /// </summary>
        bool GetDataRow(T args, DataRow row);

        DataTable GetDataTable();

        void CustomizeColumns();

        /// <summary>
        /// Determines whether the view shows the item.
        /// </summary>
        bool IsArgsVisible(T args);

        /// <summary>
        /// Determines whether the user may filter the list.
        /// </summary>
        bool IsFilteringAllowed();
    }
}
