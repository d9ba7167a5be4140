// Stands in for the ScintillaNET Find & Replace dialog library: the small find / replace window.
using System;
using System.Drawing;
using System.Windows.Forms;
using ScintillaNET_FindReplaceDialog;

namespace ScintillaNET.FindReplaceDialog
{
    public class FindReplaceForm : Form
    {
        private readonly FindReplace findReplace;
        private readonly TextBox textFind = new TextBox();
        private readonly TextBox textReplace = new TextBox();
        private readonly Label labelReplace = new Label();
        /// <summary>
        /// Match case is the only search option here; the library's dialog also offers options such
        /// as whole word and regular expressions.
        /// </summary>
        private readonly CheckBox checkMatchCase = new CheckBox();
        private readonly Button buttonReplace = new Button();
        private readonly Button buttonReplaceAll = new Button();
        private readonly Label labelStatus = new Label();

        public FindReplaceForm(FindReplace findReplace)
        {
            this.findReplace = findReplace;
            Text = "Find and Replace";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 130);

            Controls.Add(new Label { Text = "Find:", Location = new Point(8, 12), AutoSize = true });
            textFind.SetBounds(80, 8, 200, 20);
            labelReplace.Text = "Replace:";
            labelReplace.Location = new Point(8, 40);
            labelReplace.AutoSize = true;
            textReplace.SetBounds(80, 36, 200, 20);
            checkMatchCase.Text = "Match case";
            checkMatchCase.SetBounds(80, 64, 200, 20);
            labelStatus.SetBounds(8, 100, 280, 20);

            // Searching only goes forward, wrapping to the top; the library's dialog can also
            // search backwards.
            Button buttonFind = new Button { Text = "Find next" };
            buttonFind.SetBounds(296, 6, 96, 24);
            buttonFind.Click += (s, e) => Status(findReplace.FindNext(textFind.Text, checkMatchCase.Checked) ? "" : "Not found");
            buttonReplace.Text = "Replace";
            buttonReplace.SetBounds(296, 34, 96, 24);
            buttonReplace.Click += (s, e) => Status(findReplace.ReplaceNext(textFind.Text, textReplace.Text, checkMatchCase.Checked) ? "" : "Not found");
            buttonReplaceAll.Text = "Replace all";
            buttonReplaceAll.SetBounds(296, 62, 96, 24);
            buttonReplaceAll.Click += (s, e) => Status(findReplace.ReplaceAll(textFind.Text, textReplace.Text, checkMatchCase.Checked) + " replaced");

            Controls.AddRange(new Control[] { textFind, labelReplace, textReplace, checkMatchCase, labelStatus, buttonFind, buttonReplace, buttonReplaceAll });
            AcceptButton = buttonFind;
        }

        public void ShowReplace(bool replace, string findText)
        {
            if (!string.IsNullOrEmpty(findText) && findText.IndexOf('\n') < 0)
                textFind.Text = findText;
            labelStatus.Text = "";
            // Find and replace share the window, as in the library; ShowReplace only starts in the replace box.
            (replace ? textReplace : textFind).Focus();
        }

        private void Status(string text)
        {
            labelStatus.Text = text;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing only hides the window, so the search terms stay for the next time.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
