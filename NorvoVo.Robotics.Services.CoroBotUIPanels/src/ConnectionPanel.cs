/*
 * Builds a fixed-layout panel of two labelled text boxes and one button, and exposes the box
 * contents as a trimmed host string and a checked port number. The button's click is handed to a
 * delegate the owner installs afterwards through setToggleConnectionButtonDelegate; until then
 * clicks do nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorvoVo.Robotics.Services.CoroBotUIPanels
{
    /// <summary>
    /// The robot to connect to (name or IP address, and port) and the button that connects, cancels a connection
    /// being made, or disconnects; the main window gives it the delegates to call.
    /// </summary>
    public class ConnectionPanel : UserControl
    {
        public delegate void ToggleConnectionButtonPressed();
        public delegate void CancelButtonPressed();

        public TextBox IPTextBox = new TextBox();
        public TextBox PortTextBox = new TextBox();
        public Button ToggleConnectionButton = new Button();

        private ToggleConnectionButtonPressed m_toggleConnectionButtonPressed;
        private CancelButtonPressed m_cancelButtonPressed;

        public ConnectionPanel()
        {
            Label ipLabel = new Label();
            ipLabel.Text = "Robot:";
            // Labels sit at x 3 and the inputs at x 66, with rows 30 pixels apart (y 8, 38, 68).
            ipLabel.Location = new Point(3, 11);
            ipLabel.Size = new Size(60, 13);
            IPTextBox.Location = new Point(66, 8);
            IPTextBox.Size = new Size(175, 20);
            Label portLabel = new Label();
            portLabel.Text = "Port:";
            portLabel.Location = new Point(3, 41);
            portLabel.Size = new Size(60, 13);
            PortTextBox.Location = new Point(66, 38);
            PortTextBox.Size = new Size(60, 20);
            ToggleConnectionButton.Text = "Connect";
            ToggleConnectionButton.Location = new Point(66, 68);
            ToggleConnectionButton.Size = new Size(130, 26);
            ToggleConnectionButton.Click += delegate(object sender, EventArgs e)
            {
                // The delegate is read at click time, so it can be set or replaced after
                // construction; a null one makes the click a no-op.
                if (m_toggleConnectionButtonPressed != null)
                    m_toggleConnectionButtonPressed();
            };
            Controls.AddRange(new Control[] { ipLabel, IPTextBox, portLabel, PortTextBox, ToggleConnectionButton });
        }

        public string IP
        {
            // Reads back trimmed while the setter writes as given, so setting " robot " reads back
            // as "robot".
            get { return IPTextBox.Text.Trim(); }
            set { IPTextBox.Text = value; }
        }

        /// <summary>The port in the box; 0 when it holds no port number.</summary>
        public int Port
        {
            get
            {
                int port;
                // "8080" gives 8080 and " 80 " gives 80 after Trim; "0", "-1", "70000" (above
                // 65535) and "abc" all give 0.
                return int.TryParse(PortTextBox.Text.Trim(), out port) && port > 0 && port <= ushort.MaxValue ? port : 0;
            }
            set { PortTextBox.Text = value.ToString(); }
        }

        public void setToggleConnectionButtonDelegate(ToggleConnectionButtonPressed toggleConnectionButtonPressed)
        {
            m_toggleConnectionButtonPressed = toggleConnectionButtonPressed;
        }

        public void setCancelButtonDelegate(CancelButtonPressed cancelButtonPressed)
        {
            // Only stores the delegate; a second call replaces the first.
            m_cancelButtonPressed = cancelButtonPressed;
        }
    }
}
