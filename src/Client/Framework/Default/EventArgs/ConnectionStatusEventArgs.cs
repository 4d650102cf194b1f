namespace PELDEBEX.Client.Framework.Default.EventArgs
{
    using Library.FormLibrary;
    using Types;

    /// <summary>
    /// The connection's new state, with the progress form of a reconnection.
    /// </summary>
    public class ConnectionStatusEventArgs : System.EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionStatusEventArgs"/> class.
        /// </summary>
        public ConnectionStatusEventArgs(ConnectionStatus connected, frmProgress frmProgress)
        {
            Connected = connected;
            FrmProgress = frmProgress;
        }

        public ConnectionStatus Connected { get; private set; }

        public frmProgress FrmProgress { get; private set; }
    }
}
