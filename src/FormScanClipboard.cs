/*
 * Shows the clipboard picture, if any. Upload only closes with an OK result; no upload is done
 * here. F1 opens the help page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoDor
{
    /// <summary>
    /// Shows the picture on the clipboard before it is uploaded for scanning; OK uploads it,
    /// Cancel stops.
    /// </summary>
    public partial class FormScanClipboard : Form
    {
        public FormScanClipboard()
        {
            InitializeComponent();
            if (Clipboard.ContainsImage())
                pictureClipboard.Image = Clipboard.GetImage();
            // With no image on the clipboard Upload stays disabled, so an OK result comes only
            // after a picture was shown.
            buttonUpload.Enabled = pictureClipboard.Image != null;
            if (FormMain.darkMode)
            {
                BackColor = Color.DarkGray;
            }
        }

        private void buttonUpload_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormScanClipboard_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so F1 reaches this handler even while a button has
            // focus.
            if (e.KeyCode == Keys.F1)
                Utils.InvokeHelp("scandatamodel.html");
        }
    }
}
