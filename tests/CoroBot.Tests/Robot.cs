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
        public static readonly int Port = Host.FreePort();
        private static readonly List<string> _deviceLines = new List<string>();
        private static DssNode _node;

        public static readonly string Top = Host.FindTop();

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
            Host.SetDevices("encoder.10002 = 0", "encoder.10001 = 0", "interfacekit.10003 = 1", "sensor.0 = 700", "sensor.1 = 400", "sensor.2 = 400");
            DssNode node = DssNode.Start(Port, Path.GetDirectoryName(typeof(Robot).Assembly.Location));
            node.LoadManifest(Path.Combine(Top, "manifests", "robot.manifest.xml"));
            // The control panel in the same node, as ./start panel runs it; its window needs a display.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                Environment.SetEnvironmentVariable("DISPLAY", Host.StartXvfb());
            node.LoadManifest(Path.Combine(Top, "manifests", "panel.manifest.xml"));
            Host.WaitUntil(() => DeviceLines().Any(l => l.Contains("QP 31")), 30000);
            // The services' start-up moves settle before the first test.
            int count = -1;
            Host.WaitUntil(() => { Thread.Sleep(500); int now = DeviceLines().Length; bool quiet = now == count; count = now; return quiet; }, 30000);
            return node;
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

        public static string Http(string path, string form = null)
        {
            return Host.Http(Port, path, form).Content.ReadAsStringAsync().Result;
        }
    }
}
