/*
 * Describes the messages of a DSS service: a contract identifier, a state type, five movement
 * message bodies, and the operation classes that are grouped into one port set. Contract loads
 * service summaries from this assembly and asks a constructor service to create an instance of the
 * service. Creation is asynchronous: a Create request is posted, and the caller receives the port
 * on which the CreateResponse or a Fault arrives. Each data type supports cloning, copying into
 * another instance of its own type, and binary serialization. In every type, Serialize and
 * Deserialize handle the fields in the same fixed order, so a reader rebuilds exactly what a
 * writer wrote. Get returns the state, Replace carries a state, and the five move operations are
 * Submit operations whose bodies are the movement messages.
 */
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.Serialization;
using W3C.Soap;


namespace NorvoVo.Robotics.Services.QuaveZa.Proxy
{
    /// <summary>
    /// CoroBot Inverse Kinematics ARM Contract class
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public sealed class Contract
    {
        
        /// <summary>
        /// DSS Contract Identifier
        /// </summary>
        public const String Identifier = "http://www.norvovo.com/2007/05/quaveza.html";
        
        /// <summary>
        /// Retrieve a list of Service Summaries from the ServiceUtilities service
        /// </summary>
        public static System.Collections.Generic.List<Microsoft.Dss.Services.ContractModel.ServiceSummary> ServiceModel()
        {
            // Summaries are read from the assembly that contains Contract, not from the caller's
            // assembly, so the result describes what this assembly defines.
            Microsoft.Dss.Services.ContractManager.ServiceSummaryLoader summaries = new Microsoft.Dss.Services.ContractManager.ServiceSummaryLoader();
            return summaries.GetServiceSummaries(typeof(Contract).Assembly);
        }
        
        /// <summary>
        /// Create and start the QuaveZa service
        /// </summary>
        public static Microsoft.Dss.ServiceModel.Dssp.DsspResponsePort<Microsoft.Dss.ServiceModel.Dssp.CreateResponse> CreateService(Microsoft.Dss.Services.Constructor.ConstructorPort contructorServicePort, params Microsoft.Dss.ServiceModel.Dssp.PartnerType[] partners)
        {
            // One response port is given to the Create message and also returned, so the caller
            // listens on the same port the constructor replies to.
            DsspResponsePort<Microsoft.Dss.ServiceModel.Dssp.CreateResponse> resultPort = new DsspResponsePort<Microsoft.Dss.ServiceModel.Dssp.CreateResponse>();
            // The service to create is identified only by the contract Identifier string; no other
            // settings are placed on the ServiceInfoType here.
            Microsoft.Dss.ServiceModel.Dssp.ServiceInfoType info = new Microsoft.Dss.ServiceModel.Dssp.ServiceInfoType(Identifier);
            // A null partners array leaves PartnerList at its default, while an empty array still
            // produces an empty list.
            if ((partners != null))
            {
                // The list is built from the array's elements, so later changes to the caller's
                // array do not alter the posted request.
                info.PartnerList = new List<Microsoft.Dss.ServiceModel.Dssp.PartnerType>(partners);
            }
            Microsoft.Dss.Services.Constructor.Create create = new Microsoft.Dss.Services.Constructor.Create(info, resultPort);
            // Post only queues the request, and the method returns before any reply exists. Until
            // the constructor service answers, the returned port holds neither a CreateResponse
            // nor a Fault.
            contructorServicePort.Post(create);
            return resultPort;
        }
        
        /// <summary>
        /// Create and start the QuaveZa service
        /// </summary>
        public static Microsoft.Dss.ServiceModel.Dssp.DsspResponsePort<Microsoft.Dss.ServiceModel.Dssp.CreateResponse> CreateService(Microsoft.Dss.Services.Constructor.ConstructorPort contructorServicePort)
        {
            // Passing null sends null as the params array itself, which the overload
            // above treats as "no partners".
            return CreateService(contructorServicePort, null);
        }
    }
    
    /// <summary>
    /// QuaveZa Service Semantic Model
    /// </summary>
    [XmlRoot("QuaveZaState", Namespace = "http://www.norvovo.com/2007/05/quaveza.html")]
    [DataContract()]
    public class QuaveZaState : System.ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        
        /// <summary>
        /// Each member below is a private backing field with a pass-through property, and the
        /// property carries the [DataMember] attribute, so there is no validation or conversion on
        /// get or set.
        /// </summary>
        private int _inSequenceNumber;
        
        /// <summary>
        /// A property added to this class must also be added to CopyTo, Clone, Serialize and
        /// Deserialize below. Without that, it is dropped whenever the state is copied or sent in
        /// binary form.
        /// </summary>
        [DataMember()]
        public int InSequenceNumber
        {
            get
            {
                return _inSequenceNumber;
            }
            set
            {
                _inSequenceNumber = value;
            }
        }
        
        /// <summary>
        /// OutSequenceNumber exists only on the state; none of the message bodies in this document
        /// carry it.
        /// </summary>
        private int _outSequenceNumber;
        
        [DataMember()]
        public int OutSequenceNumber
        {
            get
            {
                return _outSequenceNumber;
            }
            set
            {
                _outSequenceNumber = value;
            }
        }
        
        /// <summary>
        /// Outward, Upward, WristRoll and GripperWidth are doubles without range checks, so any
        /// value passed to a setter, including NaN or infinity, is stored unchanged.
        /// </summary>
        private double _outward;
        
        [DataMember()]
        public double Outward
        {
            get
            {
                return _outward;
            }
            set
            {
                _outward = value;
            }
        }
        
        private double _upward;
        
        [DataMember()]
        public double Upward
        {
            get
            {
                return _upward;
            }
            set
            {
                _upward = value;
            }
        }
        
        private double _wristRoll;
        
        [DataMember()]
        public double WristRoll
        {
            get
            {
                return _wristRoll;
            }
            set
            {
                _wristRoll = value;
            }
        }
        
        private double _gripperWidth;
        
        [DataMember()]
        public double GripperWidth
        {
            get
            {
                return _gripperWidth;
            }
            set
            {
                _gripperWidth = value;
            }
        }
        
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            // Only a QuaveZaState, or a subclass, is accepted; any other IDssSerializable
            // causes an ArgumentException instead of a partial copy.
            QuaveZaState casted = target as QuaveZaState;
            if (casted == null) {
                // The format string uses {0} twice, so a QuaveZaState receiving the wrong target
                // type reports its own runtime type name in both places, for example "CopyTo(X)
                // requires type X" where X is that name.
                throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", this.GetType().FullName));
            }
            // All six fields are ints or doubles copied by value, so afterwards the target shares
            // no references with the source.
            casted.InSequenceNumber = this.InSequenceNumber;
            casted.OutSequenceNumber = this.OutSequenceNumber;
            casted.Outward = this.Outward;
            casted.Upward = this.Upward;
            casted.WristRoll = this.WristRoll;
            casted.GripperWidth = this.GripperWidth;
        }
        
        public virtual object Clone()
        {
            // The copy is always created as a plain QuaveZaState, so any extra fields of a
            // subclass are carried over only if that subclass overrides Clone.
            QuaveZaState target = new QuaveZaState();
            target.InSequenceNumber = this.InSequenceNumber;
            target.OutSequenceNumber = this.OutSequenceNumber;
            target.Outward = this.Outward;
            target.Upward = this.Upward;
            target.WristRoll = this.WristRoll;
            target.GripperWidth = this.GripperWidth;
            return target;
        }
        
        public virtual void Serialize(BinaryWriter writer)
        {
			// Layout: two 4-byte ints followed by four 8-byte doubles, 40 bytes in all.
			// Deserialize reads in the same order, so reordering only one of the two methods
			// corrupts every value after the first change.
			writer.Write(this.InSequenceNumber);
			writer.Write(this.OutSequenceNumber);
			writer.Write(this.Outward);
			writer.Write(this.Upward);
			writer.Write(this.WristRoll);
			writer.Write(this.GripperWidth);
        }
        
        public virtual object Deserialize(BinaryReader reader)
        {
			// Reading overwrites this instance and returns it rather than a new object. If the
			// stream ends before 40 bytes, BinaryReader throws EndOfStreamException, and the
			// fields read before that point stay updated.
			this.InSequenceNumber = reader.ReadInt32();
			this.OutSequenceNumber = reader.ReadInt32();
			this.Outward = reader.ReadDouble();
			this.Upward = reader.ReadDouble();
			this.WristRoll = reader.ReadDouble();
			this.GripperWidth = reader.ReadDouble();
			return this;
        }
    }
    
    /// <summary>
    /// RelativeMovementMessage
    /// </summary>
    [DataContract()]
    [XmlRoot("RelativeMovementMessage", Namespace = "http://www.norvovo.com/2007/05/quaveza.html")]
    public class RelativeMovementMessage : System.ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        
        /// <summary>
        /// This body carries the same four arm values as QuaveZaState plus InSequenceNumber, but no
        /// OutSequenceNumber; nothing in these members acts on the values, they are only carried
        /// and copied.
        /// </summary>
        private int _inSequenceNumber;
        
        [DataMember()]
        public int InSequenceNumber
        {
            get
            {
                return _inSequenceNumber;
            }
            set
            {
                _inSequenceNumber = value;
            }
        }
        
        private double _outward;
        
        [DataMember()]
        public double Outward
        {
            get
            {
                return _outward;
            }
            set
            {
                _outward = value;
            }
        }
        
        private double _upward;
        
        [DataMember()]
        public double Upward
        {
            get
            {
                return _upward;
            }
            set
            {
                _upward = value;
            }
        }
        
        private double _wristRoll;
        
        [DataMember()]
        public double WristRoll
        {
            get
            {
                return _wristRoll;
            }
            set
            {
                _wristRoll = value;
            }
        }
        
        private double _gripperWidth;
        
        [DataMember()]
        public double GripperWidth
        {
            get
            {
                return _gripperWidth;
            }
            set
            {
                _gripperWidth = value;
            }
        }
        
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            RelativeMovementMessage casted = target as RelativeMovementMessage;
            if (casted == null) {
                // As in the state's CopyTo, a target of any other type raises ArgumentException
                // before any field of the target is written.
                throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", this.GetType().FullName));
            }
            // Five value fields are copied, and the target keeps no references to this instance.
            casted.InSequenceNumber = this.InSequenceNumber;
            casted.Outward = this.Outward;
            casted.Upward = this.Upward;
            casted.WristRoll = this.WristRoll;
            casted.GripperWidth = this.GripperWidth;
        }
        
        public virtual object Clone()
        {
            // The copy is always a plain RelativeMovementMessage, whatever the runtime type of
            // this instance.
            RelativeMovementMessage target = new RelativeMovementMessage();
            target.InSequenceNumber = this.InSequenceNumber;
            target.Outward = this.Outward;
            target.Upward = this.Upward;
            target.WristRoll = this.WristRoll;
            target.GripperWidth = this.GripperWidth;
            return target;
        }
        
        public virtual void Serialize(BinaryWriter writer)
        {
			// Layout: one 4-byte int followed by four 8-byte doubles, 36 bytes. This is not the
			// state's layout, so a state blob cannot be read back as this message or the reverse.
			writer.Write(this.InSequenceNumber);
			writer.Write(this.Outward);
			writer.Write(this.Upward);
			writer.Write(this.WristRoll);
			writer.Write(this.GripperWidth);
        }
        
        public virtual object Deserialize(BinaryReader reader)
        {
			// The read order mirrors Serialize, and a short stream throws EndOfStreamException
			// partway through, leaving the earlier fields already overwritten.
			this.InSequenceNumber = reader.ReadInt32();
			this.Outward = reader.ReadDouble();
			this.Upward = reader.ReadDouble();
			this.WristRoll = reader.ReadDouble();
			this.GripperWidth = reader.ReadDouble();
			return this;
        }
    }
    
    /// <summary>
    /// AbsoluteGripperMovementMessage
    /// </summary>
    [DataContract()]
    [XmlRoot("AbsoluteGripperMovementMessage", Namespace = "http://www.norvovo.com/2007/05/quaveza.html")]
    public class AbsoluteGripperMovementMessage : System.ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        
        /// <summary>
        /// This body carries only a sequence number and one value, the gripper width, with no other
        /// axes.
        /// </summary>
        private int _inSequenceNumber;
        
        [DataMember()]
        public int InSequenceNumber
        {
            get
            {
                return _inSequenceNumber;
            }
            set
            {
                _inSequenceNumber = value;
            }
        }
        
        private double _gripperWidth;
        
        [DataMember()]
        public double GripperWidth
        {
            get
            {
                return _gripperWidth;
            }
            set
            {
                _gripperWidth = value;
            }
        }
        
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            AbsoluteGripperMovementMessage casted = target as AbsoluteGripperMovementMessage;
            if (casted == null) {
                // The type check runs before any assignment, so a failing call leaves the target
                // untouched.
                throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", this.GetType().FullName));
            }
            casted.InSequenceNumber = this.InSequenceNumber;
            casted.GripperWidth = this.GripperWidth;
        }
        
        public virtual object Clone()
        {
            AbsoluteGripperMovementMessage target = new AbsoluteGripperMovementMessage();
            target.InSequenceNumber = this.InSequenceNumber;
            target.GripperWidth = this.GripperWidth;
            return target;
        }
        
        public virtual void Serialize(BinaryWriter writer)
        {
			// Layout: a 4-byte int and an 8-byte double, 12 bytes. The three other single-axis
			// messages use the same int-then-double shape, so the bytes alone do not say which
			// message they hold.
			writer.Write(this.InSequenceNumber);
			writer.Write(this.GripperWidth);
        }
        
        public virtual object Deserialize(BinaryReader reader)
        {
			// Both fields are overwritten in Serialize's order, and this same instance is
			// returned.
			this.InSequenceNumber = reader.ReadInt32();
			this.GripperWidth = reader.ReadDouble();
			return this;
        }
    }
    
    /// <summary>
    /// AbsoluteWristMovementMessage
    /// </summary>
    [DataContract()]
    [XmlRoot("AbsoluteWristMovementMessage", Namespace = "http://www.norvovo.com/2007/05/quaveza.html")]
    public class AbsoluteWristMovementMessage : System.ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        
        /// <summary>
        /// Same shape as the gripper message: a sequence number plus one double, here WristRoll.
        /// </summary>
        private int _inSequenceNumber;
        
        [DataMember()]
        public int InSequenceNumber
        {
            get
            {
                return _inSequenceNumber;
            }
            set
            {
                _inSequenceNumber = value;
            }
        }
        
        private double _wristRoll;
        
        [DataMember()]
        public double WristRoll
        {
            get
            {
                return _wristRoll;
            }
            set
            {
                _wristRoll = value;
            }
        }
        
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            AbsoluteWristMovementMessage casted = target as AbsoluteWristMovementMessage;
            if (casted == null) {
                throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", this.GetType().FullName));
            }
            casted.InSequenceNumber = this.InSequenceNumber;
            // Only the two fields of this message exist, so copying them transfers the whole
            // message.
            casted.WristRoll = this.WristRoll;
        }
        
        public virtual object Clone()
        {
            AbsoluteWristMovementMessage target = new AbsoluteWristMovementMessage();
            target.InSequenceNumber = this.InSequenceNumber;
            target.WristRoll = this.WristRoll;
            return target;
        }
        
        public virtual void Serialize(BinaryWriter writer)
        {
			// The 12-byte int-then-double layout is identical to the gripper message's layout, so
			// a reader must already know the message type.
			writer.Write(this.InSequenceNumber);
			writer.Write(this.WristRoll);
        }
        
        public virtual object Deserialize(BinaryReader reader)
        {
			this.InSequenceNumber = reader.ReadInt32();
			// A stream holding fewer than 12 bytes throws EndOfStreamException before the method
			// returns.
			this.WristRoll = reader.ReadDouble();
			return this;
        }
    }
    
    /// <summary>
    /// AbsoluteOutwardMovementMessage
    /// </summary>
    [DataContract()]
    [XmlRoot("AbsoluteOutwardMovementMessage", Namespace = "http://www.norvovo.com/2007/05/quaveza.html")]
    public class AbsoluteOutwardMovementMessage : System.ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        
        /// <summary>
        /// A sequence number plus one double, Outward, with the same structure as the other
        /// single-axis bodies.
        /// </summary>
        private int _inSequenceNumber;
        
        [DataMember()]
        public int InSequenceNumber
        {
            get
            {
                return _inSequenceNumber;
            }
            set
            {
                _inSequenceNumber = value;
            }
        }
        
        private double _outward;
        
        [DataMember()]
        public double Outward
        {
            get
            {
                return _outward;
            }
            set
            {
                _outward = value;
            }
        }
        
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            AbsoluteOutwardMovementMessage casted = target as AbsoluteOutwardMovementMessage;
            if (casted == null) {
                throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", this.GetType().FullName));
            }
            casted.InSequenceNumber = this.InSequenceNumber;
            // Both values are copied by value, and nothing is validated.
            casted.Outward = this.Outward;
        }
        
        public virtual object Clone()
        {
            AbsoluteOutwardMovementMessage target = new AbsoluteOutwardMovementMessage();
            target.InSequenceNumber = this.InSequenceNumber;
            target.Outward = this.Outward;
            return target;
        }
        
        public virtual void Serialize(BinaryWriter writer)
        {
			writer.Write(this.InSequenceNumber);
			// The int is written first and then the double, and Deserialize depends on exactly
			// this order.
			writer.Write(this.Outward);
        }
        
        public virtual object Deserialize(BinaryReader reader)
        {
			this.InSequenceNumber = reader.ReadInt32();
			this.Outward = reader.ReadDouble();
			return this;
        }
    }
    
    /// <summary>
    /// AbsoluteUpwardMovementMessage
    /// </summary>
    [DataContract()]
    [XmlRoot("AbsoluteUpwardMovementMessage", Namespace = "http://www.norvovo.com/2007/05/quaveza.html")]
    public class AbsoluteUpwardMovementMessage : System.ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        
        /// <summary>
        /// A sequence number plus one double, Upward; this is the last of the four single-axis
        /// bodies.
        /// </summary>
        private int _inSequenceNumber;
        
        [DataMember()]
        public int InSequenceNumber
        {
            get
            {
                return _inSequenceNumber;
            }
            set
            {
                _inSequenceNumber = value;
            }
        }
        
        private double _upward;
        
        [DataMember()]
        public double Upward
        {
            get
            {
                return _upward;
            }
            set
            {
                _upward = value;
            }
        }
        
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            AbsoluteUpwardMovementMessage casted = target as AbsoluteUpwardMovementMessage;
            if (casted == null) {
                throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", this.GetType().FullName));
            }
            casted.InSequenceNumber = this.InSequenceNumber;
            // Copying is complete after these two assignments, because the class has no other
            // fields.
            casted.Upward = this.Upward;
        }
        
        public virtual object Clone()
        {
            AbsoluteUpwardMovementMessage target = new AbsoluteUpwardMovementMessage();
            target.InSequenceNumber = this.InSequenceNumber;
            target.Upward = this.Upward;
            return target;
        }
        
        public virtual void Serialize(BinaryWriter writer)
        {
			writer.Write(this.InSequenceNumber);
			// The layout is 12 bytes, the int before the double, matching the other single-axis
			// messages.
			writer.Write(this.Upward);
        }
        
        public virtual object Deserialize(BinaryReader reader)
        {
			// The read order must match Serialize above; swapping these lines would reinterpret
			// the bytes of one field as the other.
			this.InSequenceNumber = reader.ReadInt32();
			this.Upward = reader.ReadDouble();
			return this;
        }
    }

    /// <summary>
    /// QuaveZa Operations Port
    /// </summary>
    [ServicePort]
    [XmlType(IncludeInSchema = false)]
    public class QuaveZaOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Microsoft.Dss.Core.DsspHttp.HttpGet, Get, Replace,
        Microsoft.Dss.Core.DsspHttp.HttpPost, Subscribe, RelativeMove, AbsoluteGripperMove, AbsoluteWristMove, AbsoluteOutwardMove,
        AbsoluteUpwardMove>
    {
    }

    /// <summary>
    /// The operation class for inbound 'Get' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Get : Get<GetRequestType, PortSet<QuaveZaState, Fault>>
    {
        /// <summary>
        /// The parameterless constructor supplies a new GetRequestType, so a Get always has a
        /// non-null body. The response port set delivers either a QuaveZaState or a Fault.
        /// </summary>
        public Get() : base(new GetRequestType()) {}

        public Get(GetRequestType body) : base(body) {}
    }

    /// <summary>
    /// The operation class for inbound 'Replace' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Replace : Replace<QuaveZaState, PortSet<DefaultReplaceResponseType, Fault>>
    {
        /// <summary>
        /// A Replace built this way carries a new QuaveZaState whose six fields are all zero.
        /// </summary>
        public Replace() : base(new QuaveZaState()) {}

        /// <summary>
        /// The supplied state is passed to the base class as the body; this class makes no copy.
        /// </summary>
        public Replace(QuaveZaState body) : base(body) {}
    }

    /// <summary>
    /// The operation class for inbound 'Subscribe' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
    {
        /// <summary>
        /// The default body is a new SubscribeRequestType, and the reply arrives as a
        /// SubscribeResponseType or a Fault.
        /// </summary>
        public Subscribe() : base(new SubscribeRequestType()) {}

        public Subscribe(SubscribeRequestType body) : base(body) {}
    }

    /// <summary>
    /// The operation class for inbound 'RelativeMove' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class RelativeMove : Submit<RelativeMovementMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
        /// <summary>
        /// RelativeMove is a Submit operation, and its reply is DefaultSubmitResponseType or a
        /// Fault, the same reply types as the four absolute moves below.
        /// </summary>
        public RelativeMove() : base(new RelativeMovementMessage()) {}

        public RelativeMove(RelativeMovementMessage body) : base(body) {}
    }

    /// <summary>
    /// The operation class for inbound 'AbsoluteGripperMove' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class AbsoluteGripperMove : Submit<AbsoluteGripperMovementMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
        /// <summary>
        /// The default body is a gripper message with sequence number zero and gripper width zero.
        /// </summary>
        public AbsoluteGripperMove() : base(new AbsoluteGripperMovementMessage()) {}

        public AbsoluteGripperMove(AbsoluteGripperMovementMessage body) : base(body) {}
    }

    /// <summary>
    /// The operation class for inbound 'AbsoluteWristMove' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class AbsoluteWristMove : Submit<AbsoluteWristMovementMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
        /// <summary>
        /// The default body is a wrist message with both fields zero.
        /// </summary>
        public AbsoluteWristMove() : base(new AbsoluteWristMovementMessage()) {}

        public AbsoluteWristMove(AbsoluteWristMovementMessage body) : base(body) {}
    }

    /// <summary>
    /// The operation class for inbound 'AbsoluteOutwardMove' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class AbsoluteOutwardMove : Submit<AbsoluteOutwardMovementMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
        /// <summary>
        /// The default body is an outward message with both fields zero.
        /// </summary>
        public AbsoluteOutwardMove() : base(new AbsoluteOutwardMovementMessage()) {}

        public AbsoluteOutwardMove(AbsoluteOutwardMovementMessage body) : base(body) {}
    }

    /// <summary>
    /// The operation class for inbound 'AbsoluteUpwardMove' messages.
    /// </summary>
    [XmlType(IncludeInSchema = false)]
    public class AbsoluteUpwardMove : Submit<AbsoluteUpwardMovementMessage, PortSet<DefaultSubmitResponseType, Fault>>
    {
        /// <summary>
        /// The default body is an upward message with both fields zero. Like the other move
        /// operations, this class only wraps its body and adds no behavior of its own.
        /// </summary>
        public AbsoluteUpwardMove() : base(new AbsoluteUpwardMovementMessage()) {}

        public AbsoluteUpwardMove(AbsoluteUpwardMovementMessage body) : base(body) {}
    }
}
