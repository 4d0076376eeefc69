/*
 * Opens the setup menu unless a command-line argument contains "port:", and only when
 * SetupUtils.StartUp returns true. Once the menu closes, StopAllDevServers(true) runs.
 */
using System;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace TELTETEC.Setup
{
    static class Program
    {
        [STAThread()]
        static void Main()
        {
            // GetCommandLineArgs includes the program path as its first item, so the path is
            // searched for "port:" too.
            if (!(System.Environment.GetCommandLineArgs().Where(a => a.Contains("port:"))
                .Count() > 0))
            {
                if (SetupUtils.StartUp())
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new frmMenu());
                    SetupUtils.StopAllDevServers(true);

                }
            }
        }
    }
}
