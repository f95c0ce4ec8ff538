/*
 * Defines the client-side contract for a DSS service: `Contract` names the service by its
 * identifier and starts an instance by posting a `Create` message to a constructor port.
 * `CoroBotUIState` is the data a `Get` returns, holding counters, flags, joystick values and a
 * gripper width. It copies itself field by field and writes or reads itself as a fixed-order
 * binary record. `CoroBotUIOperations` is the port callers post to, and each helper wraps a
 * request body in an operation, posts it and hands back that operation's response port. Every call
 * here is asynchronous, so a result or a `Fault` only arrives later on the returned port.
 */
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using System;
using System.IO;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.Core.DsspHttp;
using W3C.Soap;
using System.Xml.Serialization;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Ccr.Core;
using System.Collections.Generic;
using Microsoft.Dss.Services.ContractModel;
using Microsoft.Dss.Services.ContractManager;
using Microsoft.Dss.Services.Constructor;

namespace NorvoVo.Robotics.Services.CoroBotUI.Proxy
{
	        
	/// <summary>
	/// `Identifier` is the same URI that appears as the XML namespace on `CoroBotUIState`, so the
	/// contract and its state are tied to one value. The attribute keeps this helper class out of
	/// the generated XML schema.
	/// </summary>
	[XmlTypeAttribute(IncludeInSchema=false)]
    public sealed class Contract
    {
        /// <summary>
        /// DSS Service Contract Identifier
        /// </summary>
        public const String Identifier = "http://www.norvovo.com/2007/05/corobotui.html";

        /// <summary>
        /// The DSS service model defines the static contract of a service instance by specifying its contract identifier, and the set of
        /// variants it supports.
        /// </summary>
        public static List<ServiceSummary> ServiceModel()
        {
            // Summaries are read from the assembly that holds `Contract`, not from the caller's
            // assembly, so the result depends on what this assembly declares.
            ServiceSummaryLoader loader = new ServiceSummaryLoader();
            return loader.GetServiceSummaries(typeof(Contract).Assembly);
        }

        /// <summary>
        /// Create a DSS CoroBotUI service instance under the service construction service.
        /// </summary>
        /// <param name="contructorServicePort">Service Construction service port</param>
        public static DsspResponsePort<CreateResponse> CreateService(ConstructorPort contructorServicePort)
        {
            // Passing a literal null to the `params` overload binds it as the array itself, so
            // `partners` is null there and no partner list is set.
            return CreateService(contructorServicePort, null);
        }
		
        /// <summary>
        /// Create a DSS CoroBotUI service instance under the service construction service.
        /// </summary>
        /// <param name="contructorServicePort">Service Construction service port</param>
        /// <param name="partners">list of partner partner definitions this service may need to talk to</param>
        public static DsspResponsePort<CreateResponse> CreateService(ConstructorPort contructorServicePort, params PartnerType[] partners)
        {
            // The port is created here and returned at once. The caller must receive on it to
            // learn whether a `CreateResponse` or a `Fault` came back.
            DsspResponsePort<CreateResponse> responsePort = new DsspResponsePort<CreateResponse>();
            // Only the contract identifier is filled in here. The second constructor argument is
            // left null, and any partners are attached just below.
            ServiceInfoType serviceInfo = new ServiceInfoType(Contract.Identifier, null);

            // A null array, which the one-argument overload always produces, leaves `PartnerList`
            // untouched. An empty array still sets an empty list.
            if (partners != null)
            {
                // The list constructor copies the elements, so later changes to the caller's array
                // do not change the request.
                serviceInfo.PartnerList = new List<PartnerType>(partners);
            }
			
            // `Post` only queues the message, and creation happens after this method returns.
            // Reading `responsePort` at once will usually find it empty.
            contructorServicePort.Post(new Create(serviceInfo, responsePort));
            return responsePort;
        }
    }
    
	/// <summary>
	/// State
	/// </summary>
	[XmlRoot("CoroBotUIState", Namespace="http://www.norvovo.com/2007/05/corobotui.html")]
	[DataContract()]
	public class CoroBotUIState
	    :System.ICloneable, IDssSerializable
		
	{
		/// <summary>
		/// `new int()` is 0 and `new bool()` is false, so a fresh state has every counter at 0,
		/// every flag false and `GripperWidth` at 0.0. That is also what a field holds if it is
		/// never deserialized.
		/// </summary>
		int _lastIRSequenceNumber = new int();
		/// <summary>
		/// Each public property carries `[DataMember]` so it is part of the serialized contract. A
		/// new field must be added here and also in `CopyTo`, `Clone`, `Serialize` and
		/// `Deserialize`, or copies and binary round-trips will silently drop it.
		/// </summary>
		[DataMember()]
		public int LastIRSequenceNumber
		{
			get { return _lastIRSequenceNumber; }
			set { _lastIRSequenceNumber = value; }
		}
		
		int _lastGripperForceSequenceNumber = new int();
		[DataMember()]
		public int LastGripperForceSequenceNumber
		{
			get { return _lastGripperForceSequenceNumber; }
			set { _lastGripperForceSequenceNumber = value; }
		}
		
		int _lastSetMotorSequenceNumber = new int();
		[DataMember()]
		public int LastSetMotorSequenceNumber
		{
			get { return _lastSetMotorSequenceNumber; }
			set { _lastSetMotorSequenceNumber = value; }
		}
		
		int _lastArmSequenceNumber = new int();
		[DataMember()]
		public int LastArmSequenceNumber
		{
			get { return _lastArmSequenceNumber; }
			set { _lastArmSequenceNumber = value; }
		}
		
		int _lastIKArmMoveSequenceNumber = new int();
		[DataMember()]
		public int LastIKArmMoveSequenceNumber
		{
			get { return _lastIKArmMoveSequenceNumber; }
			set { _lastIKArmMoveSequenceNumber = value; }
		}
		
		int _lastBattSequenceNumber = new int();
		[DataMember()]
		public int LastBattSequenceNumber
		{
			get { return _lastBattSequenceNumber; }
			set { _lastBattSequenceNumber = value; }
		}
		
		bool _demoOperating = new bool();
		[DataMember()]
		public bool DemoOperating
		{
			get { return _demoOperating; }
			set { _demoOperating = value; }
		}
		
		bool _driveEnable = new bool();
		[DataMember()]
		public bool DriveEnable
		{
			get { return _driveEnable; }
			set { _driveEnable = value; }
		}
		
		int _lastJoystickX = new int();
		[DataMember()]
		public int LastJoystickX
		{
			get { return _lastJoystickX; }
			set { _lastJoystickX = value; }
		}
		
		int _lastJoystickY = new int();
		[DataMember()]
		public int LastJoystickY
		{
			get { return _lastJoystickY; }
			set { _lastJoystickY = value; }
		}
		
		bool _timerActive = new bool();
		[DataMember()]
		public bool TimerActive
		{
			get { return _timerActive; }
			set { _timerActive = value; }
		}
		
		bool _armMovingOut = new bool();
		[DataMember()]
		public bool ArmMovingOut
		{
			get { return _armMovingOut; }
			set { _armMovingOut = value; }
		}
		
		bool _armMovingIn = new bool();
		[DataMember()]
		public bool ArmMovingIn
		{
			get { return _armMovingIn; }
			set { _armMovingIn = value; }
		}
		
		bool _armMovingUp = new bool();
		[DataMember()]
		public bool ArmMovingUp
		{
			get { return _armMovingUp; }
			set { _armMovingUp = value; }
		}
		
		bool _armMovingDown = new bool();
		[DataMember()]
		public bool ArmMovingDown
		{
			get { return _armMovingDown; }
			set { _armMovingDown = value; }
		}
		
		bool _wristTurningLeft = new bool();
		[DataMember()]
		public bool WristTurningLeft
		{
			get { return _wristTurningLeft; }
			set { _wristTurningLeft = value; }
		}
		
		bool _wristTurningRight = new bool();
		[DataMember()]
		public bool WristTurningRight
		{
			get { return _wristTurningRight; }
			set { _wristTurningRight = value; }
		}
		
		bool _gripperOpening = new bool();
		[DataMember()]
		public bool GripperOpening
		{
			get { return _gripperOpening; }
			set { _gripperOpening = value; }
		}
		
		bool _gripperClosing = new bool();
		[DataMember()]
		public bool GripperClosing
		{
			get { return _gripperClosing; }
			set { _gripperClosing = value; }
		}
		
		double _gripperWidth = new double();
		[DataMember()]
		public double GripperWidth
		{
			get { return _gripperWidth; }
			set { _gripperWidth = value; }
		}
		
		/// <summary>
		/// The `as` cast accepts a `CoroBotUIState` or a derived type. A null target or any other
		/// type throws `ArgumentException` before any field is written, so a failed call leaves the
		/// target unchanged. All twenty fields are value types, so the target shares nothing with
		/// the source afterward.
		/// </summary>
		public virtual void CopyTo(IDssSerializable target)
		{
			CoroBotUIState copyInto = target as CoroBotUIState;
			// Both `{0}` placeholders are filled with this instance's type name.
			if( copyInto == null ) throw new System.ArgumentException(string.Format("CopyTo({0}) requires type {0}", this.GetType().FullName));
			copyInto.LastIRSequenceNumber = this.LastIRSequenceNumber;
			copyInto.LastGripperForceSequenceNumber = this.LastGripperForceSequenceNumber;
			copyInto.LastSetMotorSequenceNumber = this.LastSetMotorSequenceNumber;
			copyInto.LastArmSequenceNumber = this.LastArmSequenceNumber;
			copyInto.LastIKArmMoveSequenceNumber = this.LastIKArmMoveSequenceNumber;
			copyInto.LastBattSequenceNumber = this.LastBattSequenceNumber;
			copyInto.DemoOperating = this.DemoOperating;
			copyInto.DriveEnable = this.DriveEnable;
			copyInto.LastJoystickX = this.LastJoystickX;
			copyInto.LastJoystickY = this.LastJoystickY;
			copyInto.TimerActive = this.TimerActive;
			copyInto.ArmMovingOut = this.ArmMovingOut;
			copyInto.ArmMovingIn = this.ArmMovingIn;
			copyInto.ArmMovingUp = this.ArmMovingUp;
			copyInto.ArmMovingDown = this.ArmMovingDown;
			copyInto.WristTurningLeft = this.WristTurningLeft;
			copyInto.WristTurningRight = this.WristTurningRight;
			copyInto.GripperOpening = this.GripperOpening;
			copyInto.GripperClosing = this.GripperClosing;
			copyInto.GripperWidth = this.GripperWidth;
		}
		
		/// <summary>
		/// Always builds a plain `CoroBotUIState`, even when called on a derived instance, unless a
		/// subclass overrides it. The result comes back typed as `object` and must be cast by the
		/// caller.
		/// </summary>
		public virtual System.Object Clone()
		{
			CoroBotUIState cloned = new CoroBotUIState();
			cloned.LastIRSequenceNumber = this.LastIRSequenceNumber;
			cloned.LastGripperForceSequenceNumber = this.LastGripperForceSequenceNumber;
			cloned.LastSetMotorSequenceNumber = this.LastSetMotorSequenceNumber;
			cloned.LastArmSequenceNumber = this.LastArmSequenceNumber;
			cloned.LastIKArmMoveSequenceNumber = this.LastIKArmMoveSequenceNumber;
			cloned.LastBattSequenceNumber = this.LastBattSequenceNumber;
			cloned.DemoOperating = this.DemoOperating;
			cloned.DriveEnable = this.DriveEnable;
			cloned.LastJoystickX = this.LastJoystickX;
			cloned.LastJoystickY = this.LastJoystickY;
			cloned.TimerActive = this.TimerActive;
			cloned.ArmMovingOut = this.ArmMovingOut;
			cloned.ArmMovingIn = this.ArmMovingIn;
			cloned.ArmMovingUp = this.ArmMovingUp;
			cloned.ArmMovingDown = this.ArmMovingDown;
			cloned.WristTurningLeft = this.WristTurningLeft;
			cloned.WristTurningRight = this.WristTurningRight;
			cloned.GripperOpening = this.GripperOpening;
			cloned.GripperClosing = this.GripperClosing;
			cloned.GripperWidth = this.GripperWidth;
			return cloned;
		}
		
		/// <summary>
		/// The record is written in declaration order. It has six `Int32` values (24 bytes), two
		/// booleans (2), two `Int32` joystick values (8), nine booleans (9) and one double (8),
		/// making a fixed 51 bytes. `BinaryWriter` stores each `bool` as one byte and each number
		/// in little-endian form.
		/// </summary>
		public virtual void Serialize(System.IO.BinaryWriter writer)
		{
			writer.Write(LastIRSequenceNumber);
			writer.Write(LastGripperForceSequenceNumber);
			writer.Write(LastSetMotorSequenceNumber);
			writer.Write(LastArmSequenceNumber);
			writer.Write(LastIKArmMoveSequenceNumber);
			writer.Write(LastBattSequenceNumber);
			// The booleans sit between integer groups, so a reader must follow this exact
			// sequence. Reordering any line here without the same change in `Deserialize` shifts
			// every later field.
			writer.Write(DemoOperating);
			writer.Write(DriveEnable);
			writer.Write(LastJoystickX);
			writer.Write(LastJoystickY);
			writer.Write(TimerActive);
			writer.Write(ArmMovingOut);
			writer.Write(ArmMovingIn);
			writer.Write(ArmMovingUp);
			writer.Write(ArmMovingDown);
			writer.Write(WristTurningLeft);
			writer.Write(WristTurningRight);
			writer.Write(GripperOpening);
			writer.Write(GripperClosing);
			// `GripperWidth` is the only 8-byte value and it is last. A reader that stops after 43
			// bytes has every field except this one.
			writer.Write(GripperWidth);
		}
		
		/// <summary>
		/// Fills this existing instance rather than a new one and returns `this`, so the caller's
		/// object is changed in place. If the stream ends early, `BinaryReader` throws
		/// `EndOfStreamException`, and the fields already read keep their new values while the rest
		/// keep their old ones.
		/// </summary>
		public virtual System.Object Deserialize(System.IO.BinaryReader reader)
		{
			// The read order must match `Serialize` one for one. For example, reading a boolean
			// where an `Int32` was written would consume one byte and misalign the remaining 50.
			LastIRSequenceNumber = reader.ReadInt32();
			LastGripperForceSequenceNumber = reader.ReadInt32();
			LastSetMotorSequenceNumber = reader.ReadInt32();
			LastArmSequenceNumber = reader.ReadInt32();
			LastIKArmMoveSequenceNumber = reader.ReadInt32();
			LastBattSequenceNumber = reader.ReadInt32();
			DemoOperating = reader.ReadBoolean();
			DriveEnable = reader.ReadBoolean();
			LastJoystickX = reader.ReadInt32();
			LastJoystickY = reader.ReadInt32();
			TimerActive = reader.ReadBoolean();
			ArmMovingOut = reader.ReadBoolean();
			ArmMovingIn = reader.ReadBoolean();
			ArmMovingUp = reader.ReadBoolean();
			ArmMovingDown = reader.ReadBoolean();
			WristTurningLeft = reader.ReadBoolean();
			WristTurningRight = reader.ReadBoolean();
			GripperOpening = reader.ReadBoolean();
			GripperClosing = reader.ReadBoolean();
			GripperWidth = reader.ReadDouble();
			return this;
		}
	}

	/// <summary>
	/// Posting a message of any of the four listed types routes it to that type's receiver. The
	/// helper methods below only build and post such messages and never wait for a reply.
	/// </summary>
	[XmlTypeAttribute(IncludeInSchema=false)]
    [ServicePort()]
    public class CoroBotUIOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, HttpGet, Get>
    {
        /// <summary>
        /// Create a new message posted to this port
        /// </summary>
        /// <returns>Response port for responses to this message</returns>
        public virtual PortSet<LookupResponse, Fault> DsspDefaultLookup()
        {
            // The parameterless overload supplies a default request body and passes it through the
            // message constructor.
            LookupRequestType body = new LookupRequestType();
            DsspDefaultLookup op = new DsspDefaultLookup(body);
            // The response port belongs to the operation object, so returning `op.ResponsePort`
            // gives the caller the only handle on this request's reply.
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Create a new message posted to this port
        /// </summary>
        /// <param name="body">the body of the message</param>
        /// <returns>Response port for responses to this message</returns>
        public virtual PortSet<LookupResponse, Fault> DsspDefaultLookup(LookupRequestType body)
        {
            // This overload uses the empty constructor and assigns `Body` afterwards so that a
            // null argument can be replaced first.
            DsspDefaultLookup op = new DsspDefaultLookup();
            // A null body becomes a new default body, so the handler never receives a null `Body`
            // from this helper.
            op.Body = body ?? new LookupRequestType();
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Create a new message posted to this port
        /// </summary>
        /// <returns>Response port for responses to this message</returns>
        public virtual PortSet<DefaultDropResponseType, Fault> DsspDefaultDrop()
        {
            // A default `DropRequestType` is sent. The reply is a `DefaultDropResponseType` or a
            // `Fault` on the returned port.
            DropRequestType body = new DropRequestType();
            DsspDefaultDrop op = new DsspDefaultDrop(body);
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Create a new message posted to this port
        /// </summary>
        /// <param name="body">the body of the message</param>
        /// <returns>Response port for responses to this message</returns>
        public virtual PortSet<DefaultDropResponseType, Fault> DsspDefaultDrop(DropRequestType body)
        {
            DsspDefaultDrop op = new DsspDefaultDrop();
            // Same null substitution as the lookup helper: a null argument is sent as a default
            // drop request.
            op.Body = body ?? new DropRequestType();
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Create a new message posted to this port
        /// </summary>
        /// <returns>Response port for responses to this message</returns>
        public virtual PortSet<HttpResponseType, Fault> HttpGet()
        {
            // Produces an HTTP GET message with a default request body. The `HttpResponseType` or
            // `Fault` arrives asynchronously on the returned port.
            HttpGetRequestType body = new HttpGetRequestType();
            HttpGet op = new HttpGet(body);
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Create a new message posted to this port
        /// </summary>
        /// <param name="body">the body of the message</param>
        /// <returns>Response port for responses to this message</returns>
        public virtual PortSet<HttpResponseType, Fault> HttpGet(HttpGetRequestType body)
        {
            HttpGet op = new HttpGet();
            // A null body is replaced with a new `HttpGetRequestType` before posting.
            op.Body = body ?? new HttpGetRequestType();
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Create a new message posted to this port
        /// </summary>
        /// <returns>Response port for responses to this message</returns>
        public virtual PortSet<CoroBotUIState, Fault> Get()
        {
            // The reply to a `Get` is a `CoroBotUIState` instance or a `Fault`. Both share one
            // port set, so a receiver must handle both branches.
            GetRequestType body = new GetRequestType();
            Get op = new Get(body);
            this.Post(op);
            return op.ResponsePort;
        }
        
        /// <summary>
        /// Create a new message posted to this port
        /// </summary>
        /// <param name="body">the body of the message</param>
        /// <returns>Response port for responses to this message</returns>
        public virtual PortSet<CoroBotUIState, Fault> Get(GetRequestType body)
        {
            Get op = new Get();
            // A null body becomes a default `GetRequestType`, matching the parameterless `Get`
            // overload above.
            op.Body = body ?? new GetRequestType();
            this.Post(op);
            return op.ResponsePort;
        }
    }
    /// <summary>
    /// Get request message
    /// </summary>
    [XmlTypeAttribute(IncludeInSchema=false)]
    public class Get : Get<GetRequestType, PortSet<CoroBotUIState, Fault>>
    {
        /// <summary>
        /// Get Operation
        /// </summary>
        public Get()
        {
        }
        
        /// <summary>
        /// Get Operation
        /// </summary>
        public Get(GetRequestType body)
            :
                base(body)
        {
        }
        
        /// <summary>
        /// Get Operation
        /// </summary>
        public Get(GetRequestType body, PortSet<CoroBotUIState, Fault> responsePort)
            :
                base(body, responsePort)
        {
        }
    }
}
