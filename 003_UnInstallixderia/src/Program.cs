/*
 * Starts the Windows Forms app with FormMain as its main form, so closing that form ends the
 * program.
 */
using System;
using System.Windows.Forms;


namespace UnInstallixderia
{
    static class Program
    {
        /// <summary>
        /// 해당 애플리케이션의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
