// Stand-in for the 2008 DSS runtime's host program: DssHost.exe /p:PORT /m:MANIFEST [/m:MANIFEST ...].
// Starts a node on http://127.0.0.1:PORT/ with the assemblies beside it and creates the services the manifests list;
// records the runtime's registry key (HKEY_LOCAL_MACHINE\Software\Microsoft\MSRS) where it is missing, as an installation does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.Dss.Hosting;
using Microsoft.Win32;

namespace Microsoft.Dss.Hosting
{
    public static class DssHost
    {
        public static int Main(string[] args)
        {
            int port = 50000;
            List<string> manifests = new List<string>();
            foreach (string arg in args)
            {
                int colon = arg.IndexOf(':');
                string name = colon < 0 ? arg : arg.Substring(0, colon).TrimStart('/', '-').ToLowerInvariant();
                string value = colon < 0 ? "" : arg.Substring(colon + 1);
                if (name == "p" || name == "port")
                    port = int.Parse(value);
                else if (name == "m" || name == "manifest")
                    manifests.Add(value);
                else
                {
                    Console.Error.WriteLine("usage: DssHost.exe /p:PORT /m:MANIFEST [/m:MANIFEST ...]");
                    return 2;
                }
            }
            // An installed runtime has its registry key; it is recorded where it is missing, in the machine's store.
            try
            {
                Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\MSRS").Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("The runtime's registry key could not be recorded: " + e.Message);
            }
            DssNode node = DssNode.Start(port, Path.GetDirectoryName(typeof(DssHost).Assembly.Location));
            foreach (string manifest in manifests)
                node.LoadManifest(manifest);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
