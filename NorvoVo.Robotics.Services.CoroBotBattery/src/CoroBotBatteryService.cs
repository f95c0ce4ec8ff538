using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Xml.XPath;
using W3C.Soap;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using XMLConfig;
using submgr = Microsoft.Dss.Services.SubscriptionManager;
using cbib = NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy;

namespace NorvoVo.Robotics.Services.CoroBotBattery
{
    [DisplayName("CoroBot Battery")]
    [Description("The CoroBotBattery Service shows the battery voltage remaining on the CoroBot")]
    [Contract(Contract.Identifier)]
    public class CoroBotBatteryService : DsspServiceBase
    {
        // Create state & port objects
        private CoroBotBatteryState _state = new CoroBotBatteryState();
        /// <summary>
        /// Only one instance of this service can run.
        /// </summary>
        [ServicePort("/corobotbattery",
            AllowMultipleInstances = false)]
        private CoroBotBatteryOperations _mainPort = new CoroBotBatteryOperations();

        /// <summary>
        /// Battery sensor port from XML configuration
        /// </summary>
        private static readonly int BATT_SENSOR_PORT;


        /// <summary>
        /// Need to load the XML configuration on startup
        /// </summary>
        static CoroBotBatteryService()
        {
            // Default analog input, kept if the config file is missing or AnalogInput is absent or
            // not an integer. GetAsInt leaves the value unchanged on failure.
            BATT_SENSOR_PORT = 0;
            
            // Load the XML Configuration from the correct file
            XMLConfig.XMLConfig.SetConfigFile("C:\\config.xml", "CoroBotConfig/Battery");

            // Attempt to read in any specified XML configuration parameters
            if (!XMLConfig.XMLConfig.GetAsInt("AnalogInput", ref BATT_SENSOR_PORT))
            {
                // Only recorded here, because the service logger is not available in a static
                // constructor. Start later writes every recorded error to the service log.
                XMLConfig.XMLConfig.FlagError(
                    "Failed to get CoroBotConfig/Battery/AnalogInput " +
                    "from config file, using default: " + BATT_SENSOR_PORT);
            }
        }



        // Operations interfaces to access the other required services
        [Partner("CoroBotInterfaceBoard",
            Contract = cbib.Contract.Identifier,
            CreationPolicy = PartnerCreationPolicy.UseExisting)]
        private cbib.CoroBotInterfaceBoardOperations _pIFB = new cbib.CoroBotInterfaceBoardOperations();
        /// <summary>
        /// Only receives the board's notifications. Requests go through _pIFB.
        /// </summary>
        private cbib.CoroBotInterfaceBoardOperations _pIFBNotify = new cbib.CoroBotInterfaceBoardOperations();


        // Partner to subscription manager
        [Partner("SubMgr",
            Contract = submgr.Contract.Identifier,
            CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private submgr.SubscriptionManagerPort _submgrPort = new submgr.SubscriptionManagerPort();

        /// <summary>
        /// Embedded resource name for transformation
        /// </summary>
        [EmbeddedResource("NorvoVo.Robotics.Services.CoroBotBattery.CoroBotBattery.xslt")]
        private string _transform;
        

        /// <summary>
        /// Service Constructor
        /// </summary>
        public CoroBotBatteryService(DsspServiceCreationPort creationPort) 
            : base(creationPort)
        {
        }


        protected override void Start()
        {
            // Check if we have any configuration errors to post, and post them
            foreach (string sErr in XMLConfig.XMLConfig.GetErrors())
                LogError(sErr);


            // Call the base class startup
            base.Start();

            // Subscribe to interface board changes using receiver methods, in the main interleave's
            // exclusive group so that they never run beside each other or the request handlers
            MainPortInterleave.CombineWith(new Interleave(new ExclusiveReceiverGroup(
                Arbiter.Receive<cbib.SensorChange>(true, _pIFBNotify,
                    NotifyIFBUpdateHandler),
                Arbiter.Receive<cbib.Replace>(true, _pIFBNotify,
                    NotifyIFBReplaceHandler)
                ), new ConcurrentReceiverGroup()));

            // Subscribe to the interface board
            _pIFB.Subscribe(_pIFBNotify);
        }





        /// <summary>
        /// Get Handler
        /// </summary>
        /// <param name="get">the get request message</param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> GetHandler(Get get)
        {
            // Posts the live state object rather than a copy.
            get.ResponsePort.Post(_state);
            yield break;
        }

        /// <summary>
        /// Replace Handler
        /// </summary>
        /// <param name="replace">the replace request message</param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> ReplaceHandler(Replace replace)
        {
            // The body is never stored. Acknowledging leaves _state unchanged.
            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
            yield break;
        }

        /// <summary>
        /// HttpGet Handler
        /// </summary>
        /// <param name="httpGet">the GET request</param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> HttpGetHandler(Microsoft.Dss.Core.DsspHttp.HttpGet httpGet)
        {
            // The embedded XSLT is sent with the state, so a browser renders the state through it.
            httpGet.ResponsePort.Post(new HttpResponseType(
                    HttpStatusCode.OK,
                    _state,
                    _transform
                    ));
            yield break;
        }

        /// <summary>
        /// Subscribe Handler
        /// </summary>
        /// <param name="subscribe">the subscribe request</param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> SubscribeHandler(Subscribe subscribe)
        {
            SubscribeRequestType request = subscribe.Body;                    // Body of the message is a subscribe request
            yield return Arbiter.Choice(                                        // Choice between success and failure
                SubscribeHelper(_submgrPort, request, subscribe.ResponsePort),  // A helper sends Subscribe message to the partner subscription manager
                delegate(SuccessResult success)
                {
                    LogInfo("CoroBotBattery subscription received from: " +
                           request.Subscriber + "\nSubscribe successful");
                    // Sends the new subscriber the current state straight away, so it has a
                    // reading before the next sensor change.
                    SendNotification<Replace>(_submgrPort, 
                               request.Subscriber, _state);
                },
                delegate(Exception e)
                {
                    LogError("CoroBotBattery subscription received from: " + request.Subscriber + "\nSubscribe failed");
                });
        }


        /// <summary>
        /// Handler to receive notifications from the CIFB
        /// </summary>
        public void NotifyIFBUpdateHandler(cbib.SensorChange change)
        {
            // Changes on other analog inputs are ignored, so only the configured battery input
            // updates the state or notifies subscribers.
            if (change.Body.SensorPort == BATT_SENSOR_PORT)
            {
                // Converts the raw board reading to volts: (raw - 500) * 0.06, so a reading of 700
                // gives 12.0 V and 500 gives 0 V. Readings below 500 give a negative voltage.
                _state.Voltage = ((change.Body.SensorValue - 500) * 0.06);
                // Bumped on every new reading so subscribers can tell successive notifications
                // apart.
                _state.OutSequenceNumber++;
                SendNotification<Replace>(_submgrPort, _state);
            }
        }

        /// <summary>
        /// Handler to receive ALL notifications from the CIFB
        /// </summary>
        public void NotifyIFBReplaceHandler(cbib.Replace replace)
        {
            // Uses the same conversion as the per-sensor handler, applied to the full snapshot.
            // BATT_SENSOR_PORT must be a valid index into AnalogInputs, or the indexing throws.
            _state.Voltage = ((replace.Body.AnalogInputs[BATT_SENSOR_PORT] - 500) * 0.06);
            _state.OutSequenceNumber++;
            SendNotification<Replace>(_submgrPort, _state);
        }

    }
}
