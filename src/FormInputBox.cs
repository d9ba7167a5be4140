using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Asks for one line of text, read from Result after an OK result. With allowRetry a second
    /// button returns Retry, which the search callers take as "search again from the start".
    /// </summary>
    public partial class FormInputBox : Form
    {
        public string Result = "";

        public FormInputBox(string prompt, string title, bool allowRetry, string defaultText)
        {
            InitializeComponent();
            labelPrompt.Text = prompt;
            Text = title;
            textInput.Text = defaultText ?? "";
            buttonRetry.Visible = allowRetry;
            if (allowRetry)
                buttonOK.Text = "Find next";
            if (FormMain.darkMode)
            {
                BackColor = Color.DarkGray;
                textInput.BackColor = Color.LightGray;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Result = textInput.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonRetry_Click(object sender, EventArgs e)
        {
            Result = textInput.Text;
            DialogResult = DialogResult.Retry;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
