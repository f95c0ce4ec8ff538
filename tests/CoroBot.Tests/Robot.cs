using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Hosting;
using Microsoft.Dss.ServiceModel.Dssp;
using Xunit;

namespace CoroBot.Tests
{
    /// <summary>
    /// The robot as the start command runs it, once for all tests: a node with the robot manifest, in a working
    /// directory where C:/config.xml is the shipped settings and COM1 the SSC-32 board stand-in (socat).
    /// </summary>
    public static class Robot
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
        private static readonly List<string> _deviceLines = new List<string>();
        private static DssNode _node;

        public static readonly string Top = FindTop();

        /// <summary>The working directory of this test run (the node's, as run/ is the start command's).</summary>
        private static readonly string Run = Path.Combine(Top, "tests", "run", Process.GetCurrentProcess().Id.ToString());

        public static DssNode Node
        {
            get
            {
                lock (typeof(Robot))
                {
                    if (_node == null)
                        _node = Start();
                    return _node;
                }
            }
        }

        private static string FindTop()
        {
            string dir = Path.GetDirectoryName(typeof(Robot).Assembly.Location);
            while (!File.Exists(Path.Combine(dir, "Directory.Build.props")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        private static DssNode Start()
        {
            string run = Run;
            Directory.CreateDirectory(run);
            if (!Directory.Exists(Path.Combine(run, "C:")))
                Process.Start("ln", "-sfn \"" + Path.Combine(Top, "config") + "\" \"" + Path.Combine(run, "C:") + "\"").WaitForExit();
            File.Delete(Path.Combine(run, "COM1"));
            ProcessStartInfo socat = new ProcessStartInfo("socat",
                "PTY,link=" + Path.Combine(run, "COM1") + ",raw,echo=0 EXEC:\"mono " + Path.Combine(Top, "bin", "Ssc32Device.exe") + "\"");
            socat.UseShellExecute = false;
            socat.RedirectStandardError = true;
            Process device = Process.Start(socat);
            device.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs e)
            {
                if (e.Data != null)
                    lock (_deviceLines) _deviceLines.Add(e.Data);
            };
            device.BeginErrorReadLine();
            AppDomain.CurrentDomain.ProcessExit += delegate { try { device.Kill(); } catch (Exception) { } };
            for (int i = 0; i < 100 && !File.Exists(Path.Combine(run, "COM1")); i++)
                Thread.Sleep(100);
            Directory.SetCurrentDirectory(run);
            Environment.SetEnvironmentVariable("COROBOT_DEVICES", Path.Combine(run, "devices.txt"));
            // The encoder boards are listed higher serial number first; the service orders them.
            SetDevices("encoder.10002 = 0", "encoder.10001 = 0", "interfacekit.10003 = 1", "sensor.0 = 700", "sensor.1 = 400", "sensor.2 = 400");
            DssNode node = DssNode.Start(Port, Path.GetDirectoryName(typeof(Robot).Assembly.Location));
            node.LoadManifest(Path.Combine(Top, "manifests", "robot.manifest.xml"));
            // The control panel in the same node, as ./start panel runs it; its window needs a display.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                Environment.SetEnvironmentVariable("DISPLAY", StartXvfb());
            node.LoadManifest(Path.Combine(Top, "manifests", "panel.manifest.xml"));
            WaitUntil(() => DeviceLines().Any(l => l.Contains("QP 31")), 30000);
            // The services' start-up moves settle before the first test.
            int count = -1;
            WaitUntil(() => { Thread.Sleep(500); int now = DeviceLines().Length; bool quiet = now == count; count = now; return quiet; }, 30000);
            return node;
        }

        /// <summary>A display of its own for the test run's windows; its name (":N").</summary>
        private static string StartXvfb()
        {
            ProcessStartInfo start = new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            Process xvfb = Process.Start(start);
            xvfb.ErrorDataReceived += delegate { };
            xvfb.BeginErrorReadLine();
            AppDomain.CurrentDomain.ProcessExit += delegate { try { xvfb.Kill(); } catch (Exception) { } };
            return ":" + xvfb.StandardOutput.ReadLine();
        }

        private static readonly List<KeyValuePair<string, string>> _devices = new List<KeyValuePair<string, string>>();

        /// <summary>Sets entries ("name = value") of the device-state file the stand-in boards read.</summary>
        public static void SetDevices(params string[] lines)
        {
            lock (_devices)
            {
                foreach (string line in lines)
                {
                    string[] parts = line.Split('=');
                    _devices.RemoveAll(entry => entry.Key == parts[0].Trim());
                    _devices.Add(new KeyValuePair<string, string>(parts[0].Trim(), parts[1].Trim()));
                }
                File.WriteAllLines(Path.Combine(Run, "devices.txt"), _devices.Select(entry => entry.Key + " = " + entry.Value));
            }
            Thread.Sleep(200);
        }

        public static T Forwarder<T>(string path) where T : IPortSet, new()
        {
            return Node.Forwarder<T>("http://localhost:" + Port + path);
        }

        public static string[] DeviceLines()
        {
            lock (_deviceLines) return _deviceLines.ToArray();
        }

        /// <summary>The device lines that arrive while the action runs (and shortly after).</summary>
        public static string[] DeviceLinesDuring(Action action, int settleMilliseconds = 300)
        {
            int before = DeviceLines().Length;
            action();
            Thread.Sleep(settleMilliseconds);
            return DeviceLines().Skip(before).ToArray();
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

        /// <summary>Posts an operation (with a notification port, for a subscribe) and returns its response.</summary>
        public static object Call(IPort port, DsspOperation operation, IPort notifications = null)
        {
            if (notifications != null)
                ((ISubscribe)operation).NotificationPort = notifications;
            Func<int, object> wait = DssNode.Expect(operation.GetResponsePort());
            port.PostUnknownType(operation);
            object result = wait(5000);
            Assert.True(result != null, "no response");
            return result;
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

        public static string Http(string path, string form = null)
        {
            using (HttpClient client = new HttpClient())
            {
                string uri = "http://127.0.0.1:" + Port + path;
                HttpResponseMessage response = form == null ? client.GetAsync(uri).Result
                    : client.PostAsync(uri, new StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
                Assert.True(response.IsSuccessStatusCode, "HTTP " + (int)response.StatusCode);
                return response.Content.ReadAsStringAsync().Result;
            }
        }
    }
}
