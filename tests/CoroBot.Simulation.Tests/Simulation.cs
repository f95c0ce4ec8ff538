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
    /// when none is set). The tests begin behind the licence check: the product's own trial licence is created first.
    /// </summary>
    public static class Simulation
    {
        /// <summary>A free port, so that test runs side by side don't meet.</summary>
        public static readonly int Port = FreePort();

        private static int FreePort()
        {
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
        private static readonly List<string> _log = new List<string>();
        private static DssNode _node;

        public static readonly string Top = FindTop();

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

        private static string FindTop()
        {
            string dir = Path.GetDirectoryName(typeof(Simulation).Assembly.Location);
            while (!File.Exists(Path.Combine(dir, "Directory.Build.props")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        private static DssNode Start()
        {
            string run = Path.Combine(Top, "tests", "run", "simulation");
            Directory.CreateDirectory(run);
            if (!Directory.Exists(Path.Combine(run, "C:")))
                Process.Start("ln", "-sfn ../../../config \"" + Path.Combine(run, "C:") + "\"").WaitForExit();
            Directory.SetCurrentDirectory(run);
            StartDisplay();
            Console.SetOut(new LogWriter(Console.Out));
            Assert.True(LicenseChecker.CreateTrialLicense(), "the trial licence could not be written");
            DssNode node = DssNode.Start(Port, Path.GetDirectoryName(typeof(Simulation).Assembly.Location));
            node.LoadManifest(Path.Combine(Top, "manifests", "simulation.manifest.xml"));
            // The environment logs CoroBotSim's reply to its InsertRobot once the arm, the last part, is in.
            Inserted("My CoroBot:Arm");
            WaitUntil(() => Log().Any(line => line.Contains("/classpackenvironment") && (line.Contains("insterted") || line.Contains("simulated robot"))), 30000);
            return node;
        }

        /// <summary>Starts Xvfb on a free display (it names the display once it is ready) when no display is set.</summary>
        private static void StartDisplay()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                return;
            ProcessStartInfo start = new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            Process xvfb = Process.Start(start);
            xvfb.ErrorDataReceived += delegate { };
            xvfb.BeginErrorReadLine();
            AppDomain.CurrentDomain.ProcessExit += delegate { try { Process.Start("kill", xvfb.Id.ToString()).WaitForExit(); } catch (Exception) { } };
            string display = xvfb.StandardOutput.ReadLine();
            Assert.False(string.IsNullOrEmpty(display), "Xvfb did not start");
            Environment.SetEnvironmentVariable("DISPLAY", ":" + display.Trim());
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
            Receive(SimulationEngine.GlobalInstancePort.Subscribe(names.Select(name => Partners.CreateEntityPartner("http://localhost/" + name)), notifications));
            Dictionary<string, VisualEntity> inserted = new Dictionary<string, VisualEntity>();
            WaitUntil(() =>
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
            Form form = null;
            WaitUntil(() => (form = OpenForm(title)) != null, 10000);
            form.Invoke((MethodInvoker)delegate
            {
                if (entry != null)
                    form.Controls.OfType<TextBox>().Single().Text = entry;
                form.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == button).PerformClick();
            });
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

        public static void WaitUntil(Func<bool> condition, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out");
                Thread.Sleep(20);
            }
        }

        /// <summary>The first response on a port set, as the code's Choice would take it.</summary>
        public static object Receive<T0, T1>(PortSet<T0, T1> port, int milliseconds = 5000)
        {
            object result = null;
            ManualResetEvent done = new ManualResetEvent(false);
            Arbiter.Choice(port, delegate(T0 a) { result = a; done.Set(); }, delegate(T1 b) { result = b; done.Set(); }).Run(null);
            Assert.True(done.WaitOne(milliseconds), "no response");
            return result;
        }

        /// <summary>Posts an operation and returns its response.</summary>
        public static object Call(IPort port, DsspOperation operation, int milliseconds = 5000)
        {
            Func<int, object> wait = DssNode.Expect(operation.GetResponsePort());
            port.PostUnknownType(operation);
            object result = wait(milliseconds);
            Assert.True(result != null, "no response");
            return result;
        }

        /// <summary>Posts a subscription whose notifications go to the port and returns its response.</summary>
        public static object Subscribe(IPort port, DsspOperation subscribe, IPort notifications)
        {
            ((ISubscribe)subscribe).NotificationPort = notifications;
            return Call(port, subscribe);
        }

        /// <summary>The next item of type T posted to a notification port.</summary>
        public static T Next<T>(Port<T> port, int milliseconds = 5000)
        {
            T result = default(T);
            ManualResetEvent done = new ManualResetEvent(false);
            Arbiter.Receive(false, port, delegate(T item) { result = item; done.Set(); }).Run(null);
            Assert.True(done.WaitOne(milliseconds), "no notification");
            return result;
        }

        /// <summary>A service's page (GET), or its answer to a form (POST), as a browser gets it.</summary>
        public static HttpResponseMessage Http(string path, string form = null)
        {
            using (HttpClient client = new HttpClient())
            {
                string uri = "http://127.0.0.1:" + Port + path;
                HttpResponseMessage response = form == null ? client.GetAsync(uri).Result
                    : client.PostAsync(uri, new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
                Assert.True(response.IsSuccessStatusCode, "HTTP " + (int)response.StatusCode);
                return response;
            }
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
