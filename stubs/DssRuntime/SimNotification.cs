// Stand-in for the 2008 DSS runtime's service base (Microsoft.Dss.ServiceModel.DsspServiceBase): the notification
// of an operation named with its own type, SendNotification<Replace>(submgr, replace), as the simulated IR and arm
// services send it; the subscribers get the operation's body. Only the members the project's code uses.
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.Services.SubscriptionManager;

namespace Microsoft.Dss.ServiceModel.DsspServiceBase
{
    public abstract partial class DsspServiceBase
    {
        protected void SendNotification<T>(SubscriptionManagerPort submgrPort, T operation) where T : DsspOperation, new()
        {
            SendNotification(submgrPort, (DsspOperation)operation);
        }
    }
}
