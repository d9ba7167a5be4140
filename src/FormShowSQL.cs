using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Shows a script or a text of details, read-only, with a button that copies it to the
    /// clipboard. The optional additional information is shown above the text.
    /// </summary>
    public partial class FormShowSQL : Form
    {
        public FormShowSQL(string text, string title, string additionalInfo)
        {
            InitializeComponent();
            textSQL.Text = text ?? "";
            textSQL.Select(0, 0);
            if (!String.IsNullOrEmpty(title))
                Text = title;
            labelInfo.Text = additionalInfo ?? "";
            if (String.IsNullOrEmpty(labelInfo.Text))
            {
                labelInfo.Visible = false;
                textSQL.Top = labelInfo.Top;
                textSQL.Height += labelInfo.Height;
            }
            if (FormMain.darkMode)
            {
                BackColor = Color.DarkGray;
                textSQL.BackColor = Color.LightGray;
            }
        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(textSQL.Text))
                Clipboard.SetText(textSQL.Text);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
