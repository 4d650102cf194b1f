/*
 * A dialog for editing one comment: the constructor fills a multiline text box with the given text
 * and adds Cancel and OK buttons. After the dialog closes with OK, the caller reads the edited
 * text through Comment before the form is disposed.
 */
using System.Drawing;
using System.Windows.Forms;

using PELDEBEX.Client.Language;

namespace PELDEBEX.Library.FormLibrary
{
    /// <summary>
    /// Edits a comment.
    /// </summary>
    public class frmComment:Form
    {
        private readonly TextBox m_txtComment = new TextBox {Dock = DockStyle.Fill, Multiline = true};

        public frmComment(string comment) {
            var pnlButtons = new FlowLayoutPanel {Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32};
            var btnCancel = new Button {Text = LanguageService.GetString("Common.Button.Cancel"), DialogResult = DialogResult.Cancel};
            var btnOK = new Button {Text = LanguageService.GetString("Common.Button.OK"), DialogResult = DialogResult.OK};
            // The panel flows right to left, so Cancel, added first, sits at the right edge and OK
            // sits to its left.
            pnlButtons.Controls.AddRange(new Control[] {btnCancel, btnOK});
            // The text box is added before the panel, so the panel comes later in the collection
            // and is docked first at the bottom. The filling text box then takes only the space
            // that remains.
            Controls.Add(m_txtComment);
            Controls.Add(pnlButtons);
            Text = LanguageService.GetString("Common.Dialog.Comment");
            ClientSize = new Size(320, 160);
            StartPosition = FormStartPosition.CenterParent;
            // AcceptsReturn stays false on the multiline box, so Enter clicks OK instead of
            // starting a new line, and Escape clicks Cancel.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            m_txtComment.Text = comment;
        }

        public string Comment {
            get { return m_txtComment.Text; }
        }
    }
}
