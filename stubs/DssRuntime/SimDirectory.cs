// Stand-in for the 2008 DSS runtime's directory entry of a service (Microsoft.Dss.ServiceModel.DsspServiceBase): a
// service enters the directory when its Start registers its handlers (base.Start), as on the runtime; a simulated
// service does that once its entity is inserted, so that until then directory queries do not find it.
namespace Microsoft.Dss.ServiceModel.DsspServiceBase
{
    public abstract partial class DsspServiceBase
    {
        /// <summary>Whether directory queries find the service: its handlers are registered.</summary>
        internal bool InDirectory
        {
            get { return _mainInterleave != null; }
        }
    }
}
