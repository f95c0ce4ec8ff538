// Stand-in for the 2008 CCR runtime's WinForms adapter (Microsoft.Ccr.Adapters.WinForms) and the service base's
// WinFormsServicePort: the node's forms run on one STA UI thread, started when a service first posts to the port.
// RunForm creates a form there and shows it; FormInvoke runs a delegate there. Only the members the code uses.
using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Ccr.Adapters.WinForms;

namespace Microsoft.Ccr.Adapters.WinForms
{
    /// <summary>Asks the UI thread to create a form (with the given method) and show it.</summary>
    public class RunForm
    {
        public RunForm(Func<Form> creator)
        {
            Creator = creator;
        }

        public Func<Form> Creator { get; private set; }
    }

    /// <summary>The node's UI thread: forms are created, shown and touched there only.</summary>
    public class WinFormsServicePort
    {
        private static readonly object _lock = new object();
        private static Control _ui;

        public void Post(RunForm runForm)
        {
            FormInvoke(delegate { runForm.Creator().Show(); });
        }

        /// <summary>Runs the handler on the UI thread, after what was posted before; a failure is written out.</summary>
        public void FormInvoke(MethodInvoker handler)
        {
            UI.BeginInvoke(new MethodInvoker(delegate
            {
                try { handler(); }
                catch (Exception e) { Console.Error.WriteLine("Unhandled exception in a form handler: " + e); }
            }));
        }

        private static Control UI
        {
            get
            {
                lock (_lock)
                {
                    if (_ui == null)
                    {
                        ManualResetEvent ready = new ManualResetEvent(false);
                        Thread thread = new Thread(delegate()
                        {
                            Control ui = new Control();
                            IntPtr handle = ui.Handle;
                            _ui = ui;
                            ready.Set();
                            Application.Run();
                        });
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.IsBackground = true;
                        thread.Name = "WinForms";
                        thread.Start();
                        ready.WaitOne();
                    }
                    return _ui;
                }
            }
        }
    }
}

namespace Microsoft.Dss.ServiceModel.DsspServiceBase
{
    public abstract partial class DsspServiceBase
    {
        private static readonly WinFormsServicePort _winFormsServicePort = new WinFormsServicePort();

        protected WinFormsServicePort WinFormsServicePort
        {
            get { return _winFormsServicePort; }
        }
    }
}
