using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Xml.Serialization;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using submgr = Microsoft.Dss.Services.SubscriptionManager;
using xmlconfig = XMLConfig;

namespace NorvoVo.Robotics.Services.CoroBotMotorEncoders
{
  [Contract(Contract.Identifier)]
  [DisplayName("CoroBot Motor Encoders")]
  [Description("The CoroBotMotorEncoders Service reports the values for the left and right encoders")]
  public class CoroBotMotorEncodersService : DsspServiceBase
  {
    private const int ATTACH_TIMEOUT = 10000;

    /// <summary>
    /// _state
    /// </summary>
    private CoroBotMotorEncodersState _state = new CoroBotMotorEncodersState();

    /// <summary>
    /// Main Service Port
    /// </summary>
    [ServicePort("/corobotmotorencoders", AllowMultipleInstances = false)]
    private CoroBotMotorEncodersOperations _mainPort = new CoroBotMotorEncodersOperations();

    [Partner("SubMgr", Contract = submgr.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
    submgr.SubscriptionManagerPort _submgrPort = new submgr.SubscriptionManagerPort();

    Port<DateTime> _tmoPort = new Port<DateTime>();

    private Phidgets.Encoder[] encoders = new Phidgets.Encoder[NUM_ENCODERS];

    public const int NUM_ENCODERS = 2;

    internal static readonly int ENC_TICKS_PER_REV = 600; // encoder ticks per wheel rev
    internal static readonly double WHEEL_CIRCUMFERENCE = 0.3444875;

    private int _openedTime = 0;
    private bool _allEncodersAttached = false;

    [EmbeddedResource("NorvoVo.Robotics.Services.CoroBotMotorEncoders.CoroBotMotorEncoders.xslt")]
    string _transform;

    /// <summary>
    /// Runs before any instance, so config errors are queued in XMLConfig and logged later in
    /// Start, where LogError can be used.
    /// </summary>
    static CoroBotMotorEncodersService() {
      if(xmlconfig.XMLConfig.SetConfigFile("C:\\config.xml", "CoroBotConfig/MotorEncoders")) {
	// The ref writes into a static readonly field, which is allowed inside the static constructor.
	// On failure the default 600 stays.
	if(!xmlconfig.XMLConfig.GetAsInt("EncoderTicksPerWheelRev", ref ENC_TICKS_PER_REV)) {
	  xmlconfig.XMLConfig.FlagError("Failed to get CoroBotConfig/MotorEncoders/EncoderTicksPerWheelRev from config file, using default: " + ENC_TICKS_PER_REV);
	}
	if(!xmlconfig.XMLConfig.GetAsDouble("WheelCircumference", ref WHEEL_CIRCUMFERENCE)) {
	  xmlconfig.XMLConfig.FlagError("Failed to get CoroBotConfig/MotorEncoders/WheelCircumference from config file, using default: " + WHEEL_CIRCUMFERENCE);
	}
      }
      else {
	xmlconfig.XMLConfig.FlagError("CoroBotMotorEncodersService configuration load failed, using default values");
      }
    }

    /// <summary>
    /// Service Constructor
    /// </summary>
    public CoroBotMotorEncodersService(DsspServiceCreationPort creationPort): base(creationPort)
    {
    }

    /// <summary>
    /// Service Start
    /// </summary>
    protected override void Start()
    {
      int[] tmpSerNum = new int[NUM_ENCODERS];
      int encIdx, detIdx;
      int numOpened = 0;
      
      foreach(string err in xmlconfig.XMLConfig.GetErrors()) {
	LogError(err);
      }

      _allEncodersAttached = false;
      _openedTime = 0;

      // encIdx advances even when an open fails, so the slot stays null. It stays in step with
      // detIdx, which is why the Error and Detach hookups can use detIdx.
      encIdx = 0;
      for(detIdx = 0; detIdx < NUM_ENCODERS; detIdx++) {
	encoders[encIdx] = new Phidgets.Encoder();

	if(encoders[encIdx] != null) {
	  try {
	    // open(-1) opens any available encoder board. The physical board behind each slot is not
	    // fixed until the serial sort in TimeoutHandler.
	    encoders[encIdx].open(-1);
	    encoders[detIdx].Error += new Phidgets.Events.ErrorEventHandler(_encoder_error_handler);
	    encoders[detIdx].Detach += new Phidgets.Events.DetachEventHandler(_encoder_detach_handler);
	    numOpened++;
	  }
	  catch(Phidgets.PhidgetException e) {
	    encoders[encIdx] = null;
	    LogError("Failed opening motor encoder " + encIdx + " (Device #" + detIdx);
	    LogError("Exception Code: " + e.Code + " (" + e.Description + ")");
	    LogError(e.Message);
	  }
	  catch {
	    encoders[encIdx] = null;
	    LogError("Failed opening motor encoder " + encIdx + " (Device = " + detIdx);
	    LogError("Open failure: Unknown");
	  }
	}
	else {
	  LogError("Could not create motor encoder " + encIdx + " (out of memory)");
	}

        if(++encIdx >= NUM_ENCODERS) break;
      }

      base.Start();

      // Posts one tick so the first poll runs at once. Each later tick is rearmed from inside
      // TimeoutHandler.
      _tmoPort.Post(DateTime.Now);
      // The polling runs in the main interleave's exclusive group, so it never overlaps the request
      // handlers that read or reset the state.
      MainPortInterleave.CombineWith(new Interleave(new ExclusiveReceiverGroup(Arbiter.Receive(true, _tmoPort, 
	       new Handler<DateTime>(TimeoutHandler))), new ConcurrentReceiverGroup()));

      if(numOpened < NUM_ENCODERS) {
	LogError("Found " + numOpened + " motor encoders; expected " + NUM_ENCODERS);
      }
    }

    /// <summary>
    /// Polling loop. It reschedules itself first, so a later exception in this body does not stop
    /// future polls. The delay is read on every tick, so a SetInterval takes effect on the next
    /// tick.
    /// </summary>
    private void TimeoutHandler(DateTime t) {
      int uninitedEncoders = 0;

      Activate(Arbiter.Receive(false, TimeoutPort(_state.UpdateInterval),
	       delegate(DateTime time) { _tmoPort.Post(time); }
	       ));

      // Attachment is checked only until every opened encoder is attached or the timeout passes,
      // then skipped for good.
      if(!_allEncodersAttached) {
	int numEncoders = 0;
	for(int i = 0; i < NUM_ENCODERS; i++) {
	  if(encoders[i] != null) {
	    numEncoders++;
	    if(encoders[i].Attached == false)
	      uninitedEncoders++;
	  }
	}

	if(uninitedEncoders == 0) {
	  _allEncodersAttached = true;

	  // Reached only when every non-null slot is attached. If an open failed, one slot is null, so
	  // the serial numbers are compared only when both boards are open.
	  if(numEncoders == NUM_ENCODERS && encoders[0].SerialNumber == encoders[1].SerialNumber) {
	    LogError("Encoder Error: found same encoder twice.");
	  }
	  // Sorting by serial number keeps the lower serial as the left wheel, so the sides stay
	  // stable whatever order the boards open in.
	  if(numEncoders == NUM_ENCODERS && encoders[0].SerialNumber > encoders[1].SerialNumber) {
	    LogInfo("Encoder Warning: found encoders in descending order. (was " + encoders[0].SerialNumber + " and " + encoders[1].SerialNumber + ")");
	    Phidgets.Encoder temp = encoders[1];
	    encoders[1] = encoders[0];
	    encoders[0] = temp;
	  }
	}

	// _openedTime counts ms of polling and sums the interval on each tick. With a 100 ms interval
	// the timeout is hit after 100 ticks. Setting the flag stops further checks even though some
	// boards are still unattached.
	if(_openedTime >= ATTACH_TIMEOUT && uninitedEncoders > 0) {
	  LogError("Error: " + uninitedEncoders + " out of " + numEncoders + " encoders have not been initialized after " + ATTACH_TIMEOUT + " ms");
	  _allEncodersAttached = true;
	}

	_openedTime += _state.UpdateInterval;
      }

      // Shift the history only as far as samples exist, so the older slots are not filled from
      // defaults on the first ticks.
      if(_state._sampleDepth >= 2) {
	_state._prevPrevLeftValue = _state._prevLeftValue;
	_state._prevPrevRightValue = _state._prevRightValue;
      }
      if(_state._sampleDepth >= 1) {
	_state._prevLeftValue = _state._leftValue;
	_state._prevRightValue = _state._rightValue;
      }
      if(encoders[0] != null && encoders[0].Attached) {
	// The left value is negated so that forward motion gives the same sign on both wheels, which
	// are mounted mirror-image.
	_state._leftValue = -1*encoders[0].encoders[0];
      }
      if(encoders[1] != null && encoders[1].Attached) {
	_state._rightValue = encoders[1].encoders[0];
      }
      _state._sampleDepth++;

      // The out sequence number goes up on every change sent to subscribers, so they can spot
      // missed or reordered notifications.
      _state.OutSequenceNumber++;
      SendNotification<Replace>(_submgrPort, _state);
    }

    /// <summary>
    /// SetInterval Handler
    /// </summary>
    /// <param name="msgSetInterval">the incoming SetInterval message</param>
    [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
    public IEnumerator<ITask> SetIntervalHandler(SetInterval msgSetInterval)
    {
      // Requests with a sequence number of zero or less are always applied. Positive numbers must
      // be larger than the last one applied, so stale or duplicate messages are dropped.
      if (msgSetInterval.Body.InSequenceNumber > _state.InSequenceNumber ||
	   msgSetInterval.Body.InSequenceNumber <= 0) {
	_state.UpdateInterval = msgSetInterval.Body.NewInterval;
	if(msgSetInterval.Body.InSequenceNumber > 0)
	  _state.InSequenceNumber = msgSetInterval.Body.InSequenceNumber;

	_state.OutSequenceNumber++;
	SendNotification<Replace>(_submgrPort, _state);
      }
      // done, no response
      yield break;
    }

    /// <summary>
    /// ResetEncoders Handler
    /// </summary>
    /// <param name="msgReset">the incoming ResetEncoders message</param>
    [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
    public IEnumerator<ITask> ResetEncodersHandler(ResetEncoders msgReset)
    {
      // Same ordering rule as SetInterval. Counts on detached boards are not reset, only the
      // reported values are.
      if (msgReset.Body.InSequenceNumber > _state.InSequenceNumber ||
	   msgReset.Body.InSequenceNumber <= 0) {
	for(int i = 0; i < NUM_ENCODERS; i++) {
	  if(encoders[i] != null && encoders[i].Attached) {
	    encoders[i].encoders[0] = 0;
	  }
	}

	_state.LeftValue = 0;
	_state.RightValue = 0;
	if(msgReset.Body.InSequenceNumber > 0)
	  _state.InSequenceNumber = msgReset.Body.InSequenceNumber;

	_state.OutSequenceNumber++;
	SendNotification<Replace>(_submgrPort, _state);
      }

      // Replies even when the request is dropped as stale, so the caller is never left waiting.
      msgReset.ResponsePort.Post(DefaultSubmitResponseType.Instance);

      yield break;
    }

    /// <summary>
    /// Get Handler
    /// </summary>
    /// <param name="get">the incoming Get message</param>
    [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
    public virtual IEnumerator<ITask> GetHandler(Get get)
    {
      get.ResponsePort.Post(_state);
      yield break;
    }

    /// <summary>
    /// Http Get handler
    /// </summary>
    /// <param name="httpGet">a Http Get request message</param>
    [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
    public IEnumerator<ITask> HttpGetHandler(HttpGet httpGet)
    {
      httpGet.ResponsePort.Post(new HttpResponseType(System.Net.HttpStatusCode.OK,
	    _state, _transform));
      yield break;
    }

    /// <summary>
    /// Replace Handler
    /// </summary>
    /// <param name="replace">the incoming Replace request</param>
    [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
    public IEnumerator<ITask> ReplaceHandler(Replace replace)
    {
      // Acknowledges a Replace without applying it; the state is left unchanged.
      replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
      yield break;
    }

    /// <summary>
    /// Encoder Detach Handler
    /// 
    /// This event is called when one of the encoders is detached.
    /// </summary>
    public void _encoder_detach_handler(object obj, Phidgets.Events.DetachEventArgs dargs) {
      // Detach is only logged. The polling loop keeps the last value because it skips boards that
      // are not attached.
      int i = -1;

      i = 0;
      while(i < NUM_ENCODERS) {
	if(dargs.Device == encoders[i]) {
	  LogError("EncoderDetachHandler:  EncoderNumber: " + i);
	  return;
	}
	i++;
      }
    }
 
    /// <summary>
    /// Encoder Error Handler
    /// This event is called when there is an error with one of the encoders.
    /// </summary>
    public void _encoder_error_handler(object obj, Phidgets.Events.ErrorEventArgs eargs) {
      LogError("EncoderErrorHandler:  Code: " + eargs.Code + ", Description: " + eargs.Description);
    }

    /// <summary>
    /// Subscribe handler
    /// </summary>
    /// <param name="subscribe">the subcribe request</param>
    [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
    public IEnumerator<ITask> SubscribeHandler(Subscribe subscribe)
    {
      SubscribeRequestType request = subscribe.Body;

      // Choice waits for the subscription manager. The first notification goes only to the new
      // subscriber so it starts from the current state.
      yield return Arbiter.Choice(
	       SubscribeHelper(_submgrPort, request, subscribe.ResponsePort),
	       delegate(SuccessResult success) {
		 LogInfo("CoroBotMotorEncoders subscription received from: " + request.Subscriber + "\nSubscribe successful");

		 // send initial notification
		 SendNotification<Replace>(_submgrPort, request.Subscriber, _state);
	       },
	       delegate(Exception e) {
		 LogError("CoroBotMotorEncoders subscription received from: " + request.Subscriber + "\nSubscribe failed");
		 LogError(e);
	       }
      );
      yield break;
    }
  }

  /// <summary>
  /// CoroBotMotorEncoders Contract class
  /// </summary>
  public sealed class Contract {
    /// <summary>
    /// Unique ID for the service
    /// </summary>
    public const string Identifier = "http://www.norvovo.com/2007/06/corobotmotorencoders.html";
  }
}
