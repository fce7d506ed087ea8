/*
 * Entry point: runs the Main form on a single-threaded apartment thread, as Windows Forms
 * requires.
 */
using System;
using System.Windows.Forms;

namespace RenleNia {
    static class Program {

        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main());
            
        }
    }
}
