/*
 * Publishes the force on a CoroBot gripper, read from one analog input of the interface board
 * partner. The static constructor reads that input's number from an XML config file, and Start
 * logs any config errors before subscribing to the board. Once that subscription succeeds, each
 * sensor change on the chosen input scales the raw value, bumps a sequence counter and pushes a
 * Replace notification to subscribers. Get and HttpGet return the current state, Replace
 * overwrites it, and a new subscriber is sent the state right after subscribing.
 */
using System;
using W3C.Soap;
using Microsoft.Ccr.Core;
using System.ComponentModel;
using System.Collections.Generic;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;

using Microsoft.Dss.Services.SubscriptionManager;
								  
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using XMLConfig;

using Submgr		= Microsoft.Dss.Services.SubscriptionManager;
using Message		= NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.SensorChangeMessage;
using Change		= NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.SensorChange;
using DssEnv		= Microsoft.Dss.ServiceModel.DsspServiceBase.DsspServiceBase;
using IfBoard		= NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy;

namespace NorvoVo.Robotics.Services.CoroBotGripperSensor
{
	/// <summary>
	/// CoroBotGripperSensor contract class
	/// </summary>
	public sealed class Contract
	{
		/// <summary>
		/// DSSP Service Contract
		/// </summary>
		public const string Identifier = "http://www.norvovo.com/2007/05/corobotgrippersensor.html";
	}

	#region CoroBotGripperSensorState class
	[DataContract()]
	public class CoroBotGripperSensorState
	{
		/// <summary>
		/// Force in raw sensor units divided by 1000, and 0 until the first matching change
		/// arrives.
		/// </summary>
		private double	_gripperForce		= 0;
		/// <summary>
		/// Counts matching sensor changes, so subscribers can tell fresh readings apart. A Replace
		/// request can set it to any value.
		/// </summary>
		private int		_outSequenceNumber	= 0;

		[DataMember()]
		public double GripperForce
		{
			get { return _gripperForce; }
			set { _gripperForce = value; }
		}

		[DataMember()]
		public int OutSequenceNumber
		{
			get { return _outSequenceNumber; }
			set { _outSequenceNumber = value; }
		}
	}
	#endregion

	#region Operations
	public class CoroBotGripperSensorOperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, HttpGet, Replace, Subscribe>
	{
	}

	public class Get : Get<GetRequestType, PortSet<CoroBotGripperSensorState, Fault>>
	{
	}

	public class Replace : Replace<CoroBotGripperSensorState, PortSet<DefaultReplaceResponseType, Fault>>
	{
	}

	public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
	{
	}
	#endregion

	[DisplayName("CoroBot Gripper Sensor")]
	[Description("The CoroBotGripperSensor Service shows the amount of force being applied to the gripper sensor.")]
	[Contract(Contract.Identifier)]
	public class CoroBotGripperSensorService : DsspServiceBase
	{
		#region XMLConfig Defines
		
		/// <summary>
		/// Default analog input number. GetAsInt writes it only on a successful lookup and
		/// conversion, so 3 stays when the file, node or number is bad.
		/// </summary>
		private static readonly int	GRIPPER_SENSOR_PORT	= 3;
		
		static CoroBotGripperSensorService()
		{
			// Lookups then resolve under //XMLConfig/CoroBotConfig/Gripper. If loading fails,
			// GetAsInt returns false and a second error is queued. Errors are only collected here
			// and are logged later in Start.
			XMLConfig.XMLConfig.SetConfigFile("C:\\config.xml",	"CoroBotConfig/Gripper");
			
			if (!XMLConfig.XMLConfig.GetAsInt("AnalogInput", ref GRIPPER_SENSOR_PORT))
				XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/Gripper/AnalogInput from config file, using default: "+GRIPPER_SENSOR_PORT);
		}
		
		#endregion

		#region Declarations & Attrubutes
		// _state holds the state of the service
		private CoroBotGripperSensorState _state = new CoroBotGripperSensorState();

		// _mainPort is our service port
		[ServicePort("/corobotgrippersensor", AllowMultipleInstances=false)]
		private CoroBotGripperSensorOperations _mainPort = new CoroBotGripperSensorOperations();

		/// <summary>
		/// The board is reused if it is already running, or created otherwise. Requests to it, such
		/// as the subscribe in Start, go through this port.
		/// </summary>
		[Partner("CoroBotInterfaceBoard",
				 Contract = IfBoard.Contract.Identifier,
				 CreationPolicy = PartnerCreationPolicy.UseExistingOrCreate)] 
		private IfBoard.CoroBotInterfaceBoardOperations _pIFB = new IfBoard.CoroBotInterfaceBoardOperations();
		/// <summary>
		/// Notification target handed to the board's Subscribe, so sensor changes arrive here
		/// rather than on _pIFB.
		/// </summary>
		private IfBoard.CoroBotInterfaceBoardOperations _pIFBNotify = new IfBoard.CoroBotInterfaceBoardOperations();

		[Partner("SubMgr", Contract = Submgr.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
		private Microsoft.Dss.Services.SubscriptionManager.SubscriptionManagerPort _submgrPort = new SubscriptionManagerPort();
		#endregion

		/// <summary>
		/// The XSLT is sent along with the state in HTTP responses so a browser can render it.
		/// </summary>
		[EmbeddedResource("NorvoVo.Robotics.Services.CoroBotGripperSensor.CoroBotGripperSensor.xslt")]
		string _transform = null;

		#region Constructor
		public CoroBotGripperSensorService(DsspServiceCreationPort creationPort) : 
				base(creationPort)
		{
		}
		#endregion

		#region Service handlers
		[ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual IEnumerator<ITask> GetHandler(Get get)
        {			
			get.ResponsePort.Post(_state);
			yield break;
		}
	
		[ServiceHandler(ServiceHandlerBehavior.Exclusive)]
		public IEnumerator<ITask> HttpGetHandler(HttpGet httpGet)
		{
			httpGet.ResponsePort.Post( new HttpResponseType( System.Net.HttpStatusCode.OK, _state, _transform ) );
			yield break;
		}

		[ServiceHandler(ServiceHandlerBehavior.Concurrent)]
		public IEnumerator<ITask> ReplaceHandler(Replace replace)
		{
			// The body becomes the state, until the next sensor change, and subscribers are told.
			_state = replace.Body;
			// Every current subscriber receives the replaced state.
			base.SendNotification<Replace>(_submgrPort, _state);
			replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
			yield break;
		}
 
		[ServiceHandler(ServiceHandlerBehavior.Exclusive)]
		public IEnumerator<ITask> SubscribeHandler(Subscribe subscribe) 
		{				
			SubscribeRequestType request = subscribe.Body;
		
			yield return Arbiter.Choice( 	SubscribeHelper(_submgrPort, request, subscribe.ResponsePort),
											delegate(SuccessResult success)
											{
												LogInfo("CoroBotGripperSensor subscription received from: "+request.Subscriber+"\nSubscribe successful");
												// Runs only when the subscription succeeded, so the
												// new subscriber starts with the current reading
												// rather than waiting for the next change.
												SendNotification<Replace>(_submgrPort, request.Subscriber, _state);
											},
											delegate(Exception e)
											{
												LogError("CoroBotGripperSensor subscription received from: "+request.Subscriber+"\nSubscribe failed");
												LogError(e);
											} );
		}
		#endregion
	
		#region Methods
		
		public void SensorChangeHandler(Change change)
		{
			// Changes from other analog inputs are ignored and leave state and counter untouched.
			if (change.Body.SensorPort == GRIPPER_SENSOR_PORT)
			{
				// For example, a SensorValue of 2500 gives a GripperForce of 2.5.
				_state.GripperForce = (change.Body.SensorValue/1000.0);

				++_state.OutSequenceNumber;

				// Sent on every matching change, even when the scaled value is the same as before.
				base.SendNotification<Replace>(_submgrPort, _state);
			}
		}

		protected override void Start()
		{
			// Reports the problems queued by the static constructor, which has no logger of its
			// own.
			foreach (string err in XMLConfig.XMLConfig.GetErrors())
				base.LogError(err);
			
			// base.Start sets up the main port interleave, and the success branch below extends it
			// with CombineWith, so base.Start must come first.
			base.Start();
			Activate(Arbiter.Choice(_pIFB.Subscribe(_pIFBNotify),
									delegate(SubscribeResponseType resp)
									{
										// The receiver is persistent and only activated once the
										// subscription succeeds, so when the subscribe fails no
										// sensor changes are ever processed. It joins the exclusive
										// group, so no change runs beside another or a handler.
										MainPortInterleave.CombineWith(new Interleave(
											new ExclusiveReceiverGroup(Arbiter.Receive<Change>(true, _pIFBNotify, SensorChangeHandler)),
											new ConcurrentReceiverGroup()));
									},
									delegate(W3C.Soap.Fault f)
									{
										// There is no retry. The service still answers Get and
										// HttpGet, but GripperForce stays at its last value, 0
										// unless set by Replace.
										base.LogError("CoroBotGripperSensor subscribe to CoroBotInterfaceBoard failed");
										base.LogError(f);
									} ));
		}

		#endregion
	}
}
