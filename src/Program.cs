/*
 * Checks the database connection first, then shows the login dialog modally and runs the main
 * window only when login returns OK; any other result ends the program.
 */
using System;
using System.Windows.Forms;

namespace Template1
{
    static class Program
    {
        public static bool InDevelopment = false;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // The check comes before login because the login form itself queries the database.
            if (!clsDB.checkConncetion(""))
            {
                MessageBox.Show("Cannot connect to the database.", "Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (new frmLogin().ShowDialog() == DialogResult.OK)
                Application.Run(new frmMain());
        }
    }
}
