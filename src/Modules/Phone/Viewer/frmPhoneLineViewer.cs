/*
 * A window that holds one phone-line viewer filling its client area and forwards every action to
 * it, so the same keys load or clear the call shown. ShowUI opens the window over the owner,
 * either modally or not.
 */
using System;
using System.Windows.Forms;

using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;

namespace PELDEBEX.Client.Phone.Viewer
{
    /// <summary>
    /// A window that shows one call.
    /// </summary>
    [Module("Phone.Viewer.Modules.frmPhoneLineViewer")]
    public class frmPhoneLineViewer:Form,IModule
    {
        private readonly ctrlPhoneLineViewer m_ctrlViewer = new ctrlPhoneLineViewer {Dock = DockStyle.Fill};

        public frmPhoneLineViewer() {
            Controls.Add(m_ctrlViewer);
            ClientSize = new System.Drawing.Size(360, 140);
        }

        public EventArgs PerformAction(string key, object sender, EventArgs e) {
            return m_ctrlViewer.PerformAction(key, sender, e);
        }

        /// <summary>
        /// ShowDialog blocks until the window closes, while Show returns at once and leaves the
        /// window open.
        /// </summary>
        public void ShowUI(bool modal, IWin32Window owner) {
            if(modal)
                ShowDialog(owner);
            else
                Show(owner);
        }
    }
}
