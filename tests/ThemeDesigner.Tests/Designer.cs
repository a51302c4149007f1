/*
 * Runs the theme designer's tests on one owner thread against a local back-office server. Ui
 * queues each test body to a single-threaded-apartment background thread and waits up to two
 * minutes, rethrowing any failure on the caller. Designer makes a temp store, starts the server on
 * a free port, points clsHelper's private static address at it, starts a timer that answers
 * dialogs from a queue of expectations, and shows the form. Its helpers reach private fields and
 * methods by reflection and pump messages after each action. Tests run one at a time, since they
 * share the owner thread and that static address.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ThemeDesigner.Tests
{
    using AxXtremePropertyGrid;
    using AxXtremeTaskPanel;
    using BackOffice;
    using CrystalDecisions.CrystalReports.Engine;
    using NorleNia.HelperClass;
    using NorleNia.Themes;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Runtime.ExceptionServices;
    using System.Threading;
    using System.Windows.Forms;
    using XtremePropertyGrid;
    using XtremeTaskPanel;

    /// <summary>
    /// Runs each test on one thread that owns every window, as the program's own thread does.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Only the owner thread takes from this queue, so bodies run one after another in the
        /// order Run adds them.
        /// </summary>
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread Owner = new Thread(() =>
            {
                // An exception in a handler fails the test instead of opening the exception dialog.
                Application.ThreadException += (sender, e) => ExceptionDispatchInfo.Capture(e.Exception).Throw();
                // GetConsumingEnumerable blocks until work arrives and never ends, because Work is
                // never marked complete.
                foreach (Action Body in Work.GetConsumingEnumerable()) Body();
            });
            // Background, so the endless loop does not keep the test process alive.
            Owner.IsBackground = true;
            // Windows Forms expects its windows on a single-threaded apartment thread.
            Owner.SetApartmentState(ApartmentState.STA);
            Owner.Start();
        }

        public static void Run(Action Body)
        {
            Exception Failure = null;
            ManualResetEventSlim Done = new ManualResetEventSlim();
            // Failure is written on the owner thread before Done is set, so the read below sees
            // it.
            Work.Add(() => { try { Body(); } catch (Exception ex) { Failure = ex; } finally { Done.Set(); } });
            // A body that hangs keeps the owner thread busy, and later Run calls queue behind it.
            if (!Done.Wait(TimeSpan.FromMinutes(2)))
                throw new TimeoutException("The test did not finish.");
            if (Failure != null)
                ExceptionDispatchInfo.Capture(Failure).Throw();
        }
    }

    /// <summary>
    /// The designer opened as Program opens it, against the back-office replacement started on a
    /// free port with its store in a temp folder. Dialogs are answered as they are expected;
    /// any other dialog is closed and recorded.
    /// </summary>
    internal sealed class Designer : IDisposable
    {
        public static readonly string Seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        /// <summary>
        /// A fresh GUID folder per Designer keeps each test's store apart.
        /// </summary>
        public readonly string Store = Path.Combine(Path.GetTempPath(), "ThemeDesignerTests", Guid.NewGuid().ToString("N"));
        public readonly frmThemeDesigner Form;
        public readonly List<string> Unexpected = new List<string>();
        private readonly BackOfficeServer Server;
        private readonly int Port;
        private readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> Dialogs = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        private readonly System.Windows.Forms.Timer Answerer = new System.Windows.Forms.Timer();

        public Designer(params string[] CustomizedThemes)
        {
            Server = new BackOfficeServer(Seed, Store);
            foreach (string Name in CustomizedThemes)
            {
                // Each customized theme is a copy of the seed's Ocean theme under the given name;
                // File.Copy throws if the CustomizedThemes folder does not exist yet.
                File.Copy(Path.Combine(Seed, "StandardThemes", "Ocean.xml"), Path.Combine(Store, "CustomizedThemes", Name + ".xml"));
            }
            // Port 0 lets the system pick a free loopback port; the probe is stopped at once so
            // the server can bind it.
            TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
            Probe.Start();
            Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
            Probe.Stop();
            Server.Start(Port);
            SetStatic("BOServerAddress", "http://127.0.0.1:" + Port + "/");
            // The tick runs on this thread, every 50 ms, while the thread pumps messages.
            Answerer.Interval = 50;
            Answerer.Tick += Answer;
            Answerer.Start();
            Form = new frmThemeDesigner();
            Form.Show();
            // Lets the form's load and first paint finish before the test goes on.
            Pump();
        }

        public static void SetStatic(string Name, object Value)
        {
            // A static field is read and written with a null target.
            typeof(clsHelper).GetField(Name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Value);
        }

        public T Get<T>(string Name)
        {
            return (T)typeof(frmThemeDesigner).GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public object Call(string Name, params object[] Args)
        {
            // Args must match the private method's parameters in count and type.
            return Invoke(Form, typeof(frmThemeDesigner).GetMethod(Name, BindingFlags.NonPublic | BindingFlags.Instance), Args);
        }

        private static object Invoke(object Target, MethodInfo Method, params object[] Args)
        {
            try
            {
                return Method.Invoke(Target, Args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                // Never reached; it lets the catch end without a return value.
                throw;
            }
        }

        public ReportDocument Report
        {
            get { return Get<ReportDocument>("myReportDocument"); }
        }

        public Section Section(string Name)
        {
            return Report.ReportDefinition.Sections[Name];
        }

        public T Object<T>(string SectionName, string Name) where T : ReportObject
        {
            // Objects are searched by name in section order; a wrong T fails the cast with
            // InvalidCastException.
            ReportObjects Objects = Section(SectionName).ReportObjects;
            for (int i = 0; i < Objects.Count; i++)
            {
                if (Objects[i].Name == Name)
                    return (T)Objects[i];
            }
            // The name has no object in the section.
            throw new ArgumentException(Name);
        }

        public void StopServer()
        {
            Server.Stop();
        }

        public void StartServer()
        {
            Server.Start(Port);
        }

        public TaskPanelGroup Group(int Id)
        {
            return Get<AxTaskPanel>("wndTaskPanel").Groups.Find(Id);
        }

        public string[] Links()
        {
            return Group(0).Items.Cast<TaskPanelGroupItem>().Select(Item => Item.Caption).ToArray();
        }

        /// <summary>
        /// Clicks the theme link with the caption, as a user's click does.
        /// </summary>
        public void ClickLink(string Caption)
        {
            // Single throws unless exactly one link in the whole panel has this caption.
            LinkLabel Link = Get<AxTaskPanel>("wndTaskPanel").Controls.OfType<LinkLabel>().Single(Control => Control.Text == Caption);
            // Calling OnLinkClicked raises LinkClicked as a real click does, which reaches the
            // panel's ItemClick.
            Invoke(Link, typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance), new LinkLabelLinkClickedEventArgs(Link.Links[0]));
            Pump();
        }

        public void Click(string MenuItem)
        {
            Get<ToolStripMenuItem>(MenuItem).PerformClick();
            Pump();
        }

        public TreeNode Node(params string[] Path)
        {
            // The path starts below the first root node; each step must match exactly one child.
            TreeNode Found = Get<TreeView>("panelRptObjectsTreeView").Nodes[0];
            foreach (string Text in Path)
            {
                Found = Found.Nodes.Cast<TreeNode>().Single(Child => Child.Text == Text);
            }
            return Found;
        }

        public string[] Children(params string[] Path)
        {
            return Node(Path).Nodes.Cast<TreeNode>().Select(Child => Child.Text).ToArray();
        }

        public void Select(params string[] Path)
        {
            Get<TreeView>("panelRptObjectsTreeView").SelectedNode = Node(Path);
            Pump();
        }

        public PropertyGridItem Item(string Caption)
        {
            return Get<AxPropertyGrid>("wndPropertyGrid").FindItem(Caption);
        }

        /// <summary>
        /// Edits a grid value as a user does: the grid takes it and raises ValueChanged.
        /// </summary>
        public void Edit(string Caption, object Value)
        {
            AxPropertyGrid Grid = Get<AxPropertyGrid>("wndPropertyGrid");
            // Commit is private to the grid.
            Invoke(Grid, typeof(AxPropertyGrid).GetMethod("Commit", BindingFlags.NonPublic | BindingFlags.Instance), Grid.FindItem(Caption), Value);
            Pump();
        }

        /// <summary>
        /// Answers the next dialog whose caption, and type when given, fit.
        /// </summary>
        public void Expect(string Caption, Action<Form> Act, Type Kind = null)
        {
            // Without Kind, a frmThemeSaveAs never fits, so a save-as dialog must be expected with
            // its type.
            Dialogs.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(Dialog => Dialog.Text == Caption && (Kind == null ? !(Dialog is frmThemeSaveAs) : Kind.IsInstanceOfType(Dialog)), Act));
        }

        public static Action<Form> Press(string Button, string Name = null)
        {
            return Dialog =>
            {
                if (Name != null)
                    Dialog.Controls.OfType<TextBox>().Single().Text = Name;
                // Ampersands are dropped so "&Yes" matches "Yes"; Single throws unless one button
                // fits.
                Dialog.Controls.OfType<Button>().Single(Control => Control.Text.Replace("&", "") == Button).PerformClick();
            };
        }

        public void AssertAnswered()
        {
            // Every expected dialog came, and none other did.
            Xunit.Assert.Empty(Dialogs);
            Xunit.Assert.Empty(Unexpected);
        }

        private void Answer(object sender, EventArgs e)
        {
            // The newest dialog first: it is the one that holds the input.
            foreach (Form Dialog in Application.OpenForms.Cast<Form>().Reverse().ToArray())
            {
                // The designer itself and hidden forms are not dialogs to answer.
                if (Dialog == Form || !Dialog.Visible)
                    continue;
                // Only the head of the queue is tried, so dialogs must be expected in the order
                // they open; any other is closed and recorded.
                if (Dialogs.Count > 0 && Dialogs.Peek().Key(Dialog))
                {
                    // Answered after the tick, as the timer does not tick again while a dialog that
                    // the answer opens is shown from within the tick.
                    Action<Form> Act = Dialogs.Dequeue().Value;
                    Dialog.BeginInvoke((Action)(() => Act(Dialog)));
                }
                else
                {
                    Unexpected.Add(Dialog.Text);
                    Dialog.Close();
                }
                // At most one dialog is handled per tick.
                return;
            }
        }

        public static void Pump()
        {
            // Ten rounds of DoEvents with 5 ms sleeps take about 50 ms, the timer's interval, so
            // queued messages and posted answers get to run.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public void Dispose()
        {
            // Stopped first, so no dialog shown while closing is answered or recorded.
            Answerer.Stop();
            if (!Form.IsDisposed)
            {
                Form.Text = "Themes";
                Form.Close();
            }
            Server.Stop();
            // Removed after the server stops, as the server's store lives under this folder.
            Directory.Delete(Store, true);
        }
    }
}
