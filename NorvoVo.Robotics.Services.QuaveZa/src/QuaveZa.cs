using System;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using W3C.Soap;
using System.Xml.XPath;


namespace NorvoVo.Robotics.Services.QuaveZa

{
	/// <summary>
	/// Soap Contract
	/// </summary>
	public sealed class Contract { 

		/// <summary>
		/// Soap Namespace
		/// </summary>
		public const string Identifier = "http://www.norvovo.com/2007/05/quaveza.html";
	}

	//MOVEMENTS - All are in the following units: Meters & Radians

	/// <summary>
	/// data contract (customize if state is accessed by other services).
	/// </summary>
	[DataContract]
	public class QuaveZaState
	{
		#region variables
		//Sequence numbers
		private int m_inSequenceNumber = 0;
		/// <summary>
		/// OutSequenceNumber has no other use in this class. Only the caller gives it meaning.
		/// </summary>
		private int m_outSequenceNumber = 0;

		//Measurement conversion (Should not occur here)
		public const double INCHES_TO_METERS = 0.0254;

		//IK Arm Configuration variables
		private const double LOWERLINKLEN = 6.1875 * INCHES_TO_METERS;	//6.1875 in
		/// <summary>
		/// The link lengths are the inch figures times INCHES_TO_METERS. For example, 8.25 × 0.0254
		/// = 0.20955 m and 6.1875 × 0.0254 = 0.1571625 m.
		/// </summary>
		private const double UPPERLINKLEN = 8.25 * INCHES_TO_METERS;		//8.25 in

		//State variables
		private double m_metersOutward = UPPERLINKLEN;	//Upon startup, arm defaults [we'll call this] straight out (same as start of code)
		private double m_metersUpward = LOWERLINKLEN;
		private double m_radiansWrist = 0;
		/// <summary>
		/// The gripper starts at 1 inch, which is 0.0254 m.
		/// </summary>
		private double m_metersGripper = 1.0 * INCHES_TO_METERS;

		//IK resolutions
		private double m_radShoulderJoint = Math.PI / 2;
		private double m_radElbowJoint = Math.PI / 2;
		/// <summary>
		/// This is a public field, not a DataMember property, so it is also not part of the
		/// serialized state.
		/// </summary>
		public int m_armMoveSequenceNumber = 0;
		#endregion variables

		#region IK Helpers

		/// <summary>
		/// Shoulder Joint property in radians.
		/// </summary>
		public double ShoulderJoint
		{
			get
			{
				return m_radShoulderJoint;
			}
			set
			{
				m_radShoulderJoint = value;
				
			}
		}

		/// <summary>
		/// Elbow Joint property in radians.
		/// </summary>
		public double ElbowJoint
		{
			get
			{
				return m_radElbowJoint;
			}
			set
			{
				m_radElbowJoint = value;
			}

		}
		
		#endregion IK helpers

		#region QuaveZaState properties

		/// <summary>
		/// Incoming sequence number (to show where arm is really at)
		/// </summary>
		[DataMember]
		public int InSequenceNumber
		{
			get
			{
				return m_inSequenceNumber;
			}
			set
			{
				m_inSequenceNumber = value;
			}
		}

		/// <summary>
		/// Outgoing sequence number (show what the arm should be at -- reserved for long-term planning)
		/// </summary>
		[DataMember]
		public int OutSequenceNumber
		{
			get
			{
				return m_outSequenceNumber;
			}
			set
			{

				m_outSequenceNumber = value;
			}
		}
		/// <summary>
		/// Distance the wrist is from the robot in meters
		/// </summary>
		[DataMember]
		public double Outward
		{
			get
			{
				return m_metersOutward;
			}
			set
			{
				// The position setters do no range check against the link lengths. Any value can
				// be stored, including one the arm cannot reach.
				m_metersOutward = value;
			}
		}
		/// <summary>
		/// Distance the wrist is from the bottom of the robot in meters
		/// </summary>
		[DataMember]
		public double Upward
		{
			get
			{
				return m_metersUpward;
			}
			set
			{
				m_metersUpward = value;
			}
		}
		/// <summary>
		/// Rotation of the wrist in radians
		/// </summary>
		[DataMember]
		public double WristRoll
		{
			get
			{
				return m_radiansWrist;
			}
			set
			{
				m_radiansWrist = value;
			}
		}
		/// <summary>
		/// Gripper width in meters
		/// </summary>
		[DataMember]
		public double GripperWidth
		{
			get
			{
				return m_metersGripper;
			}
			set
			{
				m_metersGripper = value;
			}
		}




		#endregion QuaveZaState properties
	}

	/// <summary>
	/// Relative Movement Message
	/// </summary>
	[DataContract]
	public class RelativeMovementMessage
	{
		/// <summary>
		/// Sequence number for this movement
		/// </summary>
		private int m_inSequenceNumber;

		/// <summary>
		/// Distance the wrist is from the robot in meters
		/// </summary>
		private double m_metersOutward;

		/// <summary>
		/// Distance the wrist is from the bottom of the robot in meters
		/// </summary>
		private double m_metersUpward;

		/// <summary>
		/// Rotation of the wrist in radians
		/// </summary>
		private double m_radiansWrist;

		/// <summary>
		/// Gripper width in meters
		/// </summary>
		private double m_metersGripper;

		/// <summary>
		/// Incoming (original) sequence number supplied to this service
		/// </summary>
		[DataMember]
		public int InSequenceNumber
		{
			get
			{
				return m_inSequenceNumber;
			}
			set
			{
				m_inSequenceNumber = value;
			}
		}

		/// <summary>
		/// Distance the wrist is outward
		/// </summary>
		[DataMember]
		public double Outward
		{
			// In a RelativeMovementMessage, Outward, Upward and WristRoll are offsets from the
			// current position. GripperWidth, by contrast, is an absolute width.
			get
			{
				return m_metersOutward;
			}
			set
			{
				m_metersOutward = value;
			}
		}
		/// <summary>
		/// Distance the wrist is upward
		/// </summary>
		[DataMember]
		public double Upward
		{
			get
			{
				return m_metersUpward;
			}
			set
			{
				m_metersUpward = value;
			}
		}
		/// <summary>
		/// Rotational move of the wrist
		/// </summary>
		[DataMember]
		public double WristRoll
		{
			get
			{
				return m_radiansWrist;
			}
			set
			{
				m_radiansWrist = value;
			}
		}
		/// <summary>
		/// Absolute width of the gripper (on the outside)
		/// </summary>
		[DataMember]
		public double GripperWidth
		{
			// GripperWidth is absolute even in this relative message, so a default of 0 asks for a
			// width of 0 m, not for no change.
			get
			{
				return m_metersGripper;
			}
			set
			{
				m_metersGripper = value;
			}
		}
	}

	/// <summary>
	/// Absolute Movement of the gripper message
	/// </summary>
	[DataContract]
	public class AbsoluteGripperMovementMessage
	{
		/// <summary>
		/// Each absolute message carries one axis only, so moving one axis says nothing about the
		/// others.
		/// </summary>
		private double m_metersGripperWidth;
		/// <summary>
		/// The sequence number of the original request sent that incited this movement
		/// </summary>
		[DataMember]
		public int InSequenceNumber
		{
			get
			{
				return m_inSequenceNumber;
			}
			set
			{
				m_inSequenceNumber = value;
			}
		}

		/// <summary>
		/// Gripper width in meters
		/// </summary>
		[DataMember]
		public double GripperWidth
		{
			get
			{
				return m_metersGripperWidth;
			}
			set
			{
				m_metersGripperWidth = value;
			}
		}

		/// <summary>
		/// This field is declared after its property. That does not affect the contract, because
		/// DataMember is on the property.
		/// </summary>
		private int m_inSequenceNumber = 0;
	}

	/// <summary>
	/// Absolute Movement of the wrist message
	/// </summary>
	[DataContract]
	public class AbsoluteWristMovementMessage
	{
		private double m_radWristRoll;
		/// <summary>
		/// The sequence number of the original request sent that incited this movement
		/// </summary>
		[DataMember]
		public int InSequenceNumber
		{
			get
			{
				return m_inSequenceNumber;
			}
			set
			{
				m_inSequenceNumber = value;
			}
		}

		/// <summary>
		/// Absolute wrist roll in radians
		/// </summary>
		[DataMember]
		public double WristRoll
		{
			get
			{
				return m_radWristRoll;
			}
			set
			{
				m_radWristRoll = value;
			}
		}

		private int m_inSequenceNumber = 0;
	}

	/// <summary>
	/// Absolute Movement of the arm outward message
	/// </summary>
	[DataContract]
	public class AbsoluteOutwardMovementMessage
	{
		private double m_metersOutward;	//Absolute distance from robot in the outward direction
		/// <summary>
		/// The sequence number of the original request sent that incited this movement
		/// </summary>
		[DataMember]
		public int InSequenceNumber
		{
			get
			{
				return m_inSequenceNumber;
			}
			set
			{
				m_inSequenceNumber = value;
			}
		}

		/// <summary>
		/// Absolute distance from robot in the outward direction
		/// </summary>
		[DataMember]
		public double Outward
		{
			get
			{
				return m_metersOutward;
			}
			set
			{
				m_metersOutward = value;
			}
		}

		private int m_inSequenceNumber = 0;
	}

	/// <summary>
	/// Absolute Movement of the arm upward message
	/// </summary>
	[DataContract]
	public class AbsoluteUpwardMovementMessage
	{
		private double m_metersUpward;
		/// <summary>
		/// The sequence number of the original request sent that incited this movement
		/// </summary>
		[DataMember]
		public int InSequenceNumber
		{
			get
			{
				return m_inSequenceNumber;
			}
			set
			{
				m_inSequenceNumber = value;
			}
		}
		/// <summary>
		/// Absolute distance from robot in the upward direction
		/// </summary>
		[DataMember]
		public double Upward
		{
			get
			{
				return m_metersUpward;
			}
			set
			{
				m_metersUpward = value;
			}
		}

		private int m_inSequenceNumber = 0;
	}

	/// <summary>
	/// QuaveZa main operations port
	/// </summary>
	public class QuaveZaOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, HttpGet, Get, Replace, HttpPost, Subscribe,
													RelativeMove, AbsoluteGripperMove, AbsoluteWristMove, AbsoluteOutwardMove,
													AbsoluteUpwardMove>
													
	{
	}

	/// <summary>
	/// QuaveZa get operation
	/// </summary>
	public class Get : Get<GetRequestType, PortSet<QuaveZaState, Fault>>
	{
	}

	/// <summary>
	/// QuaveZa Replace operation
	/// </summary>
	public class Replace : Replace<QuaveZaState, PortSet<DefaultReplaceResponseType, Fault>>
	{
	}

	/// <summary>
	/// QuaveZa subscribe method
	/// </summary>
	public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
	{
	}

	/// <summary>
	/// QuaveZa Relative Movement Operation (Submit)
	/// </summary>
	public class RelativeMove : Submit<RelativeMovementMessage, PortSet<DefaultSubmitResponseType, Fault>>
	{
		/// <summary>
		/// Default Move Port
		/// </summary>
		public RelativeMove()
		{
		}

		/// <summary>
		/// Move Port with initialization
		/// </summary>
		/// <param name="msg"></param>
		public RelativeMove(RelativeMovementMessage msg) 
			: base(msg)
		{
		}
	}
	
	/// <summary>
	/// QuaveZa Gripper Absolute Movement Operation (Submit)
	/// </summary>
	public class AbsoluteGripperMove : Submit<AbsoluteGripperMovementMessage, PortSet<DefaultSubmitResponseType, Fault>>
	{

		/// <summary>
		/// Default Absolute Gripper Move Port
		/// </summary>
		public AbsoluteGripperMove()
		{
		}

		/// <summary>
		/// Absolute Gripper Move Port w/ initialization
		/// </summary>
		/// <param name="msg">Absolute Gripper Movement Port"/></param>
		public AbsoluteGripperMove(AbsoluteGripperMovementMessage msg)
			: base(msg)
		{
		}
	}

	/// <summary>
	/// QuaveZa Wrist Absolute Movement Operation (Submit)
	/// </summary>
	public class AbsoluteWristMove : Submit<AbsoluteWristMovementMessage, PortSet<DefaultSubmitResponseType, Fault>>
	{

		/// <summary>
		/// Default Absolute Wrist Move Port
		/// </summary>
		public AbsoluteWristMove()
		{
		}

		/// <summary>
		/// Absolute Wrist Move Port w/ initialization
		/// </summary>
		/// <param name="msg">Absolute Wrist Movement Port"/></param>
		public AbsoluteWristMove(AbsoluteWristMovementMessage msg)
			: base(msg)
		{
		}
	}

	/// <summary>
	/// QuaveZa Outward Absolute Movement Operation (Submit)
	/// </summary>
	public class AbsoluteOutwardMove : Submit<AbsoluteOutwardMovementMessage, PortSet<DefaultSubmitResponseType, Fault>>
	{

		/// <summary>
		/// Default Absolute Outward Move Port
		/// </summary>
		public AbsoluteOutwardMove()
		{
		}

		/// <summary>
		/// Absolute Outward Move Port w/ initialization
		/// </summary>
		/// <param name="msg">Absolute Outward Movement Port"/></param>
		public AbsoluteOutwardMove(AbsoluteOutwardMovementMessage msg)
			: base(msg)
		{
		}
	}

	/// <summary>
	/// QuaveZa Upward Absolute Movement Operation (Submit)
	/// </summary>
	public class AbsoluteUpwardMove : Submit<AbsoluteUpwardMovementMessage, PortSet<DefaultSubmitResponseType, Fault>>
	{

		/// <summary>
		/// Default Absolute Upward Move Port
		/// </summary>
		public AbsoluteUpwardMove()
		{
		}

		/// <summary>
		/// Absolute Upward Move Port w/ initialization
		/// </summary>
		/// <param name="msg">Absolute Upward Movement Port"/></param>
		public AbsoluteUpwardMove(AbsoluteUpwardMovementMessage msg)
			: base(msg)
		{
		}
	}
}
