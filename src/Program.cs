using System;
using System.Windows.Forms;

static class Program
{
    /// <summary>
    /// The main entry point: the MDI shell, FormMain.
    /// </summary>
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new PelnoDor.FormMain());
    }
}
