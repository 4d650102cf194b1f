// Stand-ins for the host's other modules that the log panel sends actions to (business panel, phone action,
// line manager): each takes its one action and shows what it got.
using System;
using System.Linq;
using System.Windows.Forms;

using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.Framework.Phone.Action.EventArgs;

namespace PELDEBEX.Client.StandIns
{
    /// <summary>
    /// A module that takes one action and shows what it got.
    /// </summary>
    public abstract class StandInModule:BaseUserControl
    {
        private readonly Label m_lblAction = new Label {AutoSize = true};
        private readonly string m_key;

        protected StandInModule(string key) {
            m_key = key;
            AutoSize = true;
            Controls.Add(m_lblAction);
        }

        public override string Text {
            get { return m_lblAction.Text; }
            set { m_lblAction.Text = value; }
        }

        public override EventArgs PerformAction(string key, object sender, EventArgs e) {
            if(key != m_key)
                return base.PerformAction(key, sender, e);
            Text = Describe(e);
            return null;
        }

        protected abstract string Describe(EventArgs e);
    }

    [Module("Main.BusinessPanel.Modules.ctrlBusinessPanel")]
    public sealed class ctrlBusinessPanel:StandInModule
    {
        public ctrlBusinessPanel() : base("Main.BusinessPanel.SupportedKeys.SelectItems") {
        }

        protected override string Describe(EventArgs e) {
            var args = (SelectItemsArgs)e;
            return "Business panel selects " + args.EntityType + ": " + string.Join(", ", args.Items.Select(item => item.Name));
        }
    }

    [Module("Phone.Action.Modules.PhoneAction")]
    public sealed class PhoneAction:StandInModule
    {
        public PhoneAction() : base("Phone.Action.SupportedKeys.Associate") {
        }

        protected override string Describe(EventArgs e) {
            var args = (AssociateEventArgs)e;
            return "Phone action associates " + string.Join(", ", args.Items.Select(item => item.Phone.CallerNumber))
                + " for " + args.User.Name;
        }
    }

    [Module("Phone.LineManager.Modules.LineManager")]
    public sealed class LineManager:StandInModule
    {
        public LineManager() : base("Phone.LineManager.SupportedKeys.DialerLoad") {
        }

        protected override string Describe(EventArgs e) {
            return "Line manager shows the dialer";
        }
    }
}
