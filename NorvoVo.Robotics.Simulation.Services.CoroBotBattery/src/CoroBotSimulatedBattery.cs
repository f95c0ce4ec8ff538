using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using submgr = Microsoft.Dss.Services.SubscriptionManager;
using NorvoVo.Robotics.Services.CoroBotBattery.Proxy;
using SimEngine = Microsoft.Robotics.Simulation.Engine;
using NorvoVo.Robotics.Simulation.Entities;
using NorvoVo.ClassPack;

namespace NorvoVo.Robotics.Simulation.Services.CoroBotBattery
{
    /// <summary>
    /// ServiceState Contract class
    /// </summary>
    public sealed class Contract
    {
        /// <summary>
        /// Service Contract identifier.
        /// </summary>
        public const string Identifier = "http://www.norvovo.com/2007/12/corobotsimulatedbattery.html";
    }

    /// <summary>
    /// CoroBot Simulation Battery Service
    /// </summary>
    [DisplayName("CoroBot Simulated Battery")]
    [Description("The CoroBot Simulated Battery Service")]
    [Contract(Contract.Identifier)]
    [AlternateContract("http://www.norvovo.com/2007/05/corobotbattery.html")]
    public class CoroBotSimulatedBatteryService : DsspServiceBase
    {

        /// <summary>
        /// How often the data is generated and sent in milliseconds.
        /// </summary>
        const int REFRESH_RATE = 5000;

        /// <summary>
        /// How much battery is lost on each cycle.
        /// </summary>
        const double BATTERY_LOSS = .01;

        /// <summary>
        /// Initial battery voltage.
        /// </summary>
        const double INITIAL_VOLTAGE = 14.0;

        /// <summary>
        /// The graphical representation of this device in the simulation.
        /// </summary>
        private BatteryEntity _entity = null;

        /// <summary>
        /// Notification target for communicating with the Simulation Engine.
        /// </summary>
        private SimEngine.SimulationEnginePort _notificationTarget = null;

        /// <summary>
        /// Port for exposing service to Partners and Subscribers
        /// </summary>
        [ServicePort("/SimulatedBattery", AllowMultipleInstances = true)]
        private CoroBotBatteryOperations _mainPort = new CoroBotBatteryOperations();

        /// <summary>
        /// Subscription manager partner
        /// </summary>
        [Partner("SubMgr", Contract = submgr.Contract.Identifier,
                 CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private submgr.SubscriptionManagerPort _submgrPort = new submgr.SubscriptionManagerPort();

        /// <summary>
        /// Provides an XSLT that renders DSS data as HTML
        /// </summary>
        [EmbeddedResource("NorvoVo.Robotics.Simulation.Services.CoroBotBattery.CoroBotBattery.xslt")]
        private String _transform = null;

        /// <summary>
        /// Keeps voltage up to date.
        /// </summary>
        private Port<DateTime> _timerPort = new Port<DateTime>();

        /// <summary>
        /// Represents the battery state.
        /// </summary>
        private CoroBotBatteryState _state = null;

        /// <summary>
        /// Default constructor for CoroBot Simulated Battery Service
        /// </summary>
        /// <param name="creationPort">DSS port for integration with DSS Hosting</param>
        public CoroBotSimulatedBatteryService(DsspServiceCreationPort creationPort) :
                base(creationPort)
        {
            LicenseChecker.Check();
        }

        /// <summary>
        /// Service Start
        /// </summary>
        protected override void Start()
        {
            // initialize our state structure
            _state = new CoroBotBatteryState();
            _state.OutSequenceNumber = 0;
            _state.Voltage = INITIAL_VOLTAGE;

            // subscribe to the simulation engine. This subscription
            // will persist beyond the lifetime of this service.
            _notificationTarget = new SimEngine.SimulationEnginePort();
            // This subscription is requested before base.Start(), so the main port handlers are
            // not active until the first insert arrives.
            SimEngine.SimulationEngine.GlobalInstancePort.Subscribe(
                    ServiceInfo.PartnerList, _notificationTarget);

            // wait until an insert notification arrives from the simulation engine
            // indicating that we should spawn the dynamic software avatar into the
            // world
            Activate(Arbiter.Interleave(
                new TeardownReceiverGroup(
                    Arbiter.Receive<SimEngine.InsertSimulationEntity>(false, _notificationTarget, InsertEntityNotificationHandlerFirstTime),
                    Arbiter.Receive<DsspDefaultDrop>(false, _mainPort, DefaultDropHandler)
                ),
                new ExclusiveReceiverGroup(),
                new ConcurrentReceiverGroup()
                ));
        }

        /// <summary>
        /// Handles a delete message from the simulation engine
        /// </summary>
        /// <param name="del"></param>
        private void DeleteEntityNotificationHandler(SimEngine.DeleteSimulationEntity del)
        {
            // Dropping the service ends the main interleave, and with it the timer ticks: a timer
            // already scheduled posts to _timerPort, but no handler takes it.
            _entity = null;
            _mainPort.Post(DsspDefaultDrop.Instance);
        }

        /// <summary>
        /// Handles an insert message from the simulation engine, when the service is first
        /// started.
        /// </summary>
        /// <param name="ins"></param>
        private void InsertEntityNotificationHandlerFirstTime(SimEngine.InsertSimulationEntity ins)
        {
            InsertEntityNotificationHandler(ins);

            // start the service as it was not started earlier
            base.Start();

            // sign up for future insert and delete notifications, and for the timer ticks, which
            // thus end when the service is dropped
            MainPortInterleave.CombineWith(new Interleave(
                new TeardownReceiverGroup(),
                new ExclusiveReceiverGroup(
                    Arbiter.Receive<SimEngine.InsertSimulationEntity>(true, _notificationTarget, InsertEntityNotificationHandler),
                    Arbiter.Receive<SimEngine.DeleteSimulationEntity>(true, _notificationTarget, DeleteEntityNotificationHandler),
                    Arbiter.Receive(true, _timerPort, TimerHandler)
                ),
                new ConcurrentReceiverGroup()
                ));

            // The first tick runs at once, so voltage drops by BATTERY_LOSS right after the entity
            // attaches rather than after a full period.
            _timerPort.Post(DateTime.Now);
        }

        /// <summary>
        /// Handles an insert message from the simulation engine, this will be received multiple
        /// times throughout the lifetime of the service once when the service first starts and
        /// subsequently whenever the service subscribes (if the service is already running)
        /// </summary>
        /// <param name="ins"></param>
        private void InsertEntityNotificationHandler(SimEngine.InsertSimulationEntity ins)
        {
            // remember our entity
            _entity = (BatteryEntity)ins.Body;
            // This stamps the entity with this service's contract, so the entity points back to
            // this service.
            _entity.ServiceContract = Contract.Identifier;
        }

        /// <summary>
        /// Responds to the timer signals and starts the next timer.
        /// </summary>
        /// <param name="signal"></param>
        void TimerHandler(DateTime signal)
        {
            _state.OutSequenceNumber++;
            // Nothing clamps the voltage, so it keeps falling past zero as long as the timer runs.
            _state.Voltage -= BATTERY_LOSS;

            // The timer handler runs in the exclusive group, so no Get reads _state meanwhile.
            // Routing the update through Replace on the main port lets the notification to
            // subscribers happen under the exclusive handler.
            _mainPort.Post(new Replace(_state));

            // set up our next timer
            Activate(Arbiter.Receive(false, TimeoutPort(REFRESH_RATE),
                delegate(DateTime time) { _timerPort.Post(time); }));
        }

        /// <summary>
        /// Battery Get Handler
        /// </summary>
        /// <param name="get">queue message request</param>
        /// <returns>IEnumerator of type ITask, a collection of task instructions.</returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public virtual IEnumerator<ITask> GetHandler(Get get)
        {
            // This posts the live state object, which later ticks keep mutating.
            get.ResponsePort.Post(_state);
            yield break;
        }

        /// <summary>
        /// Battery Replace Handler
        /// </summary>
        /// <param name="replace">queue message request</param>
        /// <returns>IEnumerator of type ITask, a collection of task instructions.</returns>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> ReplaceHandler(Replace replace)
        {
            // The incoming body becomes the live state object, so later timer ticks mutate this
            // same instance.
            _state = replace.Body;

            // Subscribers are notified before the caller gets its response.
            SendNotification<Replace>(_submgrPort, _state);
            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
            yield break;
        }

        /// <summary>
        /// Battery Http Get Handler
        /// </summary>
        /// <param name="httpGet">queue message http get request</param>
        /// <returns>IEnumerator of type ITask, a collection of task instructions.</returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> HttpGetHandler(HttpGet httpGet)
        {
            // The embedded XSLT is passed along with the state so that browsers see HTML.
            httpGet.ResponsePort.Post(
                new HttpResponseType(
                    HttpStatusCode.OK,
                    _state,
                    _transform
                )
            );
            yield break;
        }

        /// <summary>
        /// Battery Subscribe Handler
        /// </summary>
        /// <param name="subscribe">queue message subscribe request</param>
        /// <returns>IEnumerator of type ITask, a collection of task instructions.</returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> SubscribeHandler(Subscribe subscribe)
        {
            SubscribeRequestType request = subscribe.Body;
            // The subscriber is registered with the subscription manager first. Only on success
            // does it get the current state, so a new subscriber does not wait up to REFRESH_RATE
            // for its first value.
            yield return Arbiter.Choice(
                SubscribeHelper(_submgrPort, request, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    LogInfo("CoroBotBattery subscription received from: " + request.Subscriber +
                        "\nSubscribe successful");
                    // This goes only to the new subscriber, not to all of them.
                    SendNotification<Replace>(_submgrPort, request.Subscriber, _state);
                },
                delegate(Exception e)
                {
                    // On failure nothing is sent to the subscriber; the failure is only logged.
                    LogError("CoroBotBattery subscription received from: " + request.Subscriber +
                        "\nSubscribe failed");
                });
            yield break;
        }
    }
}
