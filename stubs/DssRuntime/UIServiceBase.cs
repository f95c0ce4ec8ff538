// Stand-in for members of the 2008 DSS runtime's service base (Microsoft.Dss.ServiceModel.DsspServiceBase) that
// the control panel uses: the port of the runtime's own control panel (its page of the node's services, which the
// stand-in does not have, so there is nothing to shut down) and logging an error with its fault.
using Microsoft.Dss.Hosting;
using W3C.Soap;

namespace Microsoft.Dss.ServiceModel.DsspServiceBase
{
    public class ControlPanelPort
    {
        public void Shutdown()
        {
        }
    }

    public abstract partial class DsspServiceBase
    {
        private readonly ControlPanelPort _controlPanelPort = new ControlPanelPort();

        protected ControlPanelPort ControlPanelPort
        {
            get { return _controlPanelPort; }
        }

        protected void LogError(object category, string message, Fault fault) { DssNode.Log("ERROR", this, message + " " + fault); }
    }
}
