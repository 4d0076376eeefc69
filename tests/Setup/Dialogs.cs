using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace TELTETEC.Tests.Setup
{
    /// <summary>
    /// Runs the program's forms as a user would. Forms need an X display: Xvfb is started when
    /// DISPLAY is not set.
    /// </summary>
    static class Dialogs
    {
        static Process _xvfb;

        static Dialogs()
        {
            if (Environment.GetEnvironmentVariable("DISPLAY") != null) return;
            // Output redirected, so the server does not hold the test run's output pipe open.
            _xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":87 -nolisten tcp") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            EventHandler stop = (s, e) => { try { _xvfb.Kill(); } catch { } };
            AppDomain.CurrentDomain.ProcessExit += stop;
            AppDomain.CurrentDomain.DomainUnload += stop;
            Thread.Sleep(1000);
            Environment.SetEnvironmentVariable("DISPLAY", ":87");
        }

        public static void EnsureDisplay() { }

        /// <summary>
        /// Runs open, looking at the open forms every 200 ms: answer handles a form (or leaves it
        /// open) and says so; any other form is recorded by its title and closed. After 60 s every
        /// form is closed. Cross-thread use of a control throws, as on Windows under a debugger.
        /// </summary>
        public static List<string> Run(Action open, Func<Form, bool> answer)
        {
            var seen = new List<string>();
            var start = DateTime.Now;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (!answer(f)) { seen.Add(f.Text); f.Close(); }
                if (DateTime.Now - start > TimeSpan.FromSeconds(60))
                {
                    timer.Stop();
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
                }
            };
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                timer.Start();
                open();
            }
            finally
            {
                timer.Stop();
                Control.CheckForIllegalCrossThreadCalls = false;
            }
            return seen;
        }
    }
}
