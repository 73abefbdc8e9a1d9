using System;
using System.Windows.Forms;

namespace SpeechExecLogTool
{
    static class Program
    {
        /// <summary>
        /// Starts the log tool: its main window reads the installed applications and drivers.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Forms.FrmMain());
        }
    }
}
