using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MicapsModeSection;
using Xunit;

namespace ModeSection.Tests
{
    /// <summary>
    /// Runs every test body on one STA thread with a Windows Forms message loop, as the host does,
    /// from the repository root so the shipped config finds stubs/ModelData.
    /// </summary>
    static class Ui
    {
        static readonly BlockingCollection<Action> s_work = new BlockingCollection<Action>();

        static Ui()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "ModelData")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            Environment.CurrentDirectory = dir;

            Thread thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action action in s_work.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            s_work.Add(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            });
            done.Wait();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Opens the control in a window, lets it finish the load its constructor started, runs the
        /// body and closes the window.
        /// </summary>
        public static void WithForm(Func<Form1> create, Action<Form1> body)
        {
            Run(() =>
            {
                Form1 f = create();
                using (Form window = new Form())
                {
                    window.ClientSize = new System.Drawing.Size(800, 600);
                    f.Dock = DockStyle.Fill;
                    window.Controls.Add(f);
                    Load(f, window.Show);
                    body(f);
                }
            });
        }

        /// <summary>
        /// Does what starts a load and pumps messages until the control says it has finished.
        /// </summary>
        public static void Load(Form1 f, Action trigger)
        {
            bool done = false;
            Form1.ViewStateChanged handler = b => done = !b;
            f.ViewStateChangedEvent += handler;
            trigger();
            bool finished = PumpUntil(() => done);
            f.ViewStateChangedEvent -= handler;
            Assert.True(finished, "the load did not finish");
        }

        public static bool PumpUntil(Func<bool> condition, int timeoutMs = 20000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > timeoutMs)
                    return false;
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return true;
        }

        /// <summary>
        /// Runs body and hands every modal dialog it opens to answer as soon as the dialog shows;
        /// answer must close it (set DialogResult or click one of its buttons). Returns how many
        /// dialogs opened.
        /// </summary>
        public static int AnswerDialogs(Action<Form> answer, Action body)
        {
            List<Form> answered = new List<Form>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 20;
                timer.Tick += delegate
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal && !answered.Contains(form));
                    if (dialog == null)
                        return;
                    answered.Add(dialog);
                    answer(dialog);
                };
                timer.Start();
                body();
            }
            return answered.Count;
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        public static void Click(Control root, string button)
        {
            Find<Button>(root, button).PerformClick();
        }

        public static NCharts.ItemDataSubGraphics Sub(Form1 f, int layer = 0)
        {
            return f.CurModeBasicInfo.Layer(layer).graphSubData;
        }
    }
}
