/*
 * Checks that the message is not blank, then builds a mailto: link to the address shown in
 * labelEmail and asks the desktop to open it. The subject carries the program version. If the mail
 * program cannot be opened, the address is shown and the dialog stays open. Otherwise it closes
 * with an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Lets the user write a message and hands it to the mail program through a mailto: link to
    /// the support address.
    /// </summary>
    public partial class FormRequestSupport : Form
    {
        public FormRequestSupport()
        {
            InitializeComponent();
            if (FormMain.darkMode)
            {
                BackColor = Color.DarkGray;
                textMessage.BackColor = Color.LightGray;
            }
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(textMessage.Text))
            {
                MessageBox.Show("Please write a message.", "Error");
                return;
            }
            try
            {
                // EscapeDataString percent-encodes subject and body so that spaces, & or ? in the
                // text cannot end the query early; "a & b" becomes "a%20%26%20b".
                Utils.OpenWithDesktop("mailto:" + labelEmail.Text +
                    "?subject=" + Uri.EscapeDataString("PelnoDor " + Utils.GetVersion() + " - Feedback & Support") +
                    "&body=" + Uri.EscapeDataString(textMessage.Text));
            }
            catch (Exception)
            {
                // Returning here leaves the dialog open with the typed message intact and no OK
                // result.
                MessageBox.Show("No mail program could be opened. Please send your message to " + labelEmail.Text + ".", "Error");
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
