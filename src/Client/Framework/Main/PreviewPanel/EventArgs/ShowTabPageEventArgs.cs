namespace PELDEBEX.Client.Framework.Main.PreviewPanel.EventArgs
{
    using NewItemPanel;

    /// <summary>
    /// The tab page that the preview panel was created for.
    /// </summary>
    public class ShowTabPageEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShowTabPageEventArgs"/> class.
        /// </summary>
        public ShowTabPageEventArgs(TabPage type)
        {
            Type = type;
        }

        public TabPage Type { get; private set; }
    }
}
