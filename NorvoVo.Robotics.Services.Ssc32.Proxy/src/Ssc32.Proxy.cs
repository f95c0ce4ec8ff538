using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Xml.Serialization;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;

namespace NorvoVo.Robotics.Services.Ssc32.Proxy
{
    /// <summary>
    /// SerialPortConfig
    /// </summary>
    [XmlRoot("SerialPortConfig", Namespace = "http://www.norvovo.com/2007/01/ssc32.html")]
    [DataContract]
    public class SerialPortConfig : ICloneable, IDssSerializable
    {
        private int _commPort = 0;
        [DataMember]
        public int CommPort
        {
            get { return _commPort; }
            set { _commPort = value; }
        }

        private String _portName = null;
        [DataMember]
        public String PortName
        {
            get { return _portName; }
            set { _portName = value; }
        }

        private int _baudRate = 0;
        [DataMember]
        public int BaudRate
        {
            get { return _baudRate; }
            set { _baudRate = value; }
        }

        private System.IO.Ports.Parity _parity = System.IO.Ports.Parity.None;
        [DataMember]
        public System.IO.Ports.Parity Parity
        {
            get { return _parity; }
            set { _parity = value; }
        }

        private int _dataBits = 0;
        [DataMember]
        public int DataBits
        {
            get { return _dataBits; }
            set { _dataBits = value; }
        }

        private System.IO.Ports.StopBits _stopBits = System.IO.Ports.StopBits.None;
        [DataMember]
        public System.IO.Ports.StopBits StopBits
        {
            get { return _stopBits; }
            set { _stopBits = value; }
        }

        private int _queryTimeOut = 0;
        [DataMember]
        public int QueryTimeOut
        {
            get { return _queryTimeOut; }
            set { _queryTimeOut = value; }
        }

        /// <summary>
        /// CopyTo
        /// </summary>
        /// <param name="target">target</param>
        public virtual void CopyTo(IDssSerializable target)
        {
            // Only a SerialPortConfig or a subclass can receive the copy. Any other target type
            // ends in an ArgumentException.
            SerialPortConfig targetTyped = target as SerialPortConfig;
            if (targetTyped == null)
            {
                throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", GetType().FullName));
            }

            // This list must match Clone, Serialize and Deserialize. A DataMember missing from it
            // is silently left unchanged on the target.
            targetTyped.CommPort = this.CommPort;
            targetTyped.PortName = this.PortName;
            targetTyped.BaudRate = this.BaudRate;
            targetTyped.Parity = this.Parity;
            targetTyped.DataBits = this.DataBits;
            targetTyped.StopBits = this.StopBits;
            targetTyped.QueryTimeOut = this.QueryTimeOut;
        }

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns>clone</returns>
        public virtual object Clone()
        {
            // The clone is a new instance with every field set from this one. PortName shares the
            // same string reference, which is harmless because strings are immutable.
            SerialPortConfig typedClone = new SerialPortConfig();
            typedClone.CommPort = this.CommPort;
            typedClone.PortName = this.PortName;
            typedClone.BaudRate = this.BaudRate;
            typedClone.Parity = this.Parity;
            typedClone.DataBits = this.DataBits;
            typedClone.StopBits = this.StopBits;
            typedClone.QueryTimeOut = this.QueryTimeOut;
            return typedClone;
        }

        /// <summary>
        /// Serialize
        /// </summary>
        /// <param name="writer">writer</param>
        public virtual void Serialize(System.IO.BinaryWriter writer)
        {
            // Layout: CommPort (int32), a presence byte and PortName, BaudRate, Parity, DataBits,
            // StopBits and QueryTimeOut (each int32).
            writer.Write(this.CommPort);
            // A null PortName is written as a single 0 byte with no string after it. Deserialize
            // only reads a string when this byte is non-zero.
            if (this.PortName == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                // BinaryWriter writes the string with a length prefix. ReadString on the other
                // side relies on that prefix to know where the string ends.
                writer.Write(this.PortName);
            }
            writer.Write(this.BaudRate);
            // Enums go out as their underlying int. Renumbering Parity or StopBits members would
            // change what an existing stream means.
            writer.Write((int)(this.Parity));
            writer.Write(this.DataBits);
            writer.Write((int)(this.StopBits));
            writer.Write(this.QueryTimeOut);
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        /// <param name="reader">reader</param>
        /// <returns>this</returns>
        public virtual object Deserialize(System.IO.BinaryReader reader)
        {
            // Fields are read in exactly the order Serialize writes them. Any field added, removed
            // or reordered must change both methods in step, or every later field is read from the
            // wrong bytes.
            this.CommPort = reader.ReadInt32();
            // Any non-zero flag byte means a PortName string follows, so the check is != 0 rather
            // than == 1.
            if (reader.ReadByte() != 0)
            {
                this.PortName = reader.ReadString();
            }
            this.BaudRate = reader.ReadInt32();
            // The cast accepts whatever int was written. The value is not checked against the
            // members defined in the enum.
            this.Parity = (System.IO.Ports.Parity)reader.ReadInt32();
            this.DataBits = reader.ReadInt32();
            this.StopBits = (System.IO.Ports.StopBits)reader.ReadInt32();
            this.QueryTimeOut = reader.ReadInt32();
            return this;
        }
    }

    /// <summary>
    /// These numbers are the identifiers that travel in messages to the service. Changing one
    /// breaks agreement with anything that already uses it.
    /// </summary>
    [XmlRoot("SSC32CommandID", Namespace = "http://www.norvovo.com/2007/01/ssc32.html")]
    [DataContract]
    public enum SSC32CommandID
    {
        ServoMove = 1,
        QueryPulseWidth = 5,
        QueryPulseWidthIndex = 6,
    }

    /// <summary>
    /// SSC32 Operations Port
    /// </summary>
    [ServicePort]
    [XmlType(IncludeInSchema = false)]
    public class SSC32Operations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, HttpGet, HttpPost, Replace, Subscribe, SendSSC32Command>
    {
        /// <summary>
        /// SSC32 DsspDefaultLookup operation.
        /// </summary>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<LookupResponse, W3C.Soap.Fault> DsspDefaultLookup()
        {
            // These overloads without a body post a request with a default-constructed body. The
            // caller receives the result, or a Fault, on the returned port.
            LookupRequestType body = new LookupRequestType();
            DsspDefaultLookup op = new DsspDefaultLookup(body);
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 DsspDefaultLookup operation.
        /// </summary>
        /// <param name="body">The service-specific ('in') body of the request message.</param>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<LookupResponse, W3C.Soap.Fault> DsspDefaultLookup(LookupRequestType body)
        {
            DsspDefaultLookup op = new DsspDefaultLookup();
            // A null body is replaced with a default one, so the posted message never carries a
            // null body.
            op.Body = body ?? new LookupRequestType();
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 DsspDefaultDrop operation.
        /// </summary>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<DefaultDropResponseType, W3C.Soap.Fault> DsspDefaultDrop()
        {
            DropRequestType body = new DropRequestType();
            DsspDefaultDrop op = new DsspDefaultDrop(body);
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 DsspDefaultDrop operation.
        /// </summary>
        /// <param name="body">The service-specific ('in') body of the request message.</param>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<DefaultDropResponseType, W3C.Soap.Fault> DsspDefaultDrop(DropRequestType body)
        {
            DsspDefaultDrop op = new DsspDefaultDrop();
            op.Body = body ?? new DropRequestType();
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 Get operation.
        /// </summary>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<SSC32State, W3C.Soap.Fault> Get()
        {
            GetRequestType body = new GetRequestType();
            Get op = new Get(body);
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 Get operation.
        /// </summary>
        /// <param name="body">The service-specific ('in') body of the request message.</param>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<SSC32State, W3C.Soap.Fault> Get(GetRequestType body)
        {
            Get op = new Get();
            op.Body = body ?? new GetRequestType();
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 HttpGet operation.
        /// </summary>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<HttpResponseType, W3C.Soap.Fault> HttpGet()
        {
            HttpGetRequestType body = new HttpGetRequestType();
            HttpGet op = new HttpGet(body);
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 HttpGet operation.
        /// </summary>
        /// <param name="body">The service-specific ('in') body of the request message.</param>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<HttpResponseType, W3C.Soap.Fault> HttpGet(HttpGetRequestType body)
        {
            HttpGet op = new HttpGet();
            op.Body = body ?? new HttpGetRequestType();
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 HttpPost operation.
        /// </summary>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<HttpResponseType, W3C.Soap.Fault> HttpPost()
        {
            HttpPostRequestType body = new HttpPostRequestType();
            HttpPost op = new HttpPost(body);
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 HttpPost operation.
        /// </summary>
        /// <param name="body">The service-specific ('in') body of the request message.</param>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<HttpResponseType, W3C.Soap.Fault> HttpPost(HttpPostRequestType body)
        {
            HttpPost op = new HttpPost();
            op.Body = body ?? new HttpPostRequestType();
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 Replace operation.
        /// </summary>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<DefaultReplaceResponseType, W3C.Soap.Fault> Replace()
        {
            // A Replace with no argument sends a new, default SSC32State. The service state is
            // therefore replaced with default values, not left as it was.
            SSC32State body = new SSC32State();
            Replace op = new Replace(body);
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 Replace operation.
        /// </summary>
        /// <param name="body">The service-specific ('in') body of the request message.</param>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<DefaultReplaceResponseType, W3C.Soap.Fault> Replace(SSC32State body)
        {
            Replace op = new Replace();
            // Passing null has the same effect as the overload without arguments: the state
            // becomes a default SSC32State.
            op.Body = body ?? new SSC32State();
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 Subscribe operation.
        /// </summary>
        /// <param name="notificationPort">The notification port.</param>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<SubscribeResponseType, W3C.Soap.Fault> Subscribe(IPort notificationPort)
        {
            // Only the response to the subscription itself comes back on the returned port. Later
            // notifications go to notificationPort, which is passed on unchanged, null included.
            Subscribe op = new Subscribe();
            op.Body = new SubscribeRequestType();
            op.NotificationPort = notificationPort;
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 Subscribe operation.
        /// </summary>
        /// <param name="body">The service-specific ('in') body of the request message.</param>
        /// <param name="notificationPort">The notification port.</param>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<SubscribeResponseType, W3C.Soap.Fault> Subscribe(SubscribeRequestType body, IPort notificationPort)
        {
            Subscribe op = new Subscribe();
            op.Body = body ?? new SubscribeRequestType();
            op.NotificationPort = notificationPort;
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 SendSSC32Command operation.
        /// </summary>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<SSC32ResponseType, W3C.Soap.Fault> SendSSC32Command()
        {
            // An SSC32Command is sent with default contents. The board response or a Fault arrives
            // on the returned port.
            SSC32Command body = new SSC32Command();
            SendSSC32Command op = new SendSSC32Command(body);
            base.Post(op);
            return op.ResponsePort;
        }

        /// <summary>
        /// SSC32 SendSSC32Command operation.
        /// </summary>
        /// <param name="body">The service-specific ('in') body of the request message.</param>
        /// <returns>The PortSet containing the response results.</returns>
        public virtual PortSet<SSC32ResponseType, W3C.Soap.Fault> SendSSC32Command(SSC32Command body)
        {
            SendSSC32Command op = new SendSSC32Command();
            // When body is null, a default SSC32Command is posted in its place.
            op.Body = body ?? new SSC32Command();
            base.Post(op);
            return op.ResponsePort;
        }
    }

    /// <summary>
    /// The operation class for inbound 'Get' messages.
    /// </summary>
    [Description("Gets the SSC32 board's current state.")]
    [DisplayName("Get")]
    [XmlType(IncludeInSchema = false)]
    public class Get : Microsoft.Dss.ServiceModel.Dssp.Get<GetRequestType, PortSet<SSC32State, W3C.Soap.Fault>>
    {
        /// <summary>
        /// Parameterless constructors are needed when the message is built and its Body is assigned
        /// afterwards, as the operations port does.
        /// </summary>
        public Get() {}

        public Get(GetRequestType body) : base(body) {}

        /// <summary>
        /// This overload lets the caller supply the port that receives the response instead of the
        /// one created by the base class.
        /// </summary>
        public Get(GetRequestType body, PortSet<SSC32State, W3C.Soap.Fault> responsePort) : base(body, responsePort) {}
    }

    /// <summary>
    /// The operation class for inbound 'Replace' messages.
    /// </summary>
    [Description("Is sent to subscribers when a change occurs.")]
    [DisplayName("Replace")]
    [XmlType(IncludeInSchema = false)]
    public class Replace : Microsoft.Dss.ServiceModel.Dssp.Replace<SSC32State, PortSet<DefaultReplaceResponseType, W3C.Soap.Fault>>
    {
        public Replace() {}

        public Replace(SSC32State body) : base(body) {}

        public Replace(SSC32State body, PortSet<DefaultReplaceResponseType, W3C.Soap.Fault> responsePort) : base(body, responsePort) {}
    }

    /// <summary>
    /// The operation class for inbound 'Subscribe' messages.
    /// </summary>
    [Description("Allows a service to be notified of all changes.")]
    [DisplayName("Subscribe")]
    [XmlType(IncludeInSchema = false)]
    public class Subscribe : Microsoft.Dss.ServiceModel.Dssp.Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, W3C.Soap.Fault>>
    {
        public Subscribe() {}

        public Subscribe(SubscribeRequestType body) : base(body) {}

        public Subscribe(SubscribeRequestType body, PortSet<SubscribeResponseType, W3C.Soap.Fault> responsePort) : base(body, responsePort) {}
    }

    /// <summary>
    /// The operation class for inbound 'Submit' messages.
    /// </summary>
    [Description("Sends a command to the SSC32 board.")]
    [DisplayName("SendCommand")]
    [XmlType(IncludeInSchema = false)]
    public class SendSSC32Command : Submit<SSC32Command, PortSet<SSC32ResponseType, W3C.Soap.Fault>>
    {
        /// <summary>
        /// Inherits Submit, so the body is processed as a command rather than as a change to the
        /// stored state.
        /// </summary>
        public SendSSC32Command() {}

        public SendSSC32Command(SSC32Command body) : base(body) {}

        public SendSSC32Command(SSC32Command body, PortSet<SSC32ResponseType, W3C.Soap.Fault> responsePort) : base(body, responsePort) {}
    }

}
