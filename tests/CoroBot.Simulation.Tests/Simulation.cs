using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Hosting;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Robotics.Simulation;
using Microsoft.Robotics.Simulation.Engine;
using NorvoVo.ClassPack;
using Xunit;

namespace CoroBot.Simulation.Tests
{
    /// <summary>
    /// The simulation as the start command runs it, once for all tests: a node with the simulation manifest, in a
    /// working directory where C:/config.xml is the shipped settings, with a display for the licence dialog (Xvfb
    /// when none is set). The tests begin behind the licence check: the product's own trial licence is created first,
    /// in a registry store of the run's own; the obstacles before the IR sensors are set in a device-state file of its own.
    /// </summary>
    public static class Simulation
    {
        public static readonly int Port = Host.FreePort();
        private static readonly List<string> _log = new List<string>();
        private static DssNode _node;

        public static readonly string Top = Host.FindTop();

        public static DssNode Node
        {
            get
            {
                lock (typeof(Simulation))
                {
                    if (_node == null)
                        _node = Start();
                    return _node;
                }
            }
        }

        private static DssNode Start()
        {
            string run = Path.Combine(Top, "tests", "run", "simulation");
            Directory.CreateDirectory(run);
            if (!Directory.Exists(Path.Combine(run, "C:")))
                Process.Start("ln", "-sfn ../../../config \"" + Path.Combine(run, "C:") + "\"").WaitForExit();
            Directory.SetCurrentDirectory(run);
            // The licence is kept in a registry store of this run's own (Mono's machine store), begun empty: the
            // machine's store is never read or written by a test. The device-state file is the run's own too.
            string own = Directory.CreateDirectory(Path.Combine(run, Process.GetCurrentProcess().Id.ToString())).FullName;
            string registry = Path.Combine(own, "registry");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            Environment.SetEnvironmentVariable("COROBOT_DEVICES", Path.Combine(own, "devices.txt"));
            AppDomain.CurrentDomain.ProcessExit += delegate { Directory.Delete(own, true); };
            StartDisplay();
            Console.SetOut(new LogWriter(Console.Out));
            Assert.True(LicenseChecker.CreateTrialLicense(), "the trial licence could not be written");
            Assert.True(Directory.Exists(registry), "the trial licence went to another registry store");
            DssNode node = DssNode.Start(Port, Path.GetDirectoryName(typeof(Simulation).Assembly.Location));
            node.LoadManifest(Path.Combine(Top, "manifests", "simulation.manifest.xml"));
            // The environment logs CoroBotSim's reply to its InsertRobot once the arm, the last part, is in.
            Inserted("My CoroBot:Arm");
            Host.WaitUntil(() => Log().Any(line => line.Contains("/classpackenvironment") && (line.Contains("insterted") || line.Contains("simulated robot"))), 30000);
            return node;
        }

        /// <summary>Starts Xvfb on a free display when no display is set.</summary>
        private static void StartDisplay()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                Environment.SetEnvironmentVariable("DISPLAY", Host.StartXvfb());
        }

        /// <summary>The lines the node and its services have written to the console.</summary>
        public static string[] Log()
        {
            lock (_log) return _log.ToArray();
        }

        /// <summary>The lines written while the action runs.</summary>
        public static string[] LogDuring(Action action)
        {
            int before = Log().Length;
            action();
            return Log().Skip(before).ToArray();
        }

        public static T Forwarder<T>(string path) where T : IPortSet, new()
        {
            return Node.Forwarder<T>("http://localhost:" + Port + path);
        }

        /// <summary>The entities of these names, once the simulation engine has them inserted (a subscriber is told at once of those already in).</summary>
        public static Dictionary<string, VisualEntity> Inserted(params string[] names)
        {
            SimulationEnginePort notifications = new SimulationEnginePort();
            Host.Receive(SimulationEngine.GlobalInstancePort.Subscribe(names.Select(name => Partners.CreateEntityPartner("http://localhost/" + name)), notifications));
            Dictionary<string, VisualEntity> inserted = new Dictionary<string, VisualEntity>();
            Host.WaitUntil(() =>
            {
                InsertSimulationEntity insert;
                while (notifications.P0.Test(out insert))
                    inserted[insert.Body.State.Name] = insert.Body;
                return inserted.Count == names.Length;
            }, 30000);
            return inserted;
        }

        /// <summary>Runs the code on a thread of its own, as the node runs a service's constructor; Answer answers its dialogs.</summary>
        public static Thread Run(Action code)
        {
            Thread thread = new Thread(delegate() { code(); });
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        /// <summary>Answers the dialog of this title: types the entry into its text box (when given) and chooses the button.</summary>
        public static void Answer(string title, string entry, string button)
        {
            Form form = Dialog(title);
            form.Invoke((MethodInvoker)delegate
            {
                if (entry != null)
                    form.Controls.OfType<TextBox>().Single().Text = entry;
                form.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == button).PerformClick();
            });
        }

        /// <summary>The dialog of this title, once it is shown.</summary>
        public static Form Dialog(string title)
        {
            Form form = null;
            Host.WaitUntil(() => (form = OpenForm(title)) != null, 10000);
            return form;
        }

        private static Form OpenForm(string title)
        {
            try
            {
                return Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == title && form.Visible && form.IsHandleCreated);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>A service's page (GET), or its answer to a form (POST), as a browser gets it.</summary>
        public static HttpResponseMessage Http(string path, string form = null)
        {
            return Host.Http(Port, path, form);
        }

        /// <summary>Keeps the console's lines (as well as writing them).</summary>
        private class LogWriter : TextWriter
        {
            private readonly TextWriter _out;
            private readonly StringBuilder _line = new StringBuilder();

            public LogWriter(TextWriter output)
            {
                _out = output;
            }

            public override Encoding Encoding
            {
                get { return _out.Encoding; }
            }

            public override void Write(char value)
            {
                lock (_log)
                {
                    _out.Write(value);
                    if (value == '\n')
                    {
                        _log.Add(_line.ToString().TrimEnd('\r'));
                        _line.Length = 0;
                    }
                    else
                        _line.Append(value);
                }
            }

            public override void Write(string value)
            {
                foreach (char c in value ?? "")
                    Write(c);
            }

            public override void Flush()
            {
                _out.Flush();
            }
        }
    }
}
