/*
 * Gives every test one long-lived STA thread with its own message loop, started on first use of
 * Ui, and runs each test body on it through Run, so forms are created and driven on the thread
 * that owns them. While a body runs, Dialogs answers windows that open on top, and Until pumps
 * messages while waiting for a condition. Field, All and Click reach a form's private controls by
 * reflection. Afterwards, Run closes every form except the hidden host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
                // Reading Handle forces the window to be created on the new thread, so host.Invoke
                // has a thread to marshal to. The event stops the static constructor from
                // returning before that.
                IntPtr handle = created.Handle;
                ready.Set();
                // Application.Run without a form keeps this loop alive for the whole process, and
                // IsBackground still lets the process exit.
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
            // Invoke blocks the caller until the body has run on the UI thread. An exception is
            // captured there and rethrown on the calling thread with its original stack. This
            // happens only after every form except host has been closed, so one test's screens do
            // not carry into the next.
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
            // Polls every 20 ms and calls DoEvents between checks so that timers and queued
            // callbacks on this thread can run. Returns false after 20 seconds.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Runs the action and answers every window it opens on top: its accept button (OK) where it
        /// has one, else it is closed. Returns what each showed: a report's name, a message's text, or its title.
        /// </summary>
        public static List<string> Dialogs(Action action, Action<Form> inspect = null)
        {
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            List<Form> seen = new List<Form>();
            List<string> shown = new List<string>();
            // A WinForms timer ticks on this thread even while action is blocked in a modal
            // dialog, because ShowDialog runs its own message loop. That is how the dialog gets
            // answered. Forms already open before the call are never touched, and each new form is
            // handled only once.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).Except(seen).ToList())
                {
                    // A form that is not yet visible is left out of seen and retried on the next
                    // tick.
                    if (!f.Visible) continue;
                    seen.Add(f);
                    shown.Add(Describe(f));
                    if (inspect != null) inspect(f);
                    Button ok = f.AcceptButton as Button;
                    if (ok != null) ok.PerformClick();
                    else f.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); }
            return shown;
        }

        private static string Describe(Form f)
        {
            PrintPreviewDialog preview = f as PrintPreviewDialog;
            if (preview != null) return "report " + preview.Document.DocumentName;
            // A message box is recognised by its type name, and its text is read from a private
            // field, because its title alone does not identify the message.
            if (f.GetType().Name == "MessageBoxForm")
                return (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
            return f.Text;
        }

        /// <summary>
        /// Depth first, with each control yielded before its own children. The parent itself is not
        /// included.
        /// </summary>
        public static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in All<T>(c)) yield return t;
            }
        }

        /// <summary>A field of a form (its controls, its InquirySql).</summary>
        public static T Field<T>(object owner, string name)
        {
            // Looks only at fields of the runtime type itself, so a private field declared in a
            // base class is not found. A missing name gives null and then a
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(Form form, string button)
        {
            Field<Button>(form, button).PerformClick();
            // Lets the messages queued by the click run before the test reads the form.
            Application.DoEvents();
        }
    }
}
