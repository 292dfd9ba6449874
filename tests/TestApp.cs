using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EZContactBook.Tests
{
    /// <summary>Starts frmMain as Program does, against an empty user folder, and answers the
    /// modal dialogs it opens.</summary>
    static class TestApp
    {
        public static string UserFolder;
        /// <summary>What each modal dialog is answered with.</summary>
        public static Func<Form, DialogResult> Answer;
        /// <summary>The texts of the message boxes answered so far.</summary>
        public static readonly List<string> Messages = new List<string>();
        private static Timer timer;
        private static readonly HashSet<Form> clicked = new HashSet<Form>();
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>The program opens its files next to the .exe, which in a test run is the test
        /// host's: they are put there from the test assembly's own folder.</summary>
        static TestApp()
        {
            string output = Path.GetDirectoryName(typeof(TestApp).Assembly.Location);
            foreach (string name in new[] { "CONTACTS.FDB", "skin.bmp", "close.bmp", "Envelope.rtf" })
                File.Copy(Path.Combine(output, name), Path.Combine(Application.StartupPath, name), true);
            var thread = new System.Threading.Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); });
            thread.IsBackground = true;
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
        }

        private static readonly System.Collections.Concurrent.BlockingCollection<Action> work = new System.Collections.Concurrent.BlockingCollection<Action>();

        /// <summary>Runs a test's body on the one thread that all the windows of the test run
        /// live on, and rethrows what it throws.</summary>
        public static void Run(Action body)
        {
            Exception error = null;
            using (var done = new System.Threading.ManualResetEventSlim())
            {
                work.Add(() => { try { body(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
            }
            if (error != null) throw new TargetInvocationException(error.Message, error);
        }

        public static frmMain Start()
        {
            UserFolder = Path.Combine(Path.GetTempPath(), "ezcb-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", UserFolder);
            AnswerDialogs(f => DialogResult.OK);
            EZContactBook.Properties.Settings.Default.Reset();
            frmMain main = new frmMain();
            main.Show();
            Application.DoEvents();
            Messages.Clear();
            return main;
        }

        /// <summary>Closes the program's database connection, as closing the window does.</summary>
        public static void Stop(frmMain main)
        {
            main.Dispose();
            frmMain.conn.Close();
        }

        public static void AnswerDialogs(Func<Form, DialogResult> answer)
        {
            Answer = answer;
            clicked.Clear();
            if (timer != null) timer.Dispose();
            timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (f.Modal && f.Visible && !clicked.Contains(f))
                    {
                        FieldInfo text = f.GetType().GetField("msgbox_text", All);
                        if (text != null) Messages.Add((string)text.GetValue(f));
                        Button save = f.GetType().DeclaringType == typeof(CommonDialog) ? Buttons(f).FirstOrDefault(b => b.Text == "Save" || b.Text == "Open") : null;
                        if (save != null)
                        {
                            // Mono's file dialog takes its file only from its own button.
                            if (clicked.Add(f)) f.BeginInvoke(new Action(save.PerformClick));
                            continue;
                        }
                        DialogResult answer = Answer(f);
                        if (answer == DialogResult.OK && f.DialogResult == DialogResult.None && f is DialogForm)
                        {
                            // Clicked from the message loop, so that a message box the click
                            // opens is answered by the next ticks.
                            if (clicked.Add(f)) f.BeginInvoke(new Action(((Button)f.AcceptButton).PerformClick));
                        }
                        else
                            f.DialogResult = answer;
                    }
            };
            timer.Start();
        }

        static IEnumerable<Button> Buttons(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button) yield return (Button)c;
                foreach (Button b in Buttons(c)) yield return b;
            }
        }

        /// <summary>Types text into a control as the message loop hands each key on: the key
        /// down through PreProcessMessage (accept buttons, shortcuts), then the character.</summary>
        public static void Type(Control control, string text)
        {
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", All);
            foreach (char c in text)
            {
                Message down = Message.Create(control.Handle, 0x100, (IntPtr)char.ToUpperInvariant(c), IntPtr.Zero);
                if (!control.PreProcessMessage(ref down)) wndProc.Invoke(control, new object[] { down });
                wndProc.Invoke(control, new object[] { Message.Create(control.Handle, 0x102, (IntPtr)c, IntPtr.Zero) });
            }
        }

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            return type.GetMethod(name, All).Invoke(target is Type ? null : target, args);
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, All).GetValue(target);
        }

        public static int Scalar(string sql)
        {
            frmMain.cmdQuery.Parameters.Clear();
            frmMain.cmdQuery.CommandText = sql;
            return Convert.ToInt32(frmMain.cmdQuery.ExecuteScalar());
        }
    }
}
