// Stand-in for the 2008 DSS runtime's message types (W3C.Soap, Microsoft.Dss.Core, Microsoft.Dss.Core.Attributes,
// Microsoft.Dss.Core.Transforms, Microsoft.Dss.ServiceModel.Dssp, Microsoft.Dss.Core.DsspHttp,
// Microsoft.Dss.Core.DsspHttpUtilities): operations, request and response bodies, faults, attributes.
// Only the members the project's code uses.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Web;
using System.Xml;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using W3C.Soap;

namespace W3C.Soap
{
    public enum FaultCodes
    {
        Receiver,
        Sender,
        VersionMismatch,
        MustUnderstand,
        DataEncodingUnknown
    }

    [DataContract]
    public class ReasonText
    {
        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Lang { get; set; }

        public override string ToString()
        {
            return Value;
        }
    }

    [DataContract]
    public class FaultCode
    {
        [DataMember]
        public FaultCodes Value { get; set; }

        [DataMember]
        public XmlQualifiedName Subcode { get; set; }
    }

    [DataContract]
    public class Fault
    {
        [DataMember]
        public FaultCode Code { get; set; }

        [DataMember]
        public ReasonText[] Reason { get; set; }

        public static Fault FromCodeSubcodeReason(FaultCodes code, XmlQualifiedName subcode, string reason)
        {
            Fault fault = new Fault();
            fault.Code = new FaultCode { Value = code, Subcode = subcode };
            fault.Reason = new ReasonText[] { new ReasonText { Value = reason, Lang = "en-US" } };
            return fault;
        }

        public static Fault FromException(Exception exception)
        {
            return FromCodeSubcodeReason(FaultCodes.Receiver, Microsoft.Dss.ServiceModel.Dssp.DsspFaultCodes.OperationFailed,
                exception == null ? "" : exception.Message);
        }

        public override string ToString()
        {
            return "Fault: " + (Reason != null && Reason.Length > 0 ? Reason[0].Value : "") + (Code != null && Code.Subcode != null ? " (" + Code.Subcode.Name + ")" : "");
        }
    }
}

namespace Microsoft.Dss.Core
{
    public interface IDssSerializable
    {
        void CopyTo(IDssSerializable target);
        object Clone();
        void Serialize(BinaryWriter writer);
        object Deserialize(BinaryReader reader);
    }

    /// <summary>What a service is handed as its Environment; the node it runs in.</summary>
    public class ServiceEnvironment
    {
    }
}

namespace Microsoft.Dss.Core.Attributes
{
    public delegate object Transform(object transformFrom);

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
    public class DataContractAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DataMemberAttribute : Attribute
    {
        public bool IsRequired { get; set; }
        public int Order { get; set; }
        public bool IsObservable { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ContractAttribute : Attribute
    {
        public ContractAttribute(string identifier) { Identifier = identifier; }
        public string Identifier { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class AlternateContractAttribute : Attribute
    {
        public AlternateContractAttribute(string identifier) { Identifier = identifier; }
        public string Identifier { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
    public class ServicePortAttribute : Attribute
    {
        public ServicePortAttribute() { }
        public ServicePortAttribute(string path) { Path = path; }
        public string Path { get; private set; }
        public bool AllowMultipleInstances { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class AlternateServicePortAttribute : Attribute
    {
        public AlternateServicePortAttribute(string path) { Path = path; }
        public string Path { get; private set; }
        public string AlternateContract { get; set; }
        public bool AllowMultipleInstances { get; set; }
    }

    public enum PartnerCreationPolicy
    {
        UseExisting,
        UseExistingOrCreate,
        CreateAlways,
        UsePartnerListEntry
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class PartnerAttribute : Attribute
    {
        public PartnerAttribute(string name) { Name = name; }
        public string Name { get; private set; }
        public string Contract { get; set; }
        public PartnerCreationPolicy CreationPolicy { get; set; }
        public bool Optional { get; set; }
    }

    public enum ServiceHandlerBehavior
    {
        Concurrent,
        Exclusive,
        Teardown
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ServiceHandlerAttribute : Attribute
    {
        public ServiceHandlerAttribute(ServiceHandlerBehavior behavior) { Behavior = behavior; }
        public ServiceHandlerBehavior Behavior { get; private set; }
        public string PortFieldName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class EmbeddedResourceAttribute : Attribute
    {
        public EmbeddedResourceAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public class DssCategoryAttribute : Attribute
    {
        public DssCategoryAttribute(string category) { Category = category; }
        public string Category { get; private set; }
    }
}

namespace Microsoft.Dss.Core.Transforms
{
    using Microsoft.Dss.Core.Attributes;

    /// <summary>The registry of proxy-to-service and service-to-proxy transforms that the forwarder converts with.</summary>
    public class TransformBase
    {
        private static readonly Dictionary<Type, Transform> _transforms = new Dictionary<Type, Transform>();

        public static void AddProxyTransform(Type proxyType, Transform transform)
        {
            lock (_transforms) _transforms[proxyType] = transform;
        }

        public static void AddSourceTransform(Type sourceType, Transform transform)
        {
            lock (_transforms) _transforms[sourceType] = transform;
        }

        /// <summary>The transform registered for a value's type or its nearest base type, or null.</summary>
        public static Transform Find(Type type)
        {
            lock (_transforms)
            {
                for (Type t = type; t != null; t = t.BaseType)
                {
                    Transform transform;
                    if (_transforms.TryGetValue(t, out transform))
                        return transform;
                }
            }
            return null;
        }
    }
}

namespace Microsoft.Dss.ServiceModel.Dssp
{
    public static class DsspFaultCodes
    {
        private const string Ns = "http://schemas.microsoft.com/xw/2004/10/dssp.html";
        public static readonly XmlQualifiedName UnknownEntry = new XmlQualifiedName("UnknownEntry", Ns);
        public static readonly XmlQualifiedName OperationFailed = new XmlQualifiedName("OperationFailed", Ns);
        public static readonly XmlQualifiedName ActionNotSupported = new XmlQualifiedName("ActionNotSupported", Ns);
        public static readonly XmlQualifiedName DuplicateEntry = new XmlQualifiedName("DuplicateEntry", Ns);
        public static readonly XmlQualifiedName ResponseTimeout = new XmlQualifiedName("ResponseTimeout", Ns);
    }

    /// <summary>The kinds of operation a notification can carry.</summary>
    public enum DsspActions
    {
        UpdateRequest,
        ReplaceRequest,
        InsertRequest,
        DeleteRequest,
        SubmitRequest
    }

    public class DsspResponsePort<T> : PortSet<T, Fault>
    {
    }

    /// <summary>The untyped face of every operation: the node and the forwarder work through it.</summary>
    public abstract class DsspOperation
    {
        internal object BodyObject;
        internal IPortSet ResponsePortObject;

        public static readonly TimeSpan DefaultShortTimeSpan = TimeSpan.FromSeconds(30);

        /// <summary>How long the sender waits for the response (the stand-in does not time out).</summary>
        public TimeSpan TimeSpan { get; set; }

        public object GetBody() { return BodyObject; }
        public void SetBody(object body) { BodyObject = body; }
        public IPortSet GetResponsePort() { return ResponsePortObject; }
        public abstract Type BodyType { get; }
    }

    public class DsspOperation<TBody, TResponse> : DsspOperation where TResponse : IPortSet, new()
    {
        /// <summary>A new operation carries a new body (when its type has a public parameterless constructor).</summary>
        public DsspOperation() : this(NewBody(), new TResponse()) { }
        public DsspOperation(TBody body) : this(body, new TResponse()) { }

        public DsspOperation(TBody body, TResponse responsePort)
        {
            BodyObject = body;
            ResponsePortObject = responsePort;
        }

        private static TBody NewBody()
        {
            Type type = typeof(TBody);
            if (type.IsClass && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                return (TBody)Activator.CreateInstance(type);
            return default(TBody);
        }

        public TBody Body
        {
            get { return (TBody)BodyObject; }
            set { BodyObject = value; }
        }

        public TResponse ResponsePort
        {
            get { return (TResponse)ResponsePortObject; }
            set { ResponsePortObject = value; }
        }

        public override Type BodyType
        {
            get { return typeof(TBody); }
        }
    }

    public class Get<TBody, TResponse> : DsspOperation<TBody, TResponse> where TResponse : IPortSet, new()
    {
        public Get() { }
        public Get(TBody body) : base(body) { }
        public Get(TBody body, TResponse responsePort) : base(body, responsePort) { }
    }

    public class Replace<TBody, TResponse> : DsspOperation<TBody, TResponse> where TResponse : IPortSet, new()
    {
        public Replace() { }
        public Replace(TBody body) : base(body) { }
        public Replace(TBody body, TResponse responsePort) : base(body, responsePort) { }
    }

    public class Update<TBody, TResponse> : DsspOperation<TBody, TResponse> where TResponse : IPortSet, new()
    {
        public Update() { }
        public Update(TBody body) : base(body) { }
        public Update(TBody body, TResponse responsePort) : base(body, responsePort) { }
    }

    public class Submit<TBody, TResponse> : DsspOperation<TBody, TResponse> where TResponse : IPortSet, new()
    {
        public Submit() { }
        public Submit(TBody body) : base(body) { }
        public Submit(TBody body, TResponse responsePort) : base(body, responsePort) { }
    }

    public class Insert<TBody, TResponse> : DsspOperation<TBody, TResponse> where TResponse : IPortSet, new()
    {
        public Insert() { }
        public Insert(TBody body) : base(body) { }
        public Insert(TBody body, TResponse responsePort) : base(body, responsePort) { }
    }

    public class Delete<TBody, TResponse> : DsspOperation<TBody, TResponse> where TResponse : IPortSet, new()
    {
        public Delete() { }
        public Delete(TBody body) : base(body) { }
        public Delete(TBody body, TResponse responsePort) : base(body, responsePort) { }
    }

    public class Query<TBody, TResponse> : DsspOperation<TBody, TResponse> where TResponse : IPortSet, new()
    {
        public Query() { }
        public Query(TBody body) : base(body) { }
        public Query(TBody body, TResponse responsePort) : base(body, responsePort) { }
    }

    /// <summary>An operation that carries the port that notifications go to.</summary>
    public interface ISubscribe
    {
        IPort NotificationPort { get; set; }
        Port<Shutdown> NotificationShutdownPort { get; set; }
    }

    public class Subscribe<TBody, TResponse> : DsspOperation<TBody, TResponse>, ISubscribe where TResponse : IPortSet, new()
    {
        public Subscribe() { }
        public Subscribe(TBody body) : base(body) { }
        public Subscribe(TBody body, TResponse responsePort) : base(body, responsePort) { }
        public IPort NotificationPort { get; set; }
        /// <summary>A Shutdown posted here ends the subscription: its notifications go nowhere any more.</summary>
        public Port<Shutdown> NotificationShutdownPort { get; set; }
    }

    public class ReliableSubscribe<TBody, TResponse> : Subscribe<TBody, TResponse> where TResponse : IPortSet, new()
    {
        public ReliableSubscribe() { }
        public ReliableSubscribe(TBody body) : base(body) { }
        public ReliableSubscribe(TBody body, TResponse responsePort) : base(body, responsePort) { }
    }

    [DataContract]
    public class GetRequestType
    {
        public static readonly GetRequestType Instance = new GetRequestType();
    }

    [DataContract]
    public class LookupRequestType
    {
    }

    [DataContract]
    public class LookupResponse
    {
        [DataMember]
        public string Service { get; set; }

        [DataMember]
        public string Contract { get; set; }
    }

    [DataContract]
    public class DropRequestType
    {
        public static readonly DropRequestType Instance = new DropRequestType();
    }

    [DataContract]
    public class DefaultDropResponseType
    {
        public static readonly DefaultDropResponseType Instance = new DefaultDropResponseType();
    }

    [DataContract]
    public class DefaultReplaceResponseType
    {
        public static readonly DefaultReplaceResponseType Instance = new DefaultReplaceResponseType();
    }

    [DataContract]
    public class DefaultUpdateResponseType
    {
        public static readonly DefaultUpdateResponseType Instance = new DefaultUpdateResponseType();
    }

    [DataContract]
    public class DefaultSubmitResponseType
    {
        public static readonly DefaultSubmitResponseType Instance = new DefaultSubmitResponseType();
    }

    [DataContract]
    public class DefaultInsertResponseType
    {
        public static readonly DefaultInsertResponseType Instance = new DefaultInsertResponseType();
    }

    [DataContract]
    public class DefaultDeleteResponseType
    {
        public static readonly DefaultDeleteResponseType Instance = new DefaultDeleteResponseType();
    }

    [DataContract]
    public class SubscribeRequestType
    {
        [DataMember]
        public string Subscriber { get; set; }

        [DataMember]
        public List<string> TypeFilter { get; set; }
    }

    [DataContract]
    public class ReliableSubscribeRequestType : SubscribeRequestType
    {
    }

    [DataContract]
    public class SubscribeResponseType
    {
        [DataMember]
        public string Subscriber { get; set; }

        [DataMember]
        public string SubscriptionManager { get; set; }
    }

    public class DsspDefaultLookup : DsspOperation<LookupRequestType, PortSet<LookupResponse, Fault>>
    {
        public DsspDefaultLookup() { }
        public DsspDefaultLookup(LookupRequestType body) : base(body) { }
        public DsspDefaultLookup(LookupRequestType body, PortSet<LookupResponse, Fault> responsePort) : base(body, responsePort) { }
    }

    public class DsspDefaultDrop : DsspOperation<DropRequestType, PortSet<DefaultDropResponseType, Fault>>
    {
        public static DsspDefaultDrop Instance
        {
            get { return new DsspDefaultDrop(); }
        }

        public DsspDefaultDrop() { }
        public DsspDefaultDrop(DropRequestType body) : base(body) { }
        public DsspDefaultDrop(DropRequestType body, PortSet<DefaultDropResponseType, Fault> responsePort) : base(body, responsePort) { }
    }

    [DataContract]
    public class PartnerType
    {
        public PartnerType() { }

        public PartnerType(string service, string contract, XmlQualifiedName name)
        {
            Service = service;
            Contract = contract;
            Name = name;
        }

        [DataMember]
        public XmlQualifiedName Name { get; set; }

        [DataMember]
        public string Contract { get; set; }

        [DataMember]
        public string Service { get; set; }
    }

    [DataContract]
    public class ServiceInfoType
    {
        public ServiceInfoType() { PartnerList = new List<PartnerType>(); }

        public ServiceInfoType(string contract) : this() { Contract = contract; }

        public ServiceInfoType(string contract, string service) : this() { Contract = contract; Service = service; }

        [DataMember]
        public string Contract { get; set; }

        [DataMember]
        public string Service { get; set; }

        [DataMember]
        public List<PartnerType> PartnerList { get; set; }
    }

    [DataContract]
    public class CreateResponse
    {
        public CreateResponse() { }
        public CreateResponse(string service) { Service = service; }

        [DataMember]
        public string Service { get; set; }
    }

    /// <summary>Handed to a service's constructor by the node.</summary>
    public class DsspServiceCreationPort : Port<CreateResponse>
    {
    }
}

namespace Microsoft.Dss.Core.DsspHttp
{
    using Microsoft.Dss.ServiceModel.Dssp;

    public class HttpRequestType
    {
        public HttpListenerContext Context { get; set; }
    }

    public class HttpGetRequestType : HttpRequestType
    {
        public HttpGetRequestType() { }
        public HttpGetRequestType(HttpListenerContext context) { Context = context; }
    }

    public class HttpPostRequestType : HttpRequestType
    {
        public HttpPostRequestType() { }
        public HttpPostRequestType(HttpListenerContext context) { Context = context; }
    }

    /// <summary>The reply to an HTTP request: a status and a state to write (as XML, through the XSLT when given).</summary>
    public class HttpResponseType
    {
        public HttpResponseType() { StatusCode = HttpStatusCode.OK; }
        public HttpResponseType(object body) : this(HttpStatusCode.OK, body) { }
        public HttpResponseType(HttpStatusCode statusCode, object body) : this(statusCode, body, null) { }

        public HttpResponseType(HttpStatusCode statusCode, object body, string mediaResource)
        {
            StatusCode = statusCode;
            Body = body;
            MediaResource = mediaResource;
        }

        public HttpStatusCode StatusCode { get; set; }
        public object Body { get; set; }
        public string MediaResource { get; set; }
    }

    public class HttpGet : DsspOperation<HttpGetRequestType, DsspResponsePort<HttpResponseType>>
    {
        public HttpGet() { }
        public HttpGet(HttpGetRequestType body) : base(body) { }
        public HttpGet(HttpGetRequestType body, DsspResponsePort<HttpResponseType> responsePort) : base(body, responsePort) { }
    }

    public class HttpPost : DsspOperation<HttpPostRequestType, DsspResponsePort<HttpResponseType>>
    {
        public HttpPost() { }
        public HttpPost(HttpPostRequestType body) : base(body) { }
        public HttpPost(HttpPostRequestType body, DsspResponsePort<HttpResponseType> responsePort) : base(body, responsePort) { }
    }
}

namespace Microsoft.Dss.Core.DsspHttpUtilities
{
    /// <summary>Reads an HTTP request's url-encoded form into a NameValueCollection on ResultPort.</summary>
    public class ReadFormData
    {
        public ReadFormData(HttpListenerContext context)
        {
            Context = context;
            ResultPort = new PortSet<NameValueCollection, Exception>();
        }

        public HttpListenerContext Context { get; private set; }
        public PortSet<NameValueCollection, Exception> ResultPort { get; private set; }
    }

    public class DsspHttpUtilitiesPort : Port<ReadFormData>
    {
        public DsspHttpUtilitiesPort()
        {
            Arbiter.Receive<ReadFormData>(true, this, Read).Run(null);
        }

        private static void Read(ReadFormData request)
        {
            try
            {
                HttpListenerRequest http = request.Context.Request;
                string text;
                using (StreamReader reader = new StreamReader(http.InputStream, http.ContentEncoding ?? System.Text.Encoding.UTF8))
                    text = reader.ReadToEnd();
                request.ResultPort.Post(HttpUtility.ParseQueryString(text));
            }
            catch (Exception e)
            {
                request.ResultPort.Post(e);
            }
        }
    }

    public static class DsspHttpUtilitiesService
    {
        /// <summary>
        /// The environment argument is ignored in this stub: each call returns a new port with its
        /// own persistent receiver, which reads the form directly, and no service is created in any
        /// node.
        /// </summary>
        public static DsspHttpUtilitiesPort Create(Microsoft.Dss.Core.ServiceEnvironment environment)
        {
            return new DsspHttpUtilitiesPort();
        }
    }
}
