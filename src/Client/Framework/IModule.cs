namespace PELDEBEX.Client.Framework
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Handles an event or an action: its key, who sent it and its arguments.
    /// </summary>
    public delegate EventArgs ModuleEventHandler(string key, object sender, EventArgs e);

    /// <summary>
    /// A module that the client creates and sends actions to.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Performs the action of the key.
        /// </summary>
        EventArgs PerformAction(string key, object sender, EventArgs e);

        /// <summary>
        /// Shows the module, modal or not, over the owner.
        /// </summary>
        void ShowUI(bool modal, IWin32Window owner);
    }
}
