#region

using System;
using System.ComponentModel;
using System.Timers;
using System.Windows.Forms;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;

using Microsoft.Robotics.Services.GameController.Proxy;

using dssp = Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;

using NorvoVo.Robotics.Services.CoroBotUIPanels;
using NorvoVo.Robotics.Services.CoroBotDrive.Proxy;
using NorvoVo.Robotics.Services.CoroBotCamera.Proxy;

using NorvoVo.Robotics.Services.CoroBotIR.Proxy;

using NorvoVo.Robotics.Services.CoroBotBattery.Proxy;

using NorvoVo.Robotics.Services.QuaveZa.Proxy;
using NorvoVo.Robotics.Services.CoroBotArm.Proxy;
using NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy;

using XML = XMLConfig.XMLConfig;
#endregion



namespace NorvoVo.Robotics.Services.CoroBotUI
{
    /// <summary>
    /// The service orchestrating communciation between the .NET form UI and the joystick and robot services for the CoroBot.
    /// Provides a GUI to control the CoroBot
    ///</summary>
    public partial class CoroBotUIService : DsspServiceBase
    {
        /// <summary>
        /// These are joystick button indices and are zero-based.
        /// </summary>
        public const int WRIST_LEFT_BUTTON = 2;
        public const int WRIST_RIGHT_BUTTON = 3;
        public const int DRIVE_ENABLE_BUTTON = 0;

        /// <summary>
        /// serviceToConnect, connectTo and disconnectFrom together describe one pending connect or
        /// disconnect request. Set all three together so a handler never sees a half-updated
        /// request.
        /// </summary>
        private String serviceToConnect = "";
        private bool connectTo = false;
        private bool disconnectFrom = false;

        //The Loop Rate for the Main Camera
        static readonly private int CAMERA_INTERFRAME_DELAY = 500;

        protected MainUI m_mainUIForm;

        [EmbeddedResource("NorvoVo.Robotics.Services.CoroBotUI.CoroBotUI.xslt")]
        private string _transform = null;

        private string[] _strParsedScript;

        /// <summary>
        /// Runs once before the first instance or static member is used. A missing file, or a
        /// missing or unreadable key, leaves CAMERA_INTERFRAME_DELAY at its 500 ms default, and
        /// startup still goes on.
        /// </summary>
        static CoroBotUIService()
        {
            // The path is absolute and fixed, and the second argument names the root section. So
            // the key read below resolves to CoroBotUIConfig/Camera/InterframeDelay.
            if (XML.SetConfigFile("C:\\uiconfig.xml", "CoroBotUIConfig"))
            {
                // GetAsInt writes through the ref argument, which is why CAMERA_INTERFRAME_DELAY
                // is static readonly and not const. Only the static constructor may assign it.
                if (!XML.GetAsInt("Camera/InterframeDelay", ref CAMERA_INTERFRAME_DELAY))
                    XML.FlagError("Failed to get CoroBotUIConfig/Camera/InterframeDelay from config file, using default: " + CAMERA_INTERFRAME_DELAY);
            }
            else
            {
                // A failed load is reported but not thrown. A throw from a static constructor
                // would leave the type unusable.
                XML.FlagError("CoroBot UI configuration load failed, using default values");
            }
        }

        #region fields
        // CoroBotUI port

        private MainUIEvents _eventsPort = new MainUIEvents();

        // Game controller partner and its notification port

        [Partner("GameController", Contract = Microsoft.Robotics.Services.GameController.Proxy.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private GameControllerOperations _gameControllerPort = new GameControllerOperations();
        /// <summary>
        /// Kept apart from the partner port so that notifications from the game controller arrive
        /// on their own port and do not mix with requests.
        /// </summary>
        private GameControllerOperations _gameControllerNotify = new GameControllerOperations();
        /// <summary>
        /// Left null until a subscription exists. Posting to it ends that subscription.
        /// </summary>
        private Port<Microsoft.Ccr.Core.Shutdown> _gameControllerShutdown = null;

        // DSSP port for accessing the CoroBot drive service

        private CoroBotDriveOperations _drivePort = null;

        // DSSP port for accessing the CoroBot camera service

        private CoroBotCameraOperations _cameraPort = null;

        // DSSP port for accessing the CoroBot IR service
        private CoroBotIROperations _irPort = null;
        private CoroBotIROperations _irNotify = new CoroBotIROperations();
        /// <summary>
        /// Each *NotifyReceiving flag records whether the matching notification handler is active,
        /// so a reconnect does not subscribe twice. The *Unsubscribe port is null until the
        /// subscription succeeds.
        /// </summary>
        private bool irNotifyReceiving = false;
        private Port<Microsoft.Ccr.Core.Shutdown> _irUnsubscribe = null;

        // DSSP port for accessing the CoroBot battery service
        private CoroBotBatteryOperations _battPort = null;
        private CoroBotBatteryOperations _battNotify = new CoroBotBatteryOperations();
        private bool battNotifyReceiving = false;
        private Port<Microsoft.Ccr.Core.Shutdown> _battUnsubscribe = null;

        // DSSP port for accessing the CoroBot Inverse Kineamtics Arm service
        private QuaveZaOperations _ikarmPort = null;
        /// <summary>
        /// Stays false until the IK arm service reports a sequence number. Until then, commands
        /// that depend on it should not be sent.
        /// </summary>
        private bool ikarmSeqNumValid = false;

        // DSSP port for accessing the CoroBot Arm service
        private CoroBotArmOperations _armPort = null;
        private CoroBotArmOperations _armNotify = new CoroBotArmOperations();
        private bool armNotifyReceiving = false;
        private Port<Microsoft.Ccr.Core.Shutdown> _armUnsubscribe = null;

        // DSSP port for accessing the CoroBot Gripper Force Sensor service
        private CoroBotGripperSensorOperations _gripForcePort = null;
        private CoroBotGripperSensorOperations _gripForceNotify = new CoroBotGripperSensorOperations();
        private bool gripForceNotifyReceiving = false;
        private Port<Microsoft.Ccr.Core.Shutdown> _gripForceUnsubscribe = null;



        private Port<DateTime> _armControltimerPort = new Port<DateTime>();
        private Port<DateTime> _demoControllerTimerPort = new Port<DateTime>();
        private Port<DateTime> _demoArmControllerTimerPort = new Port<DateTime>();
        private Port<DateTime> _cameraTimerPort = new Port<DateTime>();

        // for connecting to CoroBot services

        private Port<DateTime> _driveConnectTimerPort = new Port<DateTime>();
        /// <summary>
        /// There is one timer port per service, so each service retries its connection on its own
        /// and a failing service does not hold up the others.
        /// </summary>
        private Port<DateTime> _armConnectTimerPort = new Port<DateTime>();
        private Port<DateTime> _ikArmConnectTimerPort = new Port<DateTime>();
        private Port<DateTime> _irConnectTimerPort = new Port<DateTime>();
        private Port<DateTime> _batteryConnectTimerPort = new Port<DateTime>();
        private Port<DateTime> _gripForceConnectTimerPort = new Port<DateTime>();
        private Port<DateTime> _cameraConnectTimerPort = new Port<DateTime>();

        // CoroBot state

        private CoroBotUIState _state = new CoroBotUIState();

        // CoroBotUI operation port

        [ServicePort("/corobotui", AllowMultipleInstances = false)]
        private CoroBotUIOperations _mainPort = new CoroBotUIOperations();

        private System.Timers.Timer _driveTimer = new System.Timers.Timer();
        /// <summary>
        /// _lastTrans and _lastRot hold the last drive command that was sent. New input can be
        /// compared with them to skip resending an unchanged command.
        /// </summary>
        double _lastTrans = 0.0;
        double _lastRot = 0.0;

        /// <summary>
        /// A placeholder script that loops on a delay. It is replaced before any real demo runs,
        /// and _iScriptReadPointer == 0 marks it as not yet parsed.
        /// </summary>
        string _strDemoScript = "DELAY 1000 REPEAT"; //just a nonsense to start with;
        /// <summary>
        /// 0 means no script is loaded. Any other value is the next index into _strParsedScript.
        /// </summary>
        int _iScriptReadPointer = 0; // 0 to indicate an empty script
        /// <summary>
        /// Smooth arm moves interpolate from the Origin values to the Target values over this many
        /// milliseconds. Distances are in meters and the wrist in radians.
        /// </summary>
        int _msecSmoothArmTime = 0;

        double _metersDemoSmoothArmTargetUpward = 0.2;
        double _metersDemoSmoothArmTargetOutward = 0.2;
        double _metersDemoSmoothArmOriginUpward = 0.2;
        double _metersDemoSmoothArmOriginOutward = 0.2;
        double _radDemoSmoothArmOriginWrist = 0.2;
        double _radDemoSmoothArmTargetWrist = 0.2;



        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="creationPort"></param>
        public CoroBotUIService(DsspServiceCreationPort creationPort) :
                base(creationPort)
        {
        }
    }
}
