using System;
using System.Windows.Forms;

namespace PELDEBEX.Client.Framework
{
    /// <summary>
    /// A module that is a control.
    /// </summary>
    public class BaseUserControl:UserControl,IModule
    {
        private bool m_painted;

        /// <summary>
        /// Occurs once, after the control or a control in it was first painted.
        /// </summary>
        public event EventHandler FullyPainted;

        public ModuleInfo ModuleInfo { get; set; }

        /// <summary>
        /// Registers the handlers of the module; the base hooks the paint of the control and the
        /// controls in it, for FullyPainted.
        /// </summary>
        public virtual void RegisterHandlers() {
            HookPaint(this);
        }

        public virtual EventArgs PerformAction(string key, object sender, EventArgs e) {
            throw new NotSupportedException(GetType().Name + " does not support " + key);
        }

        public virtual void ShowUI(bool modal, IWin32Window owner) {
            Show();
        }

        private void HookPaint(Control control) {
            control.Paint += control_Paint;
            foreach(Control child in control.Controls)
                HookPaint(child);
        }

        private void control_Paint(object sender, PaintEventArgs e) {
            if(m_painted)
                return;
            m_painted = true;
            if(FullyPainted != null)
                FullyPainted(this, EventArgs.Empty);
        }
    }
}
