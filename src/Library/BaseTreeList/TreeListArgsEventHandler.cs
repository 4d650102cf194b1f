namespace PELDEBEX.Library.BaseTreeList
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Handles keys and highlighting on items of a tree list.
    /// </summary>
    public delegate void TreeListArgsEventHandler<T>(object sender, IList<T> objects, KeyEventArgs e);
}
