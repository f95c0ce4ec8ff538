using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorvoVo.Robotics.Services.CoroBotUIPanels;
using Xunit;
using drive = NorvoVo.Robotics.Services.CoroBotDrive.Proxy;

namespace CoroBot.Simulation.Tests
{
    /// <summary>The control panel in the simulation's node, as ./start simulation-panel runs it.</summary>
    public class PanelOnSimulationTests
    {
        [Fact]
        public void ThePanelConnectsToTheSimulatedRobotAndDrivesIt()
        {
            Simulation.Node.LoadManifest(Path.Combine(Simulation.Top, "manifests", "panel.manifest.xml"));
            MainUI form = null;
            Host.WaitUntil(() => (form = Application.OpenForms.OfType<MainUI>().FirstOrDefault()) != null, 20000);

            form.Invoke((MethodInvoker)delegate { form.connectionState = MainUI.ConnectionState.UI_CONNECTING; });
            form.m_eventsPort.PostUnknownType(new OnConnect(form, "http://localhost:" + Simulation.Port + "/directory"));
            Host.WaitUntil(() => form.connectionState == MainUI.ConnectionState.UI_CONNECTED, 20000);

            try
            {
                drive.CoroBotDriveOperations simulatedDrive = Simulation.Forwarder<drive.CoroBotDriveOperations>("/SimulatedCoroBotDrive");
                form.m_eventsPort.PostUnknownType(new OnDriveMove(form, 0.5, 0, true));
                Host.WaitUntil(() => ((drive.CoroBotDriveState)Host.Receive(simulatedDrive.Get())).Translation == 0.5);
                form.m_eventsPort.PostUnknownType(new OnDriveMove(form, 0, 0, true));
            }
            finally
            {
                // Closed, as its close box would (it disconnects first), so that no window of the node's UI thread
                // is open while other tests show the licence dialogs on threads of their own (Mono's X11 driver
                // keeps one caret for all threads).
                form.BeginInvoke(new MethodInvoker(form.Close));
                Host.WaitUntil(() => form.IsDisposed, 20000);
            }
        }
    }
}
