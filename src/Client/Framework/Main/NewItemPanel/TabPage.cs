namespace PELDEBEX.Client.Framework.Main.NewItemPanel
{
    /// <summary>
    /// The tab pages of the new item panel.
    /// </summary>
    public enum TabPage
    {
        MailItems,
        CallItems
    }
}
