using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Asks whether to remove the current entry or all of them; removeAll is read after an OK
    /// result.
    /// </summary>
    public partial class FormRemoveSQL : Form
    {
        public bool removeAll = false;

        public FormRemoveSQL()
        {
            InitializeComponent();
            if (FormMain.darkMode)
            {
                BackColor = Color.DarkGray;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            removeAll = radioAll.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
