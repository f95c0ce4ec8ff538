/*
 * Exposes a serial-port servo controller board as a DSS service that keeps a pulse-width value for
 * each channel in SSC32State. Before any instance exists, the static constructor reads the port
 * number from an XML config file. At start, a one-time exclusive task queries every channel so the
 * state begins with the board's values. Moves and pulse-width queries arrive as SendSSC32Command
 * messages, or as an HTML form post turned into a move, and all go through SSC32CommandHandler.
 * That handler formats the board command with SSC32Helper and sends it through SSC32Comm; for
 * moves it also updates the state and notifies subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Net;

using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.Core.DsspHttpUtilities;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Dss.Services.SubscriptionManager;
using NorvoVo.Robotics.Services.Ssc32;
using W3C.Soap;

using XMLConfig;

namespace NorvoVo.Robotics.Services.Ssc32
{
    [DisplayName("CoroBot Servo Controller Board")]
    [Description("Supports communication with the LynxMotion SSC32 board over a serial port.")]
    [Contract(Contract.Identifier)]
    class SSC32Service : DsspServiceBase
    {
        /// <summary>
        /// Serial port number. It stays 1 unless the static constructor reads a CommPort value from
        /// the SSC32 section of the config file; being static readonly, it can only be assigned
        /// there.
        /// </summary>
        internal static readonly int COMM_PORT = 1;

		/// <summary>
		/// Speed given to every channel when a move comes from the HTML form; moves sent as
		/// SendSSC32Command carry their own speeds.
		/// </summary>
		private static int HTTPPOST_MOVESPEED = 2000;

		/// <summary>
		/// A failed read keeps the default and records an error message, which Start later passes
		/// to LogError.
		/// </summary>
		static SSC32Service()
		{
			XMLConfig.XMLConfig.SetConfigFile("C:\\config.xml", "SSC32");

			if (!XMLConfig.XMLConfig.GetAsInt("CommPort", ref COMM_PORT))
			{
				XMLConfig.XMLConfig.FlagError("Failed to get SSC32/CommPort from config file, using default: " + COMM_PORT);
			}
		}

        private SSC32State _state = new SSC32State();

		private SSC32Comm _comm = new SSC32Comm();

		/// <summary>
		/// Filled by DSS with the embedded XSLT that the HTTP GET and POST responses use to render
		/// the state as a page.
		/// </summary>
		[EmbeddedResource("NorvoVo.Robotics.Services.Ssc32.ssc32.xslt")]
		private string _transform = null;

		/// <summary>
		/// Replaced in Start by a port to a created HTTP utilities service; HttpPostHandler posts
		/// ReadFormData requests to it.
		/// </summary>
		private DsspHttpUtilitiesPort _httpUtilities = new DsspHttpUtilitiesPort();

		[ServicePort("/SSC32", AllowMultipleInstances = false)]
        private SSC32Operations _mainPort = new SSC32Operations();

        /// <summary>
        /// Subscription manager partner, always created; every SendNotification in this class goes
        /// through it.
        /// </summary>
        [Partner("SubMgr", 
            Contract=Microsoft.Dss.Services.SubscriptionManager.Contract.Identifier,
            CreationPolicy=PartnerCreationPolicy.CreateAlways)]
        private SubscriptionManagerPort _submgrPort = new SubscriptionManagerPort();

        public SSC32Service(DsspServiceCreationPort creationPort) : 
            base(creationPort)
        { }

		protected override void Start()
		{
			// Report errors from XMLConfig initialization, if any.
			string[] errors = XMLConfig.XMLConfig.GetErrors();
			for (int i = 0; i < errors.Length; ++i)
				LogError(errors[i]);

            // Created before base.Start activates the handlers, so even an early form post reaches
            // a running utilities service.
            _httpUtilities = DsspHttpUtilitiesService.Create(Environment);

		  base.Start();

            // Runs in the exclusive group, once, so no move or read meets the state while the
            // initial positions are read.
            Port<bool> init = new Port<bool>();
            MainPortInterleave.CombineWith(new Interleave(
                new ExclusiveReceiverGroup(Arbiter.ReceiveWithIterator<bool>(true, init, delegate(bool start) { return InitState(); })),
                new ConcurrentReceiverGroup()));
            // The bool value is ignored; this single post is what triggers InitState.
            init.Post(true);
		}

		/// <summary>
		/// Reads all channels in one query and stores the board's answer in _state. Each reply byte
		/// is scaled by 10, so a byte of 150 becomes a pulse value of 1500. Failures are only
		/// logged: the state keeps the values it already had, and the service keeps running.
		/// </summary>
		IEnumerator<ITask> InitState()
        {
            int[] channels = new int[SSC32State.NUM_CHANNELS];
            for (int i = 0; i < SSC32State.NUM_CHANNELS; ++i)
            {
                channels[i] = i;
            }

            string query = SSC32Helper.GenerateSSC32QueryPulseWidth(channels);

            if (query != null)
            {
                byte[] retVal = _comm.StreamQuery(query, SSC32State.NUM_CHANNELS);
                if (retVal != null)
                {
                    // A short reply is used as far as it goes. If only 20 bytes arrive, channels 0
                    // to 19 are set and the rest keep their previous values.
                    if (retVal.Length < SSC32State.NUM_CHANNELS)
                    {
                        LogError("SSC-32 initial values: only received values for " + retVal.Length + " of " + SSC32State.NUM_CHANNELS + " channels");
                    }

                    for (int i = 0; i < SSC32State.NUM_CHANNELS; ++i)
                    {
                        if (i < retVal.Length)
                        {
                            _state.SetServoPulseValue(channels[i], retVal[i] * 10); // convert from int10 to int
                        }
                    }
                }
                else
                {
                    LogError("Query for SSC-32 initial values failed");
                }
            }
            else
            {
                LogError("Failed to create query string for SSC-32 initial values");
            }
            yield break;
        }

		#region Partner Service Handlers

        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> GetHandler(Get get)
        {
            // Posts the live state object; this runs concurrently with other readers but never
            // alongside an exclusive move.
            get.ResponsePort.Post(_state);
            yield break;
        }

		[ServiceHandler(ServiceHandlerBehavior.Exclusive)]
		public IEnumerator<ITask> ReplaceHandler(Replace replace)
		{
			// Acknowledges the replace without touching _state; stored pulse widths change only
			// through moves and InitState.
			replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
            
			yield break;
		}

        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> SubscribeHandler(Subscribe subscribe)
        {
            SubscribeRequestType request = subscribe.Body;
            yield return Arbiter.Choice(
                SubscribeHelper(_submgrPort, request, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    // Sent only to the new subscriber, so it starts from the same state the others
                    // already hold.
                    SendNotification<Replace>(_submgrPort, request.Subscriber, _state);
                    LogInfo("SSC32 subscription received from: " + request.Subscriber + "\nSubscribe successful");
                },
                delegate(Exception e)
                {
                    LogError("SSC32 subscription received from: " + request.Subscriber + "\nSubscribe failed");
                    LogError(e);
                }
            );
        }

		#endregion
		#region HTTP Service Handlers

        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> HttpGetHandler(HttpGet httpget)
        {
            httpget.ResponsePort.Post(
                new HttpResponseType(HttpStatusCode.OK, _state, _transform)
            );
            yield break;
        }

        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual IEnumerator<ITask> HttpPostHandler(HttpPost httpPost)
		{
			// Service operations are queued by handler until HttpPostHandler completes,
            // so kick off the operation but don't wait while calling post on _httpUtilities.
			ReadFormData reader = new ReadFormData(httpPost.Body.Context);
            _httpUtilities.Post(reader);

            NameValueCollection collection = null;
            yield return Arbiter.Choice(
                reader.ResultPort,
                delegate(NameValueCollection items)
                {
                    collection = items;
                },
                delegate(Exception e)
                {
                    LogError(e);
                }
                );
            if (collection == null)
            { 
                // Assume _httpUtilities already responds with important errors to the user so we don't
                // need to do that here. It effectively cleans up the request state, too.
                // Just bail out for now.
                yield break;
            }

			// Only operation=pos changes anything; any other or missing value just returns the
			// current page.
			string operation = collection["operation"];
            if (operation == "pos")
            {
				int[] channels = new int[SSC32State.NUM_CHANNELS];
                int[] pulses = new int[SSC32State.NUM_CHANNELS];
				int[] speeds = new int[SSC32State.NUM_CHANNELS];
				try
				{
					for (int i = 0; i < SSC32State.NUM_CHANNELS; ++i)
					{
						channels[i] = i;
                        // Every channel needs a ServoPulseN field. A missing field makes Parse
                        // throw on null and a non-numeric one throws FormatException; both are
                        // caught below.
                        pulses[i] = Int32.Parse(collection["ServoPulse" + i]);
						speeds[i] = HTTPPOST_MOVESPEED;
					}
				}
				catch (Exception e)
				{
					LogError(e);
					// Nothing moves; the page comes back with the unchanged state.
					httpPost.ResponsePort.Post(new HttpResponseType(HttpStatusCode.OK, _state, _transform));
					yield break;
				}

				// A time of -1 is passed to SSC32Helper as the move time, with every channel at
				// HTTPPOST_MOVESPEED.
				SSC32ServoMove move = new SSC32ServoMove(channels, pulses, speeds, -1);


				SendSSC32Command sscMove = new SendSSC32Command(move);
				// Called directly rather than posted to _mainPort, so the move runs inside this
				// exclusive handler and its response is already waiting when Choice receives. A
				// post would queue behind this handler.
				SSC32CommandHandler(sscMove);
				yield return Arbiter.Choice(
					sscMove.ResponsePort,
					delegate(SSC32ResponseType response)
					{
						// Do nothing
					},
					delegate(W3C.Soap.Fault f)
					{
						LogError(f);
					});



                // Sent whether or not the move succeeded; after a successful move, subscribers
                // also received one from SSC32CommandHandler.
                SendNotification<Replace>(_submgrPort, _state);
            }

			httpPost.ResponsePort.Post(
                new HttpResponseType(HttpStatusCode.OK, _state, _transform)
            );
		}


		#endregion


        /// <summary>
        /// Runs one board command chosen by CommandType and answers on the command's response port
        /// with a result or a Fault. It is exclusive, so messages on the port never overlap other
        /// moves or the initial query; HttpPostHandler and UpdateStateFromPulseQuery also call it
        /// directly.
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual void SSC32CommandHandler(SendSSC32Command submit)
        {
            SSC32Command request = submit.Body;
            switch (request.CommandType)
            {
                case SSC32CommandID.ServoMove:
                    {
						SSC32ServoMove servoMove = (SSC32ServoMove)request;
                        string SSC32command = SSC32Helper.GenerateSSC32ServoMove(servoMove.Channels, servoMove.PulseWidths, servoMove.Speeds, servoMove.Time);
                        
                        // Null from the helper means the arguments could not be formatted; nothing
                        // is sent and the state stays unchanged.
                        if (SSC32command == null)
                        {
                            LogError("Servo Move command invalid.");
                            submit.ResponsePort.Post(
                                Fault.FromCodeSubcodeReason(
                                FaultCodes.Receiver,
                                DsspFaultCodes.UnknownEntry,
                                "Servo Move command invalid."));
                            break;
                        }

                        int[] channels = servoMove.Channels;
                        int[] pulse = servoMove.PulseWidths;

                        // StreamCommand returns null on success and error text otherwise.
                        string error = _comm.StreamCommand(SSC32command);
                        if (error == null)
                        {
                            // The state is updated only after the board accepted the command,
                            // using the requested pulses rather than read-back values. Channels
                            // not in the move keep their stored values.
                            for (int i = 0; i < channels.Length; ++i)
                            {
                                _state.SetServoPulseValue(channels[i], pulse[i]); 
                                
                            }

                            submit.ResponsePort.Post(new SSC32ResponseType());
                            SendNotification<Replace>(_submgrPort, _state);
                        }
                        else
                        {
                            LogError("Servo Move command failed: " + error);
                            submit.ResponsePort.Post(
                                Fault.FromCodeSubcodeReason(
                                FaultCodes.Receiver,
                                DsspFaultCodes.UnknownEntry,
                                "Servo Move command failed."));
                        }
                    } 
                    break;
                case SSC32CommandID.QueryPulseWidth:
                    {
                        SSC32QueryPulseWidth query = (SSC32QueryPulseWidth)request;
                        string SSC32command = SSC32Helper.GenerateSSC32QueryPulseWidth(query.Channels);
                        
                        if (SSC32command == null)
                        {
                            LogError("Query Pulse Width command invalid.");
                            submit.ResponsePort.Post(
                                Fault.FromCodeSubcodeReason(
                                FaultCodes.Receiver,
                                DsspFaultCodes.UnknownEntry,
                                "Query Pulse Width command invalid."));
                            break;
                        }

                        int[] queryChannels = query.Channels;
                        int numQueryChannels = queryChannels.Length;

                        // Reply bytes match query.Channels by position. The values go back to the
                        // caller and are not written to _state.
                        byte[] retVal = _comm.StreamQuery(SSC32command, numQueryChannels);
                        if (retVal == null)
                        {
                            LogError("Unable to query all the channels.");
                            submit.ResponsePort.Post(
                                Fault.FromCodeSubcodeReason(
                                FaultCodes.Receiver,
                                DsspFaultCodes.OperationFailed,
                                "Unable to query all the channels."));
                        }
                        else
                        {
                            int[] pulses = new int[numQueryChannels];
                            for (int i = 0; i < numQueryChannels; i++)
                            {
                                // Same scale as InitState: a byte of 150 gives 1500.
                                pulses[i] = retVal[i] * 10;
                            }

                            submit.ResponsePort.Post(new SSC32PulseWidthResponse(pulses));
                        }
                    }
                    break;
                // Reached by QueryPulseWidthIndex and by any other id without a case above.
                default:
                    LogError("SSC32 command not recognized.");
                    submit.ResponsePort.Post(
                        Fault.FromCodeSubcodeReason(
                        FaultCodes.Receiver,
                        DsspFaultCodes.OperationFailed,
                        "SSC32 command not recognized."));
                    break;
            }
        }

        /// <summary>
        /// Queries every channel through SSC32CommandHandler and reports the outcome on a
        /// SuccessFailurePort. It posts SuccessResult when the board answered, or an Exception
        /// carrying the fault's first reason text otherwise. The pulse widths in the reply are not
        /// copied into _state.
        /// </summary>
        private SuccessFailurePort UpdateStateFromPulseQuery()
        {
            SuccessFailurePort resultPort = new SuccessFailurePort();

            int[] channels = new int[SSC32State.NUM_CHANNELS];
            for (int i=0; i < SSC32State.NUM_CHANNELS; ++i)
                channels[i] = i;

            SSC32QueryPulseWidth query = new SSC32QueryPulseWidth(channels);

            SendSSC32Command submit = new SendSSC32Command(query);
            SSC32CommandHandler(submit);
            Activate(
                Arbiter.Choice(
                    submit.ResponsePort,
                    delegate(SSC32ResponseType response)
                    {
                        resultPort.Post(new SuccessResult());
                    },
                    delegate(Fault fault)
                    {
                        resultPort.Post(new Exception(fault.Reason[0].ToString()));
                    })
                );

            return resultPort;

        }
    }

	/// <summary>
	/// A description of the request packet.
	/// </summary>
	[DataContract]
	public enum SSC32CommandID 
	{
		ServoMove = 1,
		QueryPulseWidth = 5,
		/// <summary>
		/// No case in SSC32CommandHandler handles this id, so such a command gets the
		/// not-recognized fault.
		/// </summary>
		QueryPulseWidthIndex = 6,
	}

}
