using Microsoft.Dss.Core.Attributes;

namespace Sample.DrawSquare
{
    /// <summary>The DrawSquare service's state: what it is doing now.</summary>
    [DataContract]
    public class DrawSquareState
    {
        [DataMember]
        public string CurrentAction { get; set; }
    }
}

namespace Sample.DrawSquare.Proxy
{
    [DataContract]
    public class DrawSquareState
    {
        [DataMember]
        public string CurrentAction { get; set; }
    }
}
