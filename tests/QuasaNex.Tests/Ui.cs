using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace QuasaNex.Tests
{
    /// <summary>What the area tests do with the program's forms: read their members, call their handlers, answer their dialogs, pump their messages.</summary>
    public static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object o, string name) => (T)(o.GetType().GetField(name, Any)?.GetValue(o) ?? o.GetType().GetProperty(name, Any).GetValue(o));
        public static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Any).Invoke(o, args);
        public static void Click(object o, string handler) => Call(o, handler, o, EventArgs.Empty);

        /// <summary>
        /// Runs act on the next dialog of type T once it shows. A dialog that doesn't show within 20 s
        /// ends the wait: the open dialogs are closed, so that the test fails instead of hanging.
        /// </summary>
        public static void Answer<T>(Action<T> act, Func<Form, bool> which = null) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            var until = DateTime.Now.AddSeconds(20);
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which?.Invoke(f) ?? true));
                if (form == null && DateTime.Now < until) return;
                timer.Stop();
                timer.Dispose();
                if (form != null) act(form);
                else Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.DialogResult = DialogResult.Abort);
            };
            timer.Start();
        }

        /// <summary>Answer on the next form whose type is named so (a message box: "MessageBoxForm").</summary>
        public static void Answer<T>(Action<T> act, string typeName) where T : Form => Answer(act, f => f.GetType().Name == typeName);

        public static void AnswerMessage(DialogResult result) => Answer<Form>(f => f.DialogResult = result, "MessageBoxForm");

        /// <summary>
        /// Under Mono an await in a form resumes on the thread that first made a window, which in a full run is an
        /// earlier test's: while this is installed the continuations queue up and Pump runs them on the test's thread.
        /// </summary>
        public sealed class UiQueue : System.Threading.SynchronizationContext, IDisposable
        {
            private readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
            private readonly System.Threading.SynchronizationContext before = Current;
            public UiQueue() { WindowsFormsSynchronizationContext.AutoInstall = false; SetSynchronizationContext(this); }
            public override void Post(System.Threading.SendOrPostCallback d, object state) => queue.Enqueue(() => d(state));
            public override System.Threading.SynchronizationContext CreateCopy() => this;
            public void Run() { while (queue.TryDequeue(out var a)) a(); }
            public void Dispose() { SetSynchronizationContext(before); WindowsFormsSynchronizationContext.AutoInstall = true; }
        }

        /// <summary>Pumps messages until done() or the time is out, closing each message box with this caption.</summary>
        public static List<string> Pump(Func<bool> done, string caption = null, int seconds = 60)
        {
            var texts = new List<string>();
            var until = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < until)
            {
                (System.Threading.SynchronizationContext.Current as UiQueue)?.Run();
                Application.DoEvents();
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => caption != null && f.Text == caption).ToList())
                {
                    texts.Add(string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)));
                    box.Close();
                }
                System.Threading.Thread.Sleep(20);
            }
            return texts;
        }

        /// <summary>
        /// Runs answer (which sets the timers that answer the program's windows) and then QuasaNex.exe's Main in the domain,
        /// on a thread of their own: under Mono the program's named mutex stays taken while the thread that ran Main lives,
        /// and a second start in the same process would find the program running.
        /// </summary>
        public static void RunProgram(AppDomain domain, CrossAppDomainDelegate answer)
        {
            Exception error = null;
            var thread = new System.Threading.Thread(() =>
            {
                try { domain.DoCallBack(answer); domain.ExecuteAssembly(typeof(MainForm).Assembly.Location); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw error;
        }
    }
}
