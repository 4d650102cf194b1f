using System.Windows.Forms;

namespace PELDEBEX.Library.FormLibrary
{
    /// <summary>
    /// Shows the steps of a long task.
    /// </summary>
    public class frmProgress:Form
    {
        private readonly Label m_lblStep = new Label {Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter};
        private readonly ProgressBar m_progressBar = new ProgressBar {Dock = DockStyle.Bottom, Step = 1, Maximum = 10};

        public frmProgress() {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(320, 80);
            Controls.Add(m_lblStep);
            Controls.Add(m_progressBar);
        }

        /// <summary>
        /// Shows the step's text and advances the bar.
        /// </summary>
        public void step(string text) {
            m_lblStep.Text = text;
            m_progressBar.PerformStep();
        }
    }
}
