/*
 * Starts the Windows Forms application with one keyboard message filter installed for the whole
 * message loop and handed to the main form.
 */
using System;
using System.Windows.Forms;

namespace GarlaVik
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {   
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            KeyboardMsgFilter kmf = new KeyboardMsgFilter();
            Application.AddMessageFilter(kmf);

            // Command-line arguments, when any are given, go to the form's other constructor.
            if (args.Length > 0)
            {
                Application.Run(new Main(args, kmf));
            }
            else
            {
                Application.Run(new Main(kmf));
            }
        }
    }
}
