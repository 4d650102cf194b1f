namespace PELDEBEX.Library.FormLibrary
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Helpers for forms.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Places the form at the centre of the owner.
        /// </summary>
        public static void centerFormStartPosition(Form form, Form owner)
        {
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(owner.Left + (owner.Width - form.Width) / 2,
                                      owner.Top + (owner.Height - form.Height) / 2);
        }
    }
}
