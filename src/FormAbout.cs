/*
 * Finishes the about dialog after the designer builds it: the version text comes from Utils, and
 * the background turns dark gray when FormMain's dark mode is on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Shows the program name and version.
    /// </summary>
    public partial class FormAbout : Form
    {
        public FormAbout()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates labelVersion.
            labelVersion.Text = "Version " + Utils.GetVersion();
            if (FormMain.darkMode)
            {
                BackColor = Color.DarkGray;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
