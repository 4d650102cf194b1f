/*
 * Builds and runs the client's main window. Main passes the first command-line argument, the data
 * file, to CreateMainForm. CreateMainForm sets the shared server and logged-in user, creates each
 * module by its registered name and lays out the window: call log on the left, preview on the
 * right, and a status line at the bottom. The unread label is driven by a handler on the default
 * module's ItemCount event, which is removed when the form is disposed.
 */
using System;
using System.Windows.Forms;

using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Default.EventArgs;
using PELDEBEX.ServerCluster;

namespace PELDEBEX.Example
{
    /// <summary>
    /// The host's part: connects to the server of the data file, logs in as its first user and shows the
    /// main form with the call log, the preview panel and a status line.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args) {
            Application.EnableVisualStyles();
            // With no argument, args[0] throws before any form exists.
            Application.Run(CreateMainForm(args[0]));
        }

        public static Form CreateMainForm(string dataFile) {
            var server = new StubServer(dataFile);
            // Set before any module is created, since CommonDB and UserDB.CurrentUser read through
            // ServerProvider.Server and LoginUserId. Users[0] throws if the data has no users.
            ServerProvider.Server = server;
            Client.Global.Global.LoginUserId = server.Data.Users[0].Id;
            Client.Global.Global.IsFinishedLoading = false;

            var form = new Form {Text = "PELDEBEX - " + server.Data.Users[0].Name, ClientSize = new System.Drawing.Size(960, 480)};
            Client.Global.Global.FrmMain = form;
            var modules = ModuleInfoCollection.InstanceOf();
            var split = new SplitContainer {Dock = DockStyle.Fill, SplitterDistance = 600};
            // The indexer throws KeyNotFoundException when no loaded type carries that
            // ModuleAttribute name. CreateModule also lists the instance until the control is
            // disposed.
            var logPanel = (Control)modules["Phone.LogPanel.Modules.ctrlPhoneLineLog"].CreateModule(form);
            var previewPanel = (Control)modules["Phone.Viewer.Modules.ctrlPhoneLineViewer"].CreateModule(form);
            logPanel.Dock = previewPanel.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(logPanel);
            split.Panel2.Controls.Add(previewPanel);

            var statusLine = new FlowLayoutPanel {Dock = DockStyle.Bottom, Height = 24};
            var lblUnread = new Label {AutoSize = true};
            statusLine.Controls.Add(lblUnread);
            var btnDialer = new Button {Text = "Dialer", AutoSize = true};
            btnDialer.Click += delegate { ((Client.Phone.LogPanel.ctrlPhoneLineLog)logPanel).PhoneCenter(); };
            statusLine.Controls.Add(btnDialer);
            foreach(var module in new[] {"Main.BusinessPanel.Modules.ctrlBusinessPanel", "Phone.Action.Modules.PhoneAction", "Phone.LineManager.Modules.LineManager"})
                statusLine.Controls.Add((Control)modules[module].CreateModule(form));
            // For example, an ItemCount raised with Count 3 shows "3 unread".
            ModuleEventHandler showCount = (key, sender, e) => {
                lblUnread.Text = ((ItemCountEventArgs)e).Count + " unread";
                return null;
            };
            ModuleInfoCollection.DefaultModule.AddSupportedEvent("Default.EventKeys.ItemCount", showCount);
            // Events keeps handlers in a static dictionary. Without this removal, the handler and
            // its captured label would outlive the form and still be called.
            form.Disposed += delegate { ModuleInfoCollection.DefaultModule.RemoveSupportedEvent("Default.EventKeys.ItemCount", showCount); };

            form.Controls.Add(split);
            // WinForms docks the last added control first, so the status line takes the bottom
            // strip before the split fills the rest.
            form.Controls.Add(statusLine);
            form.Shown += delegate { Client.Global.Global.IsFinishedLoading = true; };
            return form;
        }
    }
}
