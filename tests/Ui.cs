using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace SyriTia.Inquiry.Tests
{
    /// <summary>
    /// Runs test code on one UI thread with a message loop, and answers the dialogs a screen opens.
    /// </summary>
    static class Ui
    {
        private static readonly Form host;

        static Ui()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Form created = null;
            Thread thread = new Thread(() =>
            {
                created = new Form();
                IntPtr handle = created.Handle;
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            host = created;
        }

        public static void Run(Action action)
        {
            ExceptionDispatchInfo error = null;
            host.Invoke((MethodInvoker)delegate
            {
                try { action(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                finally
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != host).ToList())
                        f.Close();
                }
            });
            if (error != null) error.Throw();
        }

        /// <summary>Pumps messages until the condition holds (or 20 s pass).</summary>
        public static bool Until(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>Runs the action and closes every window it opens on top; returns those windows.</summary>
        public static List<Form> Dialogs(Action action)
        {
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            List<Form> seen = new List<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).Except(seen).ToList())
                {
                    if (!f.Visible) continue;
                    seen.Add(f);
                    f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); }
            return seen;
        }

        public static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public static void Click(Form form, string name)
        {
            Get<Button>(form, name).PerformClick();
            Application.DoEvents();
        }
    }
}
