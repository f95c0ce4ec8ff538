using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Hosting;
using Microsoft.Dss.ServiceModel.Dssp;
using Xunit;

namespace CoroBot
{
    /// <summary>What both test projects do with a node they host: wait, post, receive, ask over HTTP.</summary>
    public static class Host
    {
        /// <summary>A free port, so that test runs side by side don't meet.</summary>
        public static int FreePort()
        {
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The checkout's top folder (where Directory.Build.props is), above the test assembly.</summary>
        public static string FindTop()
        {
            string dir = Path.GetDirectoryName(typeof(Host).Assembly.Location);
            while (!File.Exists(Path.Combine(dir, "Directory.Build.props")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        /// <summary>A display of its own for the test run's windows (Xvfb, stopped at exit); its name (":N").</summary>
        public static string StartXvfb()
        {
            ProcessStartInfo start = new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            Process xvfb = Process.Start(start);
            xvfb.ErrorDataReceived += delegate { };
            xvfb.BeginErrorReadLine();
            AppDomain.CurrentDomain.ProcessExit += delegate { try { xvfb.Kill(); } catch (Exception) { } };
            string display = xvfb.StandardOutput.ReadLine();
            Assert.False(string.IsNullOrEmpty(display), "Xvfb did not start");
            return ":" + display.Trim();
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
        public static object Call(IPort port, DsspOperation operation, IPort notifications = null, int milliseconds = 5000)
        {
            if (notifications != null)
                ((ISubscribe)operation).NotificationPort = notifications;
            Func<int, object> wait = DssNode.Expect(operation.GetResponsePort());
            port.PostUnknownType(operation);
            object result = wait(milliseconds);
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

        private static readonly List<KeyValuePair<string, string>> _devices = new List<KeyValuePair<string, string>>();

        /// <summary>Sets entries ("name = value"; "name =" takes one away) of the device-state file the stand-ins read
        /// (the one COROBOT_DEVICES names).</summary>
        public static void SetDevices(params string[] lines)
        {
            lock (_devices)
            {
                foreach (string line in lines)
                {
                    string[] parts = line.Split('=');
                    _devices.RemoveAll(entry => entry.Key == parts[0].Trim());
                    if (parts[1].Trim() != "")
                        _devices.Add(new KeyValuePair<string, string>(parts[0].Trim(), parts[1].Trim()));
                }
                // Written beside it and put in its place, so that the boards, reading it meanwhile, see the old or the new.
                string path = Environment.GetEnvironmentVariable("COROBOT_DEVICES");
                File.WriteAllLines(path + ".new", _devices.Select(entry => entry.Key + " = " + entry.Value));
                if (File.Exists(path))
                    File.Replace(path + ".new", path, null);
                else
                    File.Move(path + ".new", path);
            }
            Thread.Sleep(200);
        }

        /// <summary>A service's page (GET), or its answer to a form (POST), as a browser gets it.</summary>
        public static HttpResponseMessage Http(int port, string path, string form = null)
        {
            using (HttpClient client = new HttpClient())
            {
                string uri = "http://127.0.0.1:" + port + path;
                HttpResponseMessage response = form == null ? client.GetAsync(uri).Result
                    : client.PostAsync(uri, new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
                Assert.True(response.IsSuccessStatusCode, "HTTP " + (int)response.StatusCode);
                return response;
            }
        }
    }
}
