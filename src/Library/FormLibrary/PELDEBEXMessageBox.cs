namespace PELDEBEX.Library.FormLibrary
{
    using System.Windows.Forms;

    /// <summary>
    /// The client's message box.
    /// </summary>
    public static class PELDEBEXMessageBox
    {
        /// <summary>
        /// Shows a message.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text, Application.ProductName);
        }

        /// <summary>
        /// Shows a message over the owner and returns the button chosen.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons,
                                        MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
