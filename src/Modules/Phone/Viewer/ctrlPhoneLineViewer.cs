/*
 * A control that shows one call as text in a single label. The load key fills the label with
 * localized lines for caller, dialled party, local start time, duration and state. The reset key
 * blanks the label, and any other key goes to the base control.
 */
using System;
using System.Windows.Forms;

using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Phone.Action.EventArgs;
using PELDEBEX.Client.Language;
using PELDEBEX.Library.CommonLibrary;

namespace PELDEBEX.Client.Phone.Viewer
{
    /// <summary>
    /// Shows one call: Load shows the call sent, Rset clears the view.
    /// </summary>
    [Module("Phone.Viewer.Modules.ctrlPhoneLineViewer")]
    public class ctrlPhoneLineViewer:BaseUserControl
    {
        private readonly Label m_lblCall = new Label {Dock = DockStyle.Fill, Padding = new Padding(8)};

        public ctrlPhoneLineViewer() {
            Controls.Add(m_lblCall);
        }

        /// <summary>
        /// Handled keys return null. For the load key, e must be a NewPhoneEventArgs, or the cast
        /// throws.
        /// </summary>
        public override EventArgs PerformAction(string key, object sender, EventArgs e) {
            if(key == "Phone.Viewer.SupportedKeys.Load")
                ShowCall((NewPhoneEventArgs)e);
            else if(key == "Phone.Viewer.SupportedKeys.Rset")
                m_lblCall.Text = string.Empty;
            else
                return base.PerformAction(key, sender, e);
            return null;
        }

        private void ShowCall(NewPhoneEventArgs args) {
            var phone = args.Phone;
            // Duration is in seconds: 3725 is one hour or more, so it shows as "1:02:05", while 65
            // shows as "1:05". The start time is shown in local time in the culture's short date
            // and time form, and the state by its Description text.
            m_lblCall.Text = string.Format("{0}: {1} {2}\r\n{3}: {4} {5}\r\n{6}: {7:g}\r\n{8}: {9}\r\n{10}: {11}",
                LanguageService.GetString("Common.Column.From"), phone.CallerName, phone.CallerNumber,
                LanguageService.GetString("Common.Column.To"), phone.DialName, phone.DialNumber,
                LanguageService.GetString("Common.Entity.StartTime"), phone.StartTime.ToLocalTime(),
                LanguageService.GetString("Common.Entity.Duration"), Format.formatDuration(TimeSpan.FromSeconds(phone.Duration)),
                LanguageService.GetString("Common.Column.Status"), Format.getDescription(phone.CallState));
        }
    }
}
