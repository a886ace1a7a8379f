/*
 * Entry point. It configures log4net from the application config, sets MainForm.AutoStart when any
 * argument is exactly "-auto", and runs MainForm.
 */
using System;
using System.Windows.Forms;

namespace Zalnetor.Upgrader
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            log4net.Config.XmlConfigurator.Configure();
            MainForm.AutoStart = Array.IndexOf(args, "-auto") >= 0;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
