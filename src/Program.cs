/*
 * Starts the main form in a language taken from the first command-line argument, defaulting to
 * Chinese, and uses a named mutex to allow only one running instance.
 */
using System;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

namespace X_SerialPort_NET
{
    static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // flag is true only when this call created and so owns the mutex; a second launch gets
            // false and shows the message instead.
            Mutex MyMutex = new Mutex(true, "X-SerialPort_NET", out bool flag);
            if (flag)
            {
                string Lang = "Chinese";

                if (args.Length > 0)
                {
                    Lang = args[0];
                }
                Application.Run(new MainForm(Lang));
                MyMutex.ReleaseMutex();
            }
            else
            {
                MessageBox.Show("A program has been started, please exit the program first。");
                Application.Exit();
            }
        }
    }
}
