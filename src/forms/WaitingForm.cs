/*
 * A fixed, centred dialog with no control box or taskbar button that shows one centred status
 * line. SetInfo replaces that line and repaints the label at once, so the new text appears without
 * waiting for the message loop.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EvteTo.BDD.TaskAction.forms
{
    /// <summary>
    /// The small "please wait" window shown while an installer is extracted.
    /// </summary>
    public class WaitingForm : Form
    {
        private readonly Label infoLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public WaitingForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 80);
            Controls.Add(infoLabel);
        }

        public void SetInfo(string info)
        {
            infoLabel.Text = info;
            infoLabel.Refresh();
        }
    }
}
