/*
 * Shows changelog.txt from the program's base directory in a read-only box, with a fixed message
 * if reading fails, and darker colors when FormMain's dark mode is on.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Shows the changelog, the changelog.txt file that ships next to the program.
    /// </summary>
    public partial class FormChangeLog : Form
    {
        public FormChangeLog()
        {
            InitializeComponent();
            try
            {
                // Any read failure, such as a missing file, falls to the catch and shows the
                // message instead.
                textChangeLog.Text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "changelog.txt"));
            }
            catch (Exception)
            {
                textChangeLog.Text = "The changelog could not be read.";
            }
            // Leaves no text selected, with the caret at the top of the log.
            textChangeLog.Select(0, 0);
            if (FormMain.darkMode)
            {
                BackColor = Color.DarkGray;
                textChangeLog.BackColor = Color.LightGray;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
