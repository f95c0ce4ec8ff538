/*
 * Client-side message port for an interface-board service. The port set accepts ten operation
 * types, and each helper method builds one operation, posts it to this set and returns that
 * operation's response port. The caller waits on that port for either a typed reply or a Fault.
 * Parameterless helpers post a freshly constructed default body, and helpers that take a body
 * substitute a new default body when given null. The operation classes bind each body type to a
 * DSS verb and a reply type, and the data-contract classes below define the state and message
 * bodies, serialized under one contract namespace.
 */
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.Core.Transforms;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Ccr.Core;
using Microsoft.Ccr.Core.Arbiters;
using System.Xml.Schema;
using System.Xml.Serialization;
using W3C.Soap;

namespace NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy
{
    /// <summary>
    /// CoroBotInterfaceBoard Operations Port
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    [ServicePort()]
    public class CoroBotInterfaceBoardOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, HttpGet, Replace, Subscribe, SensorChange, InputChange, OutputChange, SetOutput>
    {
        /// <summary>
        /// DSSP Request:Lookup
        /// </summary>
        public virtual PortSet<LookupResponse, Fault> DsspDefaultLookup()
        {
            // The body is passed to the constructor, so it is already in place when Post routes
            // the operation by its type to the matching DsspDefaultLookup child port of this set.
            LookupRequestType inValue = new LookupRequestType();
            DsspDefaultLookup op = new DsspDefaultLookup(inValue);
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// DSSP Request:Lookup
        /// </summary>
        public virtual PortSet<LookupResponse, Fault> DsspDefaultLookup(LookupRequestType body)
        {
            DsspDefaultLookup op = new DsspDefaultLookup();
            // A null body is replaced with a new default request, so DsspDefaultLookup(null) posts
            // the same thing as the parameterless overload.
            op.Body = body ?? new LookupRequestType();
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// DSSP Request:Drop
        /// </summary>
        public virtual PortSet<DefaultDropResponseType, Fault> DsspDefaultDrop()
        {
            // In DSS a drop request asks the receiving service to shut down. The returned port
            // reports completion with DefaultDropResponseType, or reports a Fault.
            DropRequestType inValue = new DropRequestType();
            DsspDefaultDrop op = new DsspDefaultDrop(inValue);
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// DSSP Request:Drop
        /// </summary>
        public virtual PortSet<DefaultDropResponseType, Fault> DsspDefaultDrop(DropRequestType body)
        {
            DsspDefaultDrop op = new DsspDefaultDrop();
            // Null falls back to a default DropRequestType, as in the lookup overload.
            op.Body = body ?? new DropRequestType();
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard Get:
        /// <para>See: Microsoft.Dss.ServiceModel.Dssp.GetRequestType</para>
        /// </summary>
        public virtual PortSet<CoroBotInterfaceBoardState, Fault> Get()
        {
            // The reply arrives on the returned port as either the whole
            // CoroBotInterfaceBoardState or a Fault, so a caller must handle both outcomes.
            GetRequestType inValue = new GetRequestType();
            Get op = new Get(inValue);
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard Get:
        /// <para>See: Microsoft.Dss.ServiceModel.Dssp.GetRequestType</para>
        /// </summary>
        public virtual PortSet<CoroBotInterfaceBoardState, Fault> Get(GetRequestType body)
        {
            Get op = new Get();
            // A caller-supplied GetRequestType is posted as given, and only null is swapped for a
            // default request.
            op.Body = body ?? new GetRequestType();
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// HTTP Get:
        /// <para>See: Microsoft.Dss.Core.DsspHttp.HttpGetRequestType</para>
        /// </summary>
        public virtual PortSet<HttpResponseType, Fault> HttpGet()
        {
            // Unlike Get, the reply here is an HttpResponseType rather than the typed state
            // object.
            HttpGetRequestType inValue = new HttpGetRequestType();
            HttpGet op = new HttpGet(inValue);
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// HTTP Get:
        /// <para>See: Microsoft.Dss.Core.DsspHttp.HttpGetRequestType</para>
        /// </summary>
        public virtual PortSet<HttpResponseType, Fault> HttpGet(HttpGetRequestType body)
        {
            HttpGet op = new HttpGet();
            // Null gets the same default-request substitution as the other body overloads.
            op.Body = body ?? new HttpGetRequestType();
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard Replace:
        /// </summary>
        public virtual PortSet<DefaultReplaceResponseType, Fault> Replace()
        {
            // A new state has all three array properties null, because auto-properties of array
            // type start out null. The Replace posted here therefore carries no arrays at all.
            CoroBotInterfaceBoardState inValue = new CoroBotInterfaceBoardState();
            Replace op = new Replace(inValue);
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard Replace:
        /// </summary>
        public virtual PortSet<DefaultReplaceResponseType, Fault> Replace(CoroBotInterfaceBoardState body)
        {
            Replace op = new Replace();
            // Passing null yields the same all-null-arrays state as the parameterless overload.
            op.Body = body ?? new CoroBotInterfaceBoardState();
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard Subscribe:
        /// <para>See: Microsoft.Dss.ServiceModel.Dssp.SubscribeRequestType</para>
        /// </summary>
        public virtual PortSet<SubscribeResponseType, Fault> Subscribe(
            IPort notificationPort)
        {
            Subscribe op = new Subscribe();
            op.Body = new SubscribeRequestType();
            // The notification port must be assigned before Post, because the operation is handed
            // off at that call. A null notificationPort is passed through as is, with no
            // substitution of the kind done for bodies.
            op.NotificationPort = notificationPort;
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard Subscribe:
        /// <para>See: Microsoft.Dss.ServiceModel.Dssp.SubscribeRequestType</para>
        /// </summary>
        public virtual PortSet<SubscribeResponseType, Fault> Subscribe(
            SubscribeRequestType body, 
            IPort notificationPort)
        {
            Subscribe op = new Subscribe();
            op.Body = body ?? new SubscribeRequestType();
            // As in the other overload, the notification port is set before posting, while a null
            // body still falls back to a default SubscribeRequestType.
            op.NotificationPort = notificationPort;
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard SensorChange:
        /// </summary>
        public virtual PortSet<DefaultSubmitResponseType, Fault> SensorChange()
        {
            // A default SensorChangeMessage has SensorPort 0 and SensorValue 0, so this call
            // reports a reading of zero on port zero.
            SensorChangeMessage inValue = new SensorChangeMessage();
            SensorChange op = new SensorChange(inValue);
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard SensorChange:
        /// </summary>
        public virtual PortSet<DefaultSubmitResponseType, Fault> SensorChange(SensorChangeMessage body)
        {
            SensorChange op = new SensorChange();
            // Null is replaced with that same port-zero, value-zero message.
            op.Body = body ?? new SensorChangeMessage();
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard InputChange:
        /// </summary>
        public virtual PortSet<DefaultSubmitResponseType, Fault> InputChange()
        {
            // A default InputChangeMessage means input port 0 with value false.
            InputChangeMessage inValue = new InputChangeMessage();
            InputChange op = new InputChange(inValue);
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard InputChange:
        /// </summary>
        public virtual PortSet<DefaultSubmitResponseType, Fault> InputChange(InputChangeMessage body)
        {
            InputChange op = new InputChange();
            // Null falls back to the default port-0, false message.
            op.Body = body ?? new InputChangeMessage();
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard OutputChange:
        /// </summary>
        public virtual PortSet<DefaultSubmitResponseType, Fault> OutputChange()
        {
            // A default OutputChangeMessage means output port 0 with value false.
            OutputChangeMessage inValue = new OutputChangeMessage();
            OutputChange op = new OutputChange(inValue);
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard OutputChange:
        /// </summary>
        public virtual PortSet<DefaultSubmitResponseType, Fault> OutputChange(OutputChangeMessage body)
        {
            OutputChange op = new OutputChange();
            // A supplied body is posted as given, and null becomes the port-0, false default.
            op.Body = body ?? new OutputChangeMessage();
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard SetOutput:
        /// </summary>
        public virtual PortSet<DefaultSubmitResponseType, Fault> SetOutput()
        {
            // The parameterless form is not empty in effect: it posts a request to set output port
            // 0 to false.
            SetOutputMessage inValue = new SetOutputMessage();
            SetOutput op = new SetOutput(inValue);
            this.Post(op);
            return op.ResponsePort;
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard SetOutput:
        /// </summary>
        public virtual PortSet<DefaultSubmitResponseType, Fault> SetOutput(SetOutputMessage body)
        {
            SetOutput op = new SetOutput();
            // Null is swapped for that same port-0, false request, so SetOutput(null) also targets
            // output 0.
            op.Body = body ?? new SetOutputMessage();
            this.Post(op);
            return op.ResponsePort;
        }
    }
    
    /// <summary>
    /// CoroBotInterfaceBoard Replace Operation
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    public class Replace : Replace<CoroBotInterfaceBoardState, PortSet<DefaultReplaceResponseType, Fault>>
    {
        /// <summary>
        /// CoroBotInterfaceBoard Replace Operation - no initial values
        /// </summary>
        public Replace()
        {
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard Replace Operation - with initial values
        /// </summary>
        public Replace(CoroBotInterfaceBoardState body) : 
                base(body)
        {
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard Replace Operation - with initial values and Response port
        /// </summary>
        public Replace(CoroBotInterfaceBoardState body, PortSet<DefaultReplaceResponseType, Fault> responsePort) : 
                base(body, responsePort)
        {
        }
    }
    
    /// <summary>
    /// CoroBotInterfaceBoard SensorChange Operation
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    public class SensorChange : Replace<SensorChangeMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
        /// <summary>
        /// CoroBotInterfaceBoard SensorChange Operation - no initial values
        /// </summary>
        public SensorChange()
        {
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard SensorChange Operation - with initial values
        /// </summary>
        public SensorChange(SensorChangeMessage body) : 
                base(body)
        {
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard SensorChange Operation - with initial values and Response port
        /// </summary>
        public SensorChange(SensorChangeMessage body, PortSet<DefaultSubmitResponseType, Fault> responsePort) : 
                base(body, responsePort)
        {
        }
    }
    
    /// <summary>
    /// CoroBotInterfaceBoard InputChange Operation
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    public class InputChange : Replace<InputChangeMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
        /// <summary>
        /// CoroBotInterfaceBoard InputChange Operation - no initial values
        /// </summary>
        public InputChange()
        {
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard InputChange Operation - with initial values
        /// </summary>
        public InputChange(InputChangeMessage body) : 
                base(body)
        {
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard InputChange Operation - with initial values and Response port
        /// </summary>
        public InputChange(InputChangeMessage body, PortSet<DefaultSubmitResponseType, Fault> responsePort) : 
                base(body, responsePort)
        {
        }
    }
    
    /// <summary>
    /// CoroBotInterfaceBoard OutputChange Operation
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    public class OutputChange : Replace<OutputChangeMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
        /// <summary>
        /// CoroBotInterfaceBoard OutputChange Operation - no initial values
        /// </summary>
        public OutputChange()
        {
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard OutputChange Operation - with initial values
        /// </summary>
        public OutputChange(OutputChangeMessage body) : 
                base(body)
        {
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard OutputChange Operation - with initial values and Response port
        /// </summary>
        public OutputChange(OutputChangeMessage body, PortSet<DefaultSubmitResponseType, Fault> responsePort) : 
                base(body, responsePort)
        {
        }
    }
    
    /// <summary>
    /// CoroBotInterfaceBoard SetOutput Operation
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    public class SetOutput : Replace<SetOutputMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
        /// <summary>
        /// CoroBotInterfaceBoard SetOutput Operation - no initial values
        /// </summary>
        public SetOutput()
        {
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard SetOutput Operation - with initial values
        /// </summary>
        public SetOutput(SetOutputMessage body) : 
                base(body)
        {
        }
    
        /// <summary>
        /// CoroBotInterfaceBoard SetOutput Operation - with initial values and Response port
        /// </summary>
        public SetOutput(SetOutputMessage body, PortSet<DefaultSubmitResponseType, Fault> responsePort) : 
                base(body, responsePort)
        {
        }
    }

    /// <summary>
    /// Marked IncludeInSchema=false, so the class is left out of the generated XML schema. It only
    /// carries the identifier.
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    public sealed class Contract
    {
        /// <summary>
        /// Every XmlRoot attribute in this file uses this constant as its Namespace, so changing
        /// the string changes the qualified element names on the wire.
        /// </summary>
        public const string Identifier = "http://www.norvovo.com/2007/05/corobotinterfaceboard.html";
    }

    /// <summary>
    /// A whole-board snapshot, returned by Get and posted by Replace. No array length is fixed
    /// here, and each array is null until assigned, so readers must check for null and check Length
    /// before indexing.
    /// </summary>
    [DataContract]
    [XmlRoot("CoroBotInterfaceBoardState", Namespace=Contract.Identifier)]
    public class CoroBotInterfaceBoardState
    {
        /// <summary>
        /// Integer readings for the analog inputs. The property is null in a default-constructed
        /// state.
        /// </summary>
        [DataMember]
        public int[] AnalogInputs { get; set; }

        /// <summary>
        /// Boolean levels for the digital inputs. The property is null until assigned.
        /// </summary>
        [DataMember]
        public bool[] DigitalInputs { get; set; }

        /// <summary>
        /// Boolean levels for the digital outputs. The property is null until assigned.
        /// </summary>
        [DataMember]
        public bool[] DigitalOutputs { get; set; }
    }

    /// <summary>
    /// The body of a SensorChange operation, which pairs one integer reading with the port it
    /// belongs to.
    /// </summary>
    [DataContract]
    [XmlRoot("SensorChangeMessage", Namespace=Contract.Identifier)]
    public class SensorChangeMessage
    {
        /// <summary>
        /// No range is checked here, so any int, including a negative value, is serialized as
        /// given.
        /// </summary>
        [DataMember]
        public int SensorPort { get; set; }

        [DataMember]
        public int SensorValue { get; set; }
    }

    /// <summary>
    /// The body of an InputChange operation: the number of a single digital input and its new
    /// boolean level.
    /// </summary>
    [DataContract]
    [XmlRoot("InputChangeMessage", Namespace=Contract.Identifier)]
    public class InputChangeMessage
    {
        /// <summary>
        /// A plain int with no bounds check. It defaults to 0.
        /// </summary>
        [DataMember]
        public int InputPort { get; set; }

        [DataMember]
        public bool InputValue { get; set; }
    }

    /// <summary>
    /// OutputChangeMessage and SetOutputMessage have the same members. Only the XML root name and
    /// the operation type that carries each one tell them apart.
    /// </summary>
    [DataContract]
    [XmlRoot("OutputChangeMessage", Namespace=Contract.Identifier)]
    public class OutputChangeMessage
    {
        [DataMember]
        public int OutputPort { get; set; }

        [DataMember]
        public bool OutputValue { get; set; }
    }

    /// <summary>
    /// The body of a SetOutput operation. It has the same shape as OutputChangeMessage but is
    /// serialized under its own root name.
    /// </summary>
    [DataContract]
    [XmlRoot("SetOutputMessage", Namespace=Contract.Identifier)]
    public class SetOutputMessage
    {
        /// <summary>
        /// The port number has no bounds check here. A default message targets port 0.
        /// </summary>
        [DataMember]
        public int OutputPort { get; set; }

        [DataMember]
        public bool OutputValue { get; set; }
    }

    /// <summary>
    /// Binds GetRequestType to a reply of the whole state or a Fault. It has no constructor that
    /// takes a response port, so callers use whatever response port the base constructor provides.
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    public class Get : Get<GetRequestType, PortSet<CoroBotInterfaceBoardState, Fault>>
    {
        /// <summary>
        /// Leaves Body unset. The Get(GetRequestType) helper assigns Body after construction.
        /// </summary>
        public Get()
        {
        }

        /// <summary>
        /// Sets Body at construction, as the parameterless Get helper does.
        /// </summary>
        public Get(GetRequestType body) : 
                base(body)
        {
        }
    }

    /// <summary>
    /// Pairs SubscribeRequestType with its reply type. The notification port is not a constructor
    /// argument and is assigned as a property instead.
    /// </summary>
    [XmlType(IncludeInSchema=false)]
    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
        /// <summary>
        /// Both Subscribe helpers use this constructor, then set Body and NotificationPort before
        /// posting.
        /// </summary>
        public Subscribe()
        {
        }

        /// <summary>
        /// Sets Body at construction. NotificationPort must still be assigned before the operation
        /// is posted.
        /// </summary>
        public Subscribe(SubscribeRequestType body) : 
                base(body)
        {
        }
    }
}
