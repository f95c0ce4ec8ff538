/*
 * Presents two simulated infrared range sensors as one CoroBot IR service, so clients use the same
 * contract as for the physical sensor. At start, a background iterator polls the directory until
 * at least two simulated IR services appear. It then reads each one's state to pick out this
 * robot's front and back sensors by name. Once both are known, it attaches notification receivers
 * and subscribes to both sensors. Each sensor update clamps the distance, stores it in the shared
 * state, bumps the sequence number and pushes the whole state to subscribers. Get, HTTP GET and
 * Subscribe read that same state.
 */
using System;
using System.Collections.Generic;
using System.Net;

using W3C.Soap;

using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Services.Directory;
using DssQueryRequest = Microsoft.Dss.Services.Directory.Query;
using Microsoft.Dss.ServiceModel.Dssp;

using CoroBotIRProxy = NorvoVo.Robotics.Services.CoroBotIR.Proxy;
using SimulatedIRProxy = NorvoVo.Robotics.Simulation.Services.SimulatedIR.Proxy;
using HttpSupport = Microsoft.Dss.Core.DsspHttp;
using submgr = Microsoft.Dss.Services.SubscriptionManager;
using System.ComponentModel;
using DsspServiceBase = Microsoft.Dss.ServiceModel.DsspServiceBase.DsspServiceBase;


namespace NorvoVo.Robotics.Simulation.Services.CoroBotIR
{
    /// <summary>
    /// Holds the contract URI under which this service is registered.
    /// </summary>
    public sealed class Contract
    {
        public const string Identifier = "http://www.norvovo.com/2007/12/corobotsimulatedir.html";
    }

    /// <summary>
    /// Through AlternateContract the service also answers under the CoroBot IR contract, so clients
    /// written for that contract can bind to it unchanged.
    /// </summary>
    [DisplayName("CoroBot Simulated IR")]
    [Description("The CoroBot Simulated IR Service\nThis is analogous to the IR service on the physical CoroBot.")]
    [Contract(Contract.Identifier)]
    [AlternateContractAttribute("http://www.norvovo.com/2007/05/corobotir.html")]
    public class CoroBotSimulatedIRService : DsspServiceBase
    {
        private const double VALUE_AT_MAX = 25.4; //Just consider this number "out of range" as far as values are concerned.
        private const double MAX_RANGE = .8; //Beyond .8 meters the range sensor returns VALUE_AT_MAX

        
        
        /// <summary>
        /// Shared by every handler: it holds the last front and back ranges and a counter of sent
        /// notifications.
        /// </summary>
        private CoroBotIRProxy.CoroBotIRState _state = new CoroBotIRProxy.CoroBotIRState();




        /// <summary>
        /// Main port typed with the CoroBot IR operations, which is what makes the alternate
        /// contract usable.
        /// </summary>
        [ServicePort("/CoroBotIR", AllowMultipleInstances= true)]
        CoroBotIRProxy.CoroBotIROperations _mainPort = new CoroBotIRProxy.CoroBotIROperations();

        /// <summary>
        /// Subscribers to this service are recorded here, and every notification is sent through
        /// it.
        /// </summary>
        [Partner("SubMgr",
            Contract = submgr.Contract.Identifier,
            CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private submgr.SubscriptionManagerPort _submgrPort =
                    new submgr.SubscriptionManagerPort();

        /// <summary>
        /// Declares a partner on the simulated IR contract, created at start; the startup matching
        /// checks sensor names against the partner list.
        /// </summary>
        [Partner("JUNK", Contract = SimulatedIRProxy.Contract.Identifier,
            CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        SimulatedIRProxy.IROperations _JUNK_ = new SimulatedIRProxy.IROperations();

        /// <summary>
        /// Placeholder until startup replaces it with the forwarder for the sensor whose name ends
        /// in "front".
        /// </summary>
        private SimulatedIRProxy.IROperations _frontIR = new SimulatedIRProxy.IROperations();
        /// <summary>
        /// Receives the front sensor's Replace notifications once the subscription is made.
        /// </summary>
        private SimulatedIRProxy.IROperations _frontIRNotify = new SimulatedIRProxy.IROperations();

        /// <summary>
        /// Replaced at startup by the forwarder for the sensor whose name ends in "back".
        /// </summary>
        private SimulatedIRProxy.IROperations _backIR = new SimulatedIRProxy.IROperations();
        private SimulatedIRProxy.IROperations _backIRNotify = new SimulatedIRProxy.IROperations();

        /// <summary>
        /// Stylesheet loaded from the assembly and sent with the HTTP GET response.
        /// </summary>
        [EmbeddedResource("NorvoVo.Robotics.Simulation.Services.CoroBotIR.CoroBotIR.xslt")]
        string _transform = null;

        public CoroBotSimulatedIRService(DsspServiceCreationPort creationPort)
        : base(creationPort)
        {
            NorvoVo.ClassPack.LicenseChecker.Check();
        }

        /// <summary>
        /// Handlers become active in base.Start, so a Get that arrives before the sensors are found
        /// is answered with the initial state.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            // Discovery runs as a separate iterator because it waits through timeouts and may take
            // many cycles.
            SpawnIterator(OnStartup);
        }

        /// <summary>
        /// Pause before each directory query during discovery.
        /// </summary>
        const int timeoutMs = 500;
        private IEnumerator<ITask> OnStartup()
        {
            List<SimulatedIRProxy.IROperations> foundServices = new List<SimulatedIRProxy.IROperations>();

            int numServices = 0;
            // Two is the minimum, not the exact count; with several robots in the simulation more
            // records come back and the next loop filters them.
            while (numServices < 2)
            {
                // The wait comes first, so even the first query is sent about 500 ms after start.
                yield return Arbiter.Receive(false, TimeoutPort(timeoutMs), delegate(DateTime t) { });

                var query = new QueryRequestType(
                        new ServiceInfoType("http://www.norvovo.com/2007/09/simulatedir.html")
                      );
                DssQueryRequest queryRequest = new DssQueryRequest(query);
                DirectoryPort.Post(queryRequest);

                yield return Arbiter.Choice(
                        queryRequest.ResponsePort,
                        delegate(QueryResponseType success)
                        {
                            if (success.RecordList != null)
                            {
                                // The list is rebuilt from each successful response, so results
                                // from earlier passes don't pile up; a null record list or a fault
                                // keeps the previous list.
                                foundServices = new List<SimulatedIRProxy.IROperations>();
                                foreach (ServiceInfoType serviceInfo in success.RecordList)
                                {
                                    // Each record becomes a port that forwards messages to that
                                    // service's URI.
                                    foundServices.Add(ServiceForwarder<SimulatedIRProxy.IROperations>(serviceInfo.Service));
                                }
                            }
                        },
                        delegate(W3C.Soap.Fault failure){
                            LogError(failure);
                        }
                    );

                numServices = foundServices.Count;
                LogInfo("CoroBotIR service found " + numServices + " simulated IR entities");
            }

            bool frontAssigned = false;
            bool backAssigned = false;
            // This loop repeats every 5 seconds until a single pass leaves both flags set. Another
            // robot's sensors are passed over; a second one of this robot ending in "front" would
            // overwrite _frontIR, and the later one wins.
            while (!frontAssigned || !backAssigned)
            {
                //Wait for another advertisement cycle
                yield return Arbiter.Receive(false, TimeoutPort(5000), delegate(DateTime t) { });

                for(int i = 0; i < foundServices.Count; i++)
                {
                    yield return Arbiter.Choice(
                        foundServices[i].Get(),
                        delegate(SimulatedIRProxy.IRState success)
                        {
                            // The delegate runs before the iterator resumes, so foundServices[i]
                            // still refers to the entry whose Get produced this state. Matching is
                            // by name suffix and ignores case, so "IR_Front" and "irfront" both
                            // qualify. Only the sensors of this robot count: those of the IR entities
                            // that this service is partnered to.
                            if (!ServiceInfo.PartnerList.Exists(delegate(PartnerType partner) { return partner.Service == "http://localhost/" + success.Name; }))
                                return;
                            // For example "FrontIR" lowers to "frontir", which ends in "ir", so it
                            // goes to the else branch rather than matching "front".
                            if (success.Name.ToLower().EndsWith("front"))
                            {
                                _frontIR = foundServices[i];
                                frontAssigned = true;
                            }
                            else if (success.Name.ToLower().EndsWith("back"))
                            {
                                _backIR = foundServices[i];
                                backAssigned = true;
                            }
                            else
                            {
                                // A misnamed sensor of this robot clears both flags, so the pass
                                // cannot end the loop, and the search repeats after the next
                                // 5-second wait.
                                LogError("Simulated IR service not named properly: " + success.Name);
                                frontAssigned = false;
                                backAssigned = false;
                            }
                        },
                        delegate(W3C.Soap.Fault failure)
                        {
                            // A failed Get likewise clears both flags and forces another full
                            // pass.
                            LogError(failure);
                            frontAssigned = false;
                            backAssigned = false;
                        }
                        );
                }
            }

            //We've found and differentiated the two IRs, wire up CoroBot IR and subscribe.
            MainPortInterleave.CombineWith(new Interleave(
                                           new TeardownReceiverGroup
                                               (
                                               ),
                                           new ExclusiveReceiverGroup
                                               (
                                                    Arbiter.Receive<SimulatedIRProxy.Replace>(true, _frontIRNotify,
                                                           FrontIRNotificationHandler),
                                                    Arbiter.Receive<SimulatedIRProxy.Replace>(true, _backIRNotify,
                                                           BackIRNotificationHandler)),

                                           new ConcurrentReceiverGroup
                                               (
                                               )
                                           ));
            // The receivers are joined to the main interleave as exclusive, so the two
            // notification handlers never run alongside each other or the exclusive Get handlers
            // that read _state.
            _frontIR.Subscribe(_frontIRNotify);
            _backIR.Subscribe(_backIRNotify);
        }

        private void FrontIRNotificationHandler(SimulatedIRProxy.Replace msg)
        {
            // Each incoming reading overwrites only the front value; the back value keeps its last
            // reading.
            _state.LastFrontRange = ConvertToCoroBotSensor(msg.Body.DistanceReading);
            // One counter for both sensors, so it goes up by one for each reading from either
            // side.
            _state.OutSequenceNumber += 1;
            // The full state goes out, so subscribers always see both ranges together.
            base.SendNotification<CoroBotIRProxy.Replace>(_submgrPort, _state);
        }

        /// <summary>
        /// Readings at or past MAX_RANGE become VALUE_AT_MAX: 0.5 stays 0.5, while 0.8 and 1.2 both
        /// become 25.4; anything below 0.8 passes through unchanged.
        /// </summary>
        private double ConvertToCoroBotSensor(double realDistanceReading)
        {
            if (realDistanceReading >= MAX_RANGE)
                return VALUE_AT_MAX;
            else
                return realDistanceReading;
        }

        /// <summary>
        /// Mirror of the front handler, writing only the back range.
        /// </summary>
        private void BackIRNotificationHandler(SimulatedIRProxy.Replace msg)
        {
            _state.LastBackRange = ConvertToCoroBotSensor(msg.Body.DistanceReading);
            _state.OutSequenceNumber += 1;
            base.SendNotification<CoroBotIRProxy.Replace>(_submgrPort, _state);
        }


        /// <summary>
        /// Gets the handler.
        /// </summary>
        /// <param name="get">The get.</param>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public virtual IEnumerator<ITask> GetHandler(CoroBotIRProxy.Get get)
        {
            // Answers with the current state, which holds default values until the first
            // notification arrives.
            get.ResponsePort.Post(_state);
            yield break;
        }

        /// <summary>
        /// Https the get handler.
        /// </summary>
        /// <param name="httpGet">The http get.</param>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> HttpGetHandler(HttpSupport.HttpGet httpGet)
        {
            // The state is serialized with the embedded XSLT attached, so a browser can render it.
            httpGet.ResponsePort.Post(
                new HttpSupport.HttpResponseType(
                        HttpStatusCode.OK
                        , _state,
                        _transform
                        )
                        );
            yield break;
        }

        /// <summary>
        /// Replaces the handler.
        /// </summary>
        /// <param name="replace">The replace.</param>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> ReplaceHandler(CoroBotIRProxy.Replace replace)
        {
            // Acknowledges the request but leaves _state unchanged; that is why it can run as a
            // concurrent handler.
            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
            yield break;
        }


        /// <summary>
        /// Subscribes the handler.
        /// </summary>
        /// <param name="subscribe">The subscribe.</param>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> SubscribeHandler(CoroBotIRProxy.Subscribe subscribe)
        {
            SubscribeRequestType request = subscribe.Body;
            // SubscribeHelper registers the subscriber with the subscription manager and answers
            // the subscribe response port.
            yield return Arbiter.Choice(
                SubscribeHelper(
                        _submgrPort,
                        request,
                        subscribe.ResponsePort
                ),
                delegate(SuccessResult success)
                {
                    LogInfo("CoroBotIR subscription received from: " + request.Subscriber + "\nSubscribe successful");
                    // Sends the current state only to the new subscriber, so it has values at once
                    // rather than waiting for the next sensor reading.
                    SendNotification<CoroBotIRProxy.Replace>(_submgrPort, request.Subscriber, _state);
                },
                delegate(Exception e)
                {
                    LogError("CoroBotIR subscription received from: " + request.Subscriber + "\nSubscribe failed");
                    LogError(e);
                }
            );
        }

    }
}
