/*
 * Builds the example's main form from sample.xml beside the test binaries and waits for its call
 * log to load. It then exposes the log panel's private grid and menu buttons through reflection.
 * Every action helper ends in Pump, which runs the message loop so UI handlers have finished
 * before a test asserts. Handlers added through Listen are removed by Dispose before the form is
 * disposed, because the module registry they attach to outlives each Host. Parallel test runs are
 * turned off because every host shares that registry and the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Phone.Action.EventArgs;
using PELDEBEX.Client.Phone.LogPanel;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.ServerCluster;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELDEBEX.Tests
{
    /// <summary>
    /// The example's main form on the sample data, shown and loaded, with ways to drive its log panel.
    /// </summary>
    public class Host : IDisposable
    {
        public readonly Form Form;
        public readonly StubServer Server;
        public readonly ctrlPhoneLineLog Log;
        public readonly ctrlBaseTreeList<NewPhoneEventArgs> List;
        /// <summary>
        /// Gathers the removal of each handler Listen adds; it starts as an empty delegate so
        /// Dispose can call it when nothing was added.
        /// </summary>
        private Action m_undo = delegate { };

        public Host(int user = 0)
        {
            Form = Example.Program.CreateMainForm(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.xml"));
            // The cast throws unless the configured server is the stub, which the tests read and
            // change directly.
            Server = (StubServer)ServerProvider.Server;
            Client.Global.Global.LoginUserId = Server.Data.Users[user].Id;
            // Module takes the newest instance, so a second Host gets its own panel and not the
            // first one's.
            Log = (ctrlPhoneLineLog)Module("Phone.LogPanel.Modules.ctrlPhoneLineLog");
            List = Field<ctrlBaseTreeList<NewPhoneEventArgs>>("m_lvwList");
            Form.Show();
            // Waits up to 100 pumps, about five seconds, for a data source and the global loading
            // flag; on timeout it goes on and the tests' assertions fail instead.
            for (var x = 0; x < 100 && (List.DataSource == null || !Client.Global.Global.IsFinishedLoading); x++)
                Pump();
            Pump();
        }

        /// <summary>
        /// Single throws unless the form holds exactly one FlowLayoutPanel; its first child shows
        /// text such as "4 unread".
        /// </summary>
        public string Unread { get { return Form.Controls.OfType<FlowLayoutPanel>().Single().Controls[0].Text; } }

        /// <summary>The listed calls, top down, by the last two digits of their ids.</summary>
        public string Rows
        {
            // A 36-character UID ending in c3 is cut at position 34, giving "c3".
            get { return string.Join(" ", List.Rows.Cast<DataGridViewRow>().Select(row => ((string)((DataRowView)row.DataBoundItem)["UID"]).Substring(34))); }
        }

        public static object Module(string name)
        {
            return ModuleInfoCollection.InstanceOf()[name].Instances.Last();
        }

        public T Field<T>(string name)
        {
            return (T)typeof(ctrlPhoneLineLog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Log);
        }

        public BarButtonItem Button(string name)
        {
            // Button("Copy") reads the field m_mnuCopy; a wrong name makes GetField return null
            // and the call throw.
            return Field<BarButtonItem>("m_mnu" + name);
        }

        public void Click(string name)
        {
            Button(name).PerformClick();
            Pump();
        }

        public void Key(Keys key)
        {
            // OnKeyDown is protected, so it is invoked by reflection; the call dispatches to the
            // grid's own override, as if the key had been pressed on it.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(List, new object[] { new KeyEventArgs(key) });
            Pump();
        }

        public void Select(params int[] rows)
        {
            // The first row becomes current before the others are selected; an empty argument list
            // makes rows[0] throw.
            List.CurrentCell = List.Rows[rows[0]].Cells[1];
            foreach (var row in rows)
                List.Rows[row].Selected = true;
            Pump();
        }

        /// <summary>Records what the default module raises under the key: sender and arguments.</summary>
        public List<Tuple<object, EventArgs>> Listen(string key)
        {
            var raised = new List<Tuple<object, EventArgs>>();
            // The handler returns null, so the raise gets no result back. The list fills as events
            // arrive, so the caller checks it after acting.
            ModuleEventHandler handler = (k, sender, e) => { raised.Add(Tuple.Create(sender, e)); return null; };
            ModuleInfoCollection.DefaultModule.AddSupportedEvent(key, handler);
            m_undo += () => ModuleInfoCollection.DefaultModule.RemoveSupportedEvent(key, handler);
            return raised;
        }

        /// <summary>Answers the next modal dialog once it is open.</summary>
        public static void OnDialog(Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal);
                if (dialog == null)
                    return;
                // The timer is disposed before answering, so each call answers one dialog. Call
                // this before the action that opens the dialog: that action blocks, and the timer
                // ticks inside the dialog's modal loop.
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }

        public static void Pump()
        {
            for (var x = 0; x < 5; x++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            // Handlers are removed first, so the shared default module stops filling the lists of
            // a disposed host.
            m_undo();
            Form.Dispose();
        }
    }
}
