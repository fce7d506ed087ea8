/*
 * Shows the updater window, passing the second argument to frmMain, only when the first argument
 * is the expected keyword; any other launch just shows a notice.
 */
using System;
using System.Windows.Forms;

namespace LanlaRio
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // With no arguments, args[0] throws and the catch below shows the warning instead;
                // a missing args[1] ends up there the same way.
                if (args[0].Equals("scil!update"))
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new frmMain(args[1]));
                }
                else
                {
                    MessageBox.Show("Provet integration Updater!");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Provet integration Updater! Don't remove!");
            }
        }
              
    }
}
