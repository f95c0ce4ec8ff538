namespace NorvoVo.Robotics.Services.CoroBotIR.Proxy
{
    // These imports brings in the core Microsoft DSS types used by services
    using Microsoft.Ccr.Core;
    using Microsoft.Dss.Core;
    using Microsoft.Dss.Core.Attributes;
    using Microsoft.Dss.Runtime;
    using Microsoft.Dss.Services.Constructor;
    using Microsoft.Dss.ServiceModel.Dssp;
    using Microsoft.Dss.Services.ContractModel;
    using Microsoft.Dss.Services.ContractManager;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;
    using W3C.Soap;
    using Microsoft.Dss.Core.DsspHttp;
    
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", 
        Justification="This class must be called Contract.")]
    [XmlType(IncludeInSchema=false)]
    public sealed class Contract
    {
        /// <summary>
        /// The DSS contract identifier for this service. This is the string
        /// that will be used over the wire upon service registration, and
        /// can be used by other services to identify its message exchange
        /// endpoints.
        /// </summary>
        public const String Identifier = "http://www.norvovo.com/2007/05/corobotir.html";
        
        /// <summary>
        /// The DSS contract service model.  This is a standard DSS service contract,
        /// preloaded from the XML configuration file.  The model is used by the
        /// runtime's service loader to create service stubs, to find message recipients,
        /// to validate messages, and to serialize service and contract types.
        /// </summary>
        static public List<ServiceSummary> ServiceModel()
        {
            // create a service model loader
            ServiceSummaryLoader loader = new ServiceSummaryLoader();
            // get the service summary for this contract's types and asembly
            return loader.GetServiceSummaries(typeof(Contract).Assembly);
        }
        
        /// <summary>
        /// Create a remote service instance
        /// </summary>
        static public DsspResponsePort<CreateResponse> CreateService(
           ConstructorPort contructorServicePort,
           params PartnerType[] partners)
        {
            DsspResponsePort<CreateResponse> response = new DsspResponsePort<CreateResponse>();

            // The contract identifier is what the constructor service uses to pick which service
            // to start, so it must stay equal to the namespace on the state type and the string
            // registered by the service itself.
            ServiceInfoType serviceInfo = new ServiceInfoType(Contract.Identifier, null);
            // With no partners, or a null array passed through the overload below, PartnerList is
            // left as the constructor left it instead of being set to an empty list.
            if (partners != null)
            {
                serviceInfo.PartnerList = new List<PartnerType>(partners);
            }
            
            // The caller's response port goes into the request, so the reply arrives
            // asynchronously on the port returned below; nothing here waits for the service to
            // start.
            Create create = new Create(serviceInfo, response);
            contructorServicePort.Post(create);
            return response;
        }

        /// <summary>
        /// Create a remote service instance with no initial state
        /// </summary>
        static public DsspResponsePort<CreateResponse> CreateService(
           ConstructorPort contructorServicePort)
        {
            // Passing null explicitly binds to the params array itself, so partners is null rather
            // than an empty array, and the null check above skips the partner list.
            return CreateService(contructorServicePort, null);
        }

    }
    
    /// <summary>
    /// CoroBotIR State
    /// </summary>
    [XmlRoot("CoroBotIRState", Namespace = "http://www.norvovo.com/2007/05/corobotir.html")]
    [DataContract()]
    public class CoroBotIRState : ICloneable, IDssSerializable
    {
        /// <summary>
        /// Carried over the wire as a 32-bit signed value; incrementing past int.MaxValue wraps to
        /// a negative number unless the arithmetic is checked.
        /// </summary>
        private int _outSequenceNumber;
        
        /// <summary>
        /// Last distance read by the front sensor; the unit and valid range are set by the service
        /// that fills it, not by this type.
        /// </summary>
        private double _lastFrontRange;
        
        private double _lastBackRange;
        
        /// <summary>
        /// Only members marked DataMember are part of the contract and its serialization; a new
        /// field without the attribute is not sent to other services.
        /// </summary>
        [DataMember()]
        public int OutSequenceNumber
        {
            get { return _outSequenceNumber; }
            set { _outSequenceNumber = value; }
        }
        
        [DataMember()]
        public double LastFrontRange
        {
            get { return _lastFrontRange; }
            set { _lastFrontRange = value; }
        }
        
        [DataMember()]
        public double LastBackRange
        {
            get { return _lastBackRange; }
            set { _lastBackRange = value; }
        }
        
        /// <summary>
        /// Copy To
        /// </summary>
        public virtual void CopyTo(IDssSerializable target)
        {
            // Only a CoroBotIRState or a subclass is accepted; any other IDssSerializable, or
            // null, fails the cast and ends in an ArgumentException rather than a partial copy.
            CoroBotIRState copyTarget = target as CoroBotIRState;
            if (copyTarget == null)
                throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", this.GetType().FullName));
            // Each field must be listed here, in Clone and in Serialize/Deserialize; a new data
            // member left out of any of them is silently dropped on that path.
            copyTarget.OutSequenceNumber = this.OutSequenceNumber;
            copyTarget.LastFrontRange = this.LastFrontRange;
            copyTarget.LastBackRange = this.LastBackRange;
        }
        
        /// <summary>
        /// Clone
        /// </summary>
        public virtual object Clone()
        {
            // All three members are value types, so copying them field by field gives a copy that
            // shares nothing with this instance.
            CoroBotIRState target = new CoroBotIRState();
            target.OutSequenceNumber = this.OutSequenceNumber;
            target.LastFrontRange = this.LastFrontRange;
            target.LastBackRange = this.LastBackRange;
            return target;
        }
        
        /// <summary>
        /// Serialize
        /// </summary>
        public virtual void Serialize(BinaryWriter writer)
        {
            // Field order here is the wire format: an Int32 followed by two doubles, 20 bytes in
            // all. Deserialize reads them back in the same order, so reordering, adding or
            // retyping a field here must be matched there or every later value is read from the
            // wrong offset.
            writer.Write(this.OutSequenceNumber);
            writer.Write(this.LastFrontRange);
            writer.Write(this.LastBackRange);
        }
        
        /// <summary>
        /// Deserialize
        /// </summary>
        public virtual object Deserialize(BinaryReader reader)
        {
            // Reads must mirror the write order in Serialize exactly. The instance fills itself
            // and returns itself, so the caller gets back the same object it passed the reader to,
            // not a new one.
            this.OutSequenceNumber = reader.ReadInt32();
            this.LastFrontRange = reader.ReadDouble();
            this.LastBackRange = reader.ReadDouble();
            return this;
        }
    }
    
    /// <summary>
    /// CoroBotIR Main Operations Port
    /// </summary>
    [ServicePort()]
    [XmlType(IncludeInSchema=false)]
    public class CoroBotIROperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, HttpGet, Replace, Subscribe >
    {
        #region Service Operations
                
        #region DsspDefaultLookup operations 

        /// <summary>
        /// DefaultLookup Operation
        /// </summary>
        public virtual PortSet<LookupResponse, Fault> DsspDefaultLookup()
        {
            LookupRequestType body = new LookupRequestType();
            DsspDefaultLookup req = new DsspDefaultLookup(body);
            // The response port belongs to the request object, so the caller must listen on the
            // returned port to see either the response or a Fault.
            this.Post(req);
            return req.ResponsePort;
        }
        

        /// <summary>
        /// DefaultLookup Operation
        /// </summary>
        public virtual PortSet<LookupResponse, Fault> DsspDefaultLookup(LookupRequestType body)
        {
            DsspDefaultLookup op = new DsspDefaultLookup();
            // A null body is replaced by a default request so that a message with a body is always
            // posted.
            op.Body = body ?? new LookupRequestType();
            this.Post(op);
            return op.ResponsePort;
        }

        #endregion
        
        #region DsspDefaultDrop operations 

        /// <summary>
        /// DefaultDrop Operation
        /// </summary>
        public virtual PortSet<DefaultDropResponseType, Fault> DsspDefaultDrop()
        {
            DropRequestType body = new DropRequestType();
            // Dropping shuts down the remote service; operations posted afterwards will not be
            // handled.
            DsspDefaultDrop req = new DsspDefaultDrop(body);
            this.Post(req);
            return req.ResponsePort;
        }
        

        /// <summary>
        /// DefaultDrop Operation
        /// </summary>
        public virtual PortSet<DefaultDropResponseType, Fault> DsspDefaultDrop(DropRequestType body)
        {
            DsspDefaultDrop op = new DsspDefaultDrop();
            op.Body = body ?? new DropRequestType();
            this.Post(op);
            return op.ResponsePort;
        }

        #endregion
        
        #region Get operations 

        /// <summary>
        /// Get Operation
        /// </summary>
        public virtual PortSet<CoroBotIRState, Fault> Get()
        {
            GetRequestType body = new GetRequestType();
            // The reply is a state instance sent by the service, not a live view; later changes on
            // the service side do not show in it.
            Get req = new Get(body);
            this.Post(req);
            return req.ResponsePort;
        }
        

        /// <summary>
        /// Get Operation
        /// </summary>
        public virtual PortSet<CoroBotIRState, Fault> Get(GetRequestType body)
        {
            Get op = new Get();
            op.Body = body ?? new GetRequestType();
            this.Post(op);
            return op.ResponsePort;
        }

        #endregion
        
        #region HttpGet operations 

        /// <summary>
        /// HttpGet Operation
        /// </summary>
        public virtual PortSet<HttpResponseType, Fault> HttpGet()
        {
            HttpGetRequestType body = new HttpGetRequestType();
            // Asks the service for its state rendered for an HTTP client; the reply body comes
            // from the service.
            HttpGet req = new HttpGet(body);
            this.Post(req);
            return req.ResponsePort;
        }
        

        /// <summary>
        /// HttpGet Operation
        /// </summary>
        public virtual PortSet<HttpResponseType, Fault> HttpGet(HttpGetRequestType body)
        {
            HttpGet op = new HttpGet();
            op.Body = body ?? new HttpGetRequestType();
            this.Post(op);
            return op.ResponsePort;
        }

        #endregion
        
        #region Replace operations 

        /// <summary>
        /// Replace Operation
        /// </summary>
        public virtual PortSet<DefaultReplaceResponseType, Fault> Replace()
        {
            // Posting a default state replaces the remote state with all fields zeroed.
            CoroBotIRState body = new CoroBotIRState();
            Replace req = new Replace(body);
            this.Post(req);
            return req.ResponsePort;
        }
        

        /// <summary>
        /// Replace Operation
        /// </summary>
        public virtual PortSet<DefaultReplaceResponseType, Fault> Replace(CoroBotIRState body)
        {
            Replace op = new Replace();
            // A null body becomes a fresh state with sequence number 0 and both ranges 0.0, so
            // replacing with null resets the service state instead of failing.
            op.Body = body ?? new CoroBotIRState();
            this.Post(op);
            return op.ResponsePort;
        }

        #endregion
        
        #region Subscribe operations 

        /// <summary>
        /// Subscribe Operation
        /// </summary>
        public virtual PortSet<SubscribeResponseType, Fault> Subscribe(
           IPort notificationPort)
        {
            Subscribe op = new Subscribe();
            // A default subscribe request is used; notifications go to the port given by the
            // caller, which must stay alive to receive them.
            op.Body = new SubscribeRequestType();
            op.NotificationPort = notificationPort;
            this.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// Subscribe Operation
        /// </summary>
        public virtual PortSet<SubscribeResponseType, Fault> Subscribe(
           SubscribeRequestType body, 
           IPort notificationPort)
        {
            Subscribe op = new Subscribe();
            op.Body = body ?? new SubscribeRequestType();
            op.NotificationPort = notificationPort;
            this.Post(op);
            return op.ResponsePort;
        }

        #endregion
        
        #endregion
    }
    
    #region CoroBotIR Operation Types
    
    // Type aliases for Replace
    /// <summary>
    /// Replace Operation
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    public class Replace : Replace<CoroBotIRState, PortSet<DefaultReplaceResponseType, Fault>>
    {
        /// <summary>
        /// Replace Constructor
        /// </summary>
        public Replace()
                : base()
        {
        }
        /// <summary>
        /// Replace Constructor
        /// </summary>
        public Replace(CoroBotIRState body)
                : base(body)
        {
        }
        /// <summary>
        /// Replace Constructor
        /// </summary>
        public Replace(CoroBotIRState body, PortSet<DefaultReplaceResponseType, Fault> responsePort)
                : base(body, responsePort)
        {
        }
    }

    /// <summary>
    /// Get Operation
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    public class Get : Get<GetRequestType, PortSet<CoroBotIRState, Fault>>
    {
        /// <summary>
        /// Get Constructor
        /// </summary>
        public Get()
                : base()
        {
        }
        /// <summary>
        /// Get Constructor
        /// </summary>
        public Get(GetRequestType body)
                : base(body)
        {
        }
    }

    /// <summary>
    /// Subscribe Operation
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
        /// <summary>
        /// Subscribe Constructor
        /// </summary>
        public Subscribe()
                : base()
        {
        }
        /// <summary>
        /// Subscribe Constructor
        /// </summary>
        public Subscribe(SubscribeRequestType body)
                : base(body)
        {
        }
    }

    #endregion
}
