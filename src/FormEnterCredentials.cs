using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Asks for the Git user name and password of a remote repository. They are read from
    /// Username and Password after an OK result.
    /// </summary>
    public partial class FormEnterCredentials : Form
    {
        public string Username { get { return textUsername.Text; } }
        public string Password { get { return textPassword.Text; } }

        public FormEnterCredentials(string url)
        {
            InitializeComponent();
            textUrl.Text = url;
            if (FormMain.darkMode)
            {
                BackColor = Color.DarkGray;
                textUsername.BackColor = Color.LightGray;
                textPassword.BackColor = Color.LightGray;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(textUsername.Text))
            {
                MessageBox.Show("Please enter the user name.", "Error");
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
