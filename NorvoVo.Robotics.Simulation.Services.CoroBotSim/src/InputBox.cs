using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotSim.LicenseManager
{
    /// <summary>
    /// What the user answered in the InputBox: the text entered (empty unless OK was chosen) and the button chosen,
    /// OK (the entry), Yes (the 15-day trial) or Cancel.
    /// </summary>
    public class InputBoxResult
    {
        public DialogResult ReturnCode;
        public string Text = string.Empty;
    }

    /// <summary>
    /// The licence dialog: a prompt, an entry for the purchase GUID and three buttons: OK (validate the entry),
    /// 15-day trial (Yes) and Cancel.
    /// </summary>
    public class InputBox : Form
    {
        private Label _prompt;
        private TextBox _entry;
        private Button _ok;
        private Button _trial;
        private Button _cancel;

        private InputBox(string prompt, string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = true;
            TopMost = true;

            _prompt = new Label();
            _prompt.Location = new Point(12, 12);
            _prompt.Text = prompt;
            // As high as the prompt's lines once the label wraps them, so the entry box and buttons come below them all.
            _prompt.Size = new Size(440, TextRenderer.MeasureText(prompt, _prompt.Font, new Size(440, 0), TextFormatFlags.WordBreak).Height);
            Controls.Add(_prompt);
            int y = 12 + _prompt.Height + 12;

            _entry = new TextBox();
            _entry.Location = new Point(12, y);
            _entry.Width = 440;
            Controls.Add(_entry);
            y += _entry.Height + 12;

            _ok = AddButton("OK", DialogResult.OK, 12, y);
            _trial = AddButton("15-day trial", DialogResult.Yes, 132, y);
            _cancel = AddButton("Cancel", DialogResult.Cancel, 352, y);
            AcceptButton = _ok;
            CancelButton = _cancel;
            ClientSize = new Size(464, y + _ok.Height + 12);
        }

        private Button AddButton(string text, DialogResult result, int x, int y)
        {
            Button button = new Button();
            button.Text = text;
            button.DialogResult = result;
            button.Location = new Point(x, y);
            button.Width = 100;
            Controls.Add(button);
            return button;
        }

        /// <summary>Shows the dialog until the user chooses a button.</summary>
        public static InputBoxResult Show(string prompt, string title)
        {
            using (InputBox box = new InputBox(prompt, title))
            {
                InputBoxResult result = new InputBoxResult();
                result.ReturnCode = box.ShowDialog();
                if (result.ReturnCode == DialogResult.OK)
                    result.Text = box._entry.Text;
                return result;
            }
        }
    }
}
