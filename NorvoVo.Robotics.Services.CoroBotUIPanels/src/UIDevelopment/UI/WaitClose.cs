using System.Drawing;
using System.Windows.Forms;

namespace UIDevelopment.UI
{
    /// <summary>
    /// Shown while the main window disconnects from the robot's services before it closes; the window advances
    /// the bar every 100 ms, up to 450 (its time-out).
    /// </summary>
    public class WaitClose : Form
    {
        public ProgressBar timeoutBar = new ProgressBar();

        public WaitClose()
        {
            Label label = new Label();
            label.Text = "Disconnecting from the CoroBot services...";
            label.Location = new Point(12, 12);
            label.Size = new Size(276, 20);
            timeoutBar.Location = new Point(12, 40);
            timeoutBar.Size = new Size(276, 20);
            timeoutBar.Maximum = 450;
            Controls.Add(label);
            Controls.Add(timeoutBar);
            Text = "Closing";
            ClientSize = new Size(300, 72);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
        }
    }
}
