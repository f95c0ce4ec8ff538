using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;                           // HttpStatusCode
using System.Xml;
using System.Xml.XPath;                     // XPathDocument, XPathNavigator, etc.

using W3C.Soap;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;                   // DsspServiceBase
using Microsoft.Dss.Core.Attributes;        // ServiceState attribute
using Microsoft.Dss.Core.DsspHttp;          // HttpGet, HttpResponseType
using Microsoft.Dss.ServiceModel.Dssp;      // [service operations: Get, Replace, Subscribe]
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Dss.Services.SubscriptionManager;

using submgr = Microsoft.Dss.Services.SubscriptionManager;

// XMLConfig helper class:
//  All services and that need to read a config settings from a run-time XML file
//  should include this file and use the XMLConfig class to read config settings
using XMLConfig;

using InterfaceBoard = NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy;

namespace NorvoVo.Robotics.Services.CoroBotIR
{
    /// <summary>
    /// CoroBotIR - State Service
    /// </summary>
    [DisplayName("CoroBot IR Sensor")]
    [Description("Reports the readings from the CoroBot's IR sensors, in meters.")]
    [Contract(Contract.Identifier)]
    public class CoroBotIRService : DsspServiceBase
    {
        /// <summary>
        /// Service state
        /// </summary>
        private CoroBotIRState _state = new CoroBotIRState();

        /// <summary>
        /// These are assigned only in the static constructor: first the defaults, then any values
        /// from the config file.
        /// </summary>
        private static readonly int FRONT_IR_INPUT;
        private static readonly int BACK_IR_INPUT;
		
        /// <summary>
        /// Service port
        /// </summary>
        [ServicePort("/corobotir", AllowMultipleInstances = false)]
        private CoroBotIROperations _mainPort = new CoroBotIROperations();

        /// <summary>
        /// Subscribers are tracked here. Both SendNotification calls fan out through this port.
        /// </summary>
        [Partner("SubMgr", Contract = submgr.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private submgr.SubscriptionManagerPort _submgrPort = new submgr.SubscriptionManagerPort();

        /// <summary>
        /// UseExisting means the interface board service must already be running for this service
        /// to receive data.
        /// </summary>
        [Partner("CoroBotInterfaceBoard", Contract = InterfaceBoard.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.UseExisting)]
        private InterfaceBoard.CoroBotInterfaceBoardOperations _pIFB = new InterfaceBoard.CoroBotInterfaceBoardOperations();
        
        // Used below for server-side wrapper for CoroBotInterfaceBoard update handler
        private InterfaceBoard.CoroBotInterfaceBoardOperations _pIFBNotify = new InterfaceBoard.CoroBotInterfaceBoardOperations();

        /// <summary>
        /// This runs once per process, before the first instance is created. Because of that, the
        /// config file is read only once, and any change to it needs a restart.
        /// </summary>
        static CoroBotIRService()
    	{
    		// Defaults are set before the config file is read...
    		FRONT_IR_INPUT = 1;
    		BACK_IR_INPUT = 2;
    		// So values loaded from the config file will augment those defaults
			XMLConfig.XMLConfig.SetConfigFile("C:\\config.xml", "CoroBotConfig/IR");
    		// GetAsInt leaves the default untouched when the setting is absent or unparsable, so
    		// the failure only needs logging.
    		if (!XMLConfig.XMLConfig.GetAsInt("FrontAnalogInput", ref FRONT_IR_INPUT))
    			XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/IR/FrontAnalogInput from config file, using default: " + FRONT_IR_INPUT);
    		if (!XMLConfig.XMLConfig.GetAsInt("BackAnalogInput", ref BACK_IR_INPUT))
    			XMLConfig.XMLConfig.FlagError("Failed to get CoroBotConfig/IR/BackAnalogInput from config file, using default: " + BACK_IR_INPUT);
    		// If both inputs are equal, every reading on that port updates both ranges.
    		if (FRONT_IR_INPUT == BACK_IR_INPUT)
    			XMLConfig.XMLConfig.FlagError("Front IR Input and Back IR Input are the same: " + FRONT_IR_INPUT);
    	}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="creationPort"></param>
		public CoroBotIRService(DsspServiceCreationPort creationPort) : 
				base(creationPort)
		{
		}



		/// <summary>
		/// Service Start
		/// </summary>
		protected override void Start()
		{
			// Any config file errors that occurred before the service was started are logged here:
			foreach(string err in XMLConfig.XMLConfig.GetErrors())
				LogError(err);
			
			// Standard generated code, registers an HTTP handler
			base.Start();

            // Subscribe to notifications from the CoroBotInterfaceBoard
            Activate(
                Arbiter.Choice(
                _pIFB.Subscribe(_pIFBNotify),
  
                    delegate(SubscribeResponseType response)
                    {
                        // Receive notifications from CoroBotInterfaceBoard on _pIFBNotify port, and forward to
                        // IFBHandler, in the main interleave's exclusive group
                        MainPortInterleave.CombineWith(new Interleave(new ExclusiveReceiverGroup(
                            Arbiter.Receive<InterfaceBoard.SensorChange>(true, _pIFBNotify, NotifyIFBUpdateHandler)
                        ), new ConcurrentReceiverGroup()));
                    },
                    delegate(W3C.Soap.Fault f)
                    {
                        // If the subscription fails, no sensor handler is ever activated, and the
                        // ranges stay at their initial 0.0.
                        LogError("CoroBotIR subscribe to CoroBotInterfaceBoard failed");
                        LogError(f);
                    }
                )
            );
		}

        /// <summary>
        /// Handles Get requests
        /// </summary>
        /// <param name="get"></param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
		public virtual IEnumerator<ITask> GetHandler(Get get)
		{
            get.ResponsePort.Post(_state);
            yield break;
		}


        /// <summary>
        /// Handles the HTTP GET requests, 
        /// this service doesn't have any html associated with so it will return the XML file directly
        /// </summary>
        /// <param name="httpGet"></param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
		public IEnumerator<ITask> HttpGetHandler(HttpGet httpGet)
        {
            httpGet.ResponsePort.Post(new HttpResponseType(HttpStatusCode.OK, _state, _transform));
            yield break;
        }


        /// <summary>
        /// Transform for Http Handler
        /// </summary>
		[EmbeddedResource("NorvoVo.Robotics.Services.CoroBotIR.CoroBotIR.xslt")]
		string _transform;


        /// <summary>
        /// Handles Replace requests
        /// </summary>
        /// <param name="replace"></param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
		public IEnumerator<ITask> ReplaceHandler(Replace replace)
		{
            // The request is acknowledged, but the state is never changed here.
            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
			yield break;
		}        

        /// <summary>
        /// Handles Subscribe requests coming from other services
        /// </summary>
        /// <param name="subscribe"></param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
		public IEnumerator<ITask> SubscribeHandler(Subscribe subscribe)
		{
			SubscribeRequestType request = subscribe.Body;
			yield return Arbiter.Choice(
                SubscribeHelper(_submgrPort, request, subscribe.ResponsePort),
				delegate(SuccessResult success)
				{
                    LogInfo(
                       "CoroBotIR subscription received from: " + request.Subscriber
                       + "\nSubscribe successful"
                    );
					// Each new subscriber gets the current state immediately, rather than waiting
					// for the next sensor change.
					SendNotification<Replace>(_submgrPort, request.Subscriber, _state);
				},
				delegate(Exception e)
				{
                    LogError(
                        "CoroBotIR subscription received from: " + request.Subscriber
                        + "\nSubscribe failed");
                    LogError(e);
				}
			);
		}

        /// <summary>
        /// Notification from CoroBotInterfaceBoard that an update has occured
        /// </summary>
        /// <param name="change">Sensor change notification</param>
        public void NotifyIFBUpdateHandler(InterfaceBoard.SensorChange change)
        {
            // Changes on any other port are ignored, and nothing is sent for them.
            if (change.Body.SensorPort == FRONT_IR_INPUT
                || change.Body.SensorPort == BACK_IR_INPUT)
            {
                bool updateNeeded = false;
                if (change.Body.SensorPort == FRONT_IR_INPUT)
                {
                    updateNeeded = true;
                    // The raw value is scaled by 5.0/1000. For example, a reading of 200 gives 1.0
                    // V.
                    _state.LastFrontRange = voltageToDistance(change.Body.SensorValue * 5.0 / 1000); 
                }
                if (change.Body.SensorPort == BACK_IR_INPUT)
                {
                    updateNeeded = true;
                    _state.LastBackRange = voltageToDistance(change.Body.SensorValue * 5.0 / 1000); 
                }
                if (updateNeeded)
                {
                    // The counter is bumped once per change, even when one port feeds both ranges,
                    // so subscribers can spot gaps or reordering.
                    _state.OutSequenceNumber++;
                    SendNotification<Replace>(_submgrPort, _state);
                }
            }
        }

        /// <summary>
        /// Converts volts to meters by piecewise-linear interpolation in the table below. The volt
        /// values must stay strictly descending, and the two arrays must stay aligned index by
        /// index.
        /// </summary>
        protected double voltageToDistance(double volts)
		
		{
			double[] cm = {3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20,21,22,23,24,25,27,29,31,33,35,41,47};
			double[] volt = {2.71,2.48,2.025,1.75,1.56,1.4,1.265,1.11,1.055,0.975,0.9,0.845,0.785,0.755,0.715,0.67,0.65,0.615,0.59,0.57,0.555,0.535,0.515,0.48,0.455,0.425,0.41,0.4,0.39,0.37};
			// A mismatched edit to the table returns this marker instead of indexing out of range.
			if (cm.Length != volt.Length) return 999.999;
			int i = 1;
			// The search starts at 1 so that volt[i-1] is always valid. It stops at the first
			// table entry that volts is not below. Anything of 2.48 V or more stops at i=1 and is
			// extrapolated from the first segment.
			while (i < volt.GetLength(0) && volts < volt[i]) {
				i++;
			}
			// volts is below every table entry, down to and including the last one, so a fixed
			// value is returned.
			if (i == volt.GetLength(0)) {
				// off the top end
				return 25.400000000000002;
			}
			else {
				double dvolt = volt[i]-volt[i-1];
				double dcm = cm[i]-cm[i-1];
				// Example at 1.0 V: i=9, dvolt=0.975-1.055=-0.08, dcm=1, so
				// val=(1.0-0.975)/-0.08+12=11.6875.
				double val = (volts-volt[i])/dvolt*dcm+cm[i];
				// The table value is in centimetres and is multiplied by 0.01, so 11.6875 becomes about 0.1169 m.
				return val*(0.01); // in m!
			}
		}
    }
}
