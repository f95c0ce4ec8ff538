/*
 * Runs a DSS service that turns raycast scans from a simulated IR sensor entity into a distance
 * reading kept in its state. Start waits for the simulation engine to insert the entity. Only then
 * does it start the base service and add handlers for later inserts, deletes and raycast results
 * to the exclusive group. Each raycast result overwrites the impact points, the timestamp and the
 * averaged distance, then posts a Replace to the service's own main port, so every state change
 * and subscriber notification goes through ReplaceHandler. Deleting the entity drops the service.
 */
using System;
using System.Collections.Generic;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Ccr.Core;
using W3C.Soap;
using System.ComponentModel;

using drive = Microsoft.Robotics.Services.Drive.Proxy;
using sim = Microsoft.Robotics.Simulation;
using simengine = Microsoft.Robotics.Simulation.Engine;
using phykit = Microsoft.Robotics.Simulation.Physics;
using pm = Microsoft.Robotics.PhysicalModel;

namespace NorvoVo.Robotics.Simulation.Services.SimulatedIR
{
    [ServicePort]
    public class IROperations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, Replace, Subscribe>
    {
    }

    [Description("Gets the current state.")]
    public class Get : Get<GetRequestType, PortSet<IRState, Fault>>
    {
    }

    [Description("Changes (or indicates a change to) the entire state.")]
    public class Replace : Replace<IRState, PortSet<DefaultReplaceResponseType, Fault>>
    {
    }

	public class Subscribe : Subscribe<SubscribeRequestType, PortSet<SubscribeResponseType, Fault>>
	{
	}

    [Description("Provides access to a simulated IR service.\nApproximates a Sharp GP2D12 infrared distance measurement sensor.")]
    [Contract(NorvoVo.Robotics.Simulation.Services.SimulatedIR.Contract.Identifier)]
    [DisplayName("CoroBot Simulated IR Sensor Entity")]
    public class SimulatedIRService : DsspServiceBase
    {
        /// <summary>
        /// Readings at or above MAX_RANGE count as misses: they are left out of the average, and
        /// the reading falls back to MAX_RANGE when nothing is closer.
        /// </summary>
        private const double MAX_RANGE              = 0.8f;
        private const double MIN_RANGE              = 0.09f;
        /// <summary>
        /// With these values the raycast runs from -1.5 to 1.5 in steps of 1.5.
        /// </summary>
        private const double ANGULAR_RANGE          = 3;
        private const double PLANAR_ANGULAR_RESOLUTION = 1.5;
        private const double CONIC_ANGULAR_RESOLUTION  = 36;
        private const float SCAN_INTERVAL             = 0.25f;
        /// <summary>
        /// Null until the first insert notification, and set back to null when the entity is
        /// deleted.
        /// </summary>
        private NorvoVo.Robotics.Simulation.Entities.SharpIREntity _entity = null;
 
        /// <summary>
        /// Receives the simulation engine's insert and delete notifications from the subscription
        /// made in Start.
        /// </summary>
        private simengine.SimulationEnginePort _notificationTarget;
        private phykit.PhysicsEngine _physicsEngine;

        [ServicePort("/SimulatedIR", AllowMultipleInstances = true)]
        private IROperations _mainPort = new IROperations();

        [Partner("SubMgr", Contract = Microsoft.Dss.Services.SubscriptionManager.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        private Microsoft.Dss.Services.SubscriptionManager.SubscriptionManagerPort _subMgrPort = new Microsoft.Dss.Services.SubscriptionManager.SubscriptionManagerPort();

        /// <summary>
        /// Registered with each inserted entity; its persistent receiver sits in the exclusive
        /// group, so results never overlap with Replace or Subscribe.
        /// </summary>
        private Port<phykit.RaycastResult> _raycastResults = new Port<phykit.RaycastResult>();

        private IRState _state = null;


        public SimulatedIRService(DsspServiceCreationPort creationPort) : base(creationPort)
        {
            NorvoVo.ClassPack.LicenseChecker.Check();
        }

        protected override void Start()
        {
            // If nothing has set a state before Start, a placeholder is created; its name is later
            // replaced by the entity's name at insert.
            if (_state == null)
            {
                _state = new IRState();
                _state.HardwareIdentifier = -1;
                _state.Name = "Undefined";
            }

            // The sensor geometry is always reset to the constants, even when a state already
            // existed.
            _state.AngularRange = ANGULAR_RANGE;
            _state.PlanarAngularResolution = PLANAR_ANGULAR_RESOLUTION;
            _state.ConicAngularResolution = CONIC_ANGULAR_RESOLUTION;
            _state.MaxDistance = MAX_RANGE;
            _state.MinDistance = MIN_RANGE;
            _state.ScanInterval = SCAN_INTERVAL;

            _physicsEngine = phykit.PhysicsEngine.GlobalInstance;

            // Listen on the main port for requests and call the appropriate handler.

            _notificationTarget = new simengine.SimulationEnginePort();
            simengine.SimulationEngine.GlobalInstancePort.Subscribe(ServiceInfo.PartnerList, _notificationTarget);

            // Both receivers are one-shot teardown receivers, so the first insert or drop ends
            // this interleave. A drop that arrives before the entity exists shuts the service down
            // without base.Start ever running, and Get or Subscribe requests are not served until
            // then.
            Activate(Arbiter.Interleave(
                new TeardownReceiverGroup
                (
                    Arbiter.Receive<simengine.InsertSimulationEntity>(false, _notificationTarget, InsertEntityNotificationHandlerFirstTime),
                    Arbiter.Receive<DsspDefaultDrop>(false, _mainPort, base.DefaultDropHandler)
                ),
                new ExclusiveReceiverGroup(),
                new ConcurrentReceiverGroup())
            );
        }

        /// <summary>
        /// Removing the entity from the simulation shuts this service down by posting Drop to its
        /// own main port.
        /// </summary>
        void DeleteEntityNotificationHandler(simengine.DeleteSimulationEntity del)
        {
            _entity = null;
            _mainPort.Post(DsspDefaultDrop.Instance);
        }

        /// <summary>
        /// The entity is configured before base.Start, and base.Start must come before
        /// MainPortInterleave.CombineWith, because the base class builds that interleave.
        /// </summary>
        void InsertEntityNotificationHandlerFirstTime(simengine.InsertSimulationEntity ins)
        {
            InsertEntityNotificationHandler(ins);

            base.Start();

            // Subscribe for Simulation Entity Inserts, and take the scans in the exclusive group
            MainPortInterleave.CombineWith(Arbiter.Interleave(
                new TeardownReceiverGroup
                (
                ),
                new ExclusiveReceiverGroup
                (
                Arbiter.Receive<simengine.InsertSimulationEntity>(true, _notificationTarget, InsertEntityNotificationHandler),
                Arbiter.Receive<simengine.DeleteSimulationEntity>(true, _notificationTarget, DeleteEntityNotificationHandler),
                Arbiter.Receive(true, _raycastResults, RaycastResultsHandler)
                ),
                new ConcurrentReceiverGroup()));
        }

        /// <summary>
        /// Copies the state's geometry onto the entity's raycast settings. For example,
        /// AngularRange 3 gives StartAngle -1.5 and EndAngle 1.5. The cast throws if the inserted
        /// body is not a SharpIREntity.
        /// </summary>
        void InsertEntityNotificationHandler(simengine.InsertSimulationEntity ins)
        {
            _entity = (NorvoVo.Robotics.Simulation.Entities.SharpIREntity)ins.Body;
            _entity.ServiceContract = Contract.Identifier;

            phykit.RaycastProperties r = new phykit.RaycastProperties();
            r.StartAngle = (float)-_state.AngularRange/2;
            r.EndAngle = (float)_state.AngularRange/2;
            r.AngleIncrement = (float)_state.PlanarAngularResolution;
            r.Range = (float)_state.MaxDistance;
            r.OriginPose = new pm.Pose();
            _entity.RaycastProperties = r;
            _entity.ConeResolution = (float)_state.ConicAngularResolution;
            _entity.ScanInterval = _state.ScanInterval;

            // The port is registered with each entity once; its receiver is in the main interleave
            // (see InsertEntityNotificationHandlerFirstTime).
            _entity.Register(_raycastResults);

            // The reported name follows the entity rather than the placeholder set in Start.
            _state.Name = _entity.State.Name;
        }

        /// <summary>
        /// Example: impact W values 0.5, 0.9 and 0.3 are stored as they are; 0.9 is not below 0.8,
        /// so sum is 0.8, count is 2 and DistanceReading is 0.4.
        /// </summary>
        void RaycastResultsHandler(phykit.RaycastResult result)
        {
            // This is the same object as _state, not a copy; the handler is exclusive, so no Get
            // reads its fields meanwhile.
            IRState newState = _state;

            newState.ImpactPoints = new double[result.ImpactPoints.Count];

            for(int i=0; i<newState.ImpactPoints.Length; i++)
            {
                newState.ImpactPoints[i] = MAX_RANGE;
            }

            double sum = 0;
            int count = 0;
            int index = 0;

            foreach (phykit.RaycastImpactPoint ip in result.ImpactPoints)
            {
                // The raw value is stored even when it is at or beyond MAX_RANGE; only the average
                // skips it.
                newState.ImpactPoints[index++] = ip.Position.W;
                if (ip.Position.W < MAX_RANGE)
                {
                    sum += ip.Position.W;
                    count++;
                }
            }

            newState.TimeStamp = DateTime.Now;
            
            if (count > 0)
                newState.DistanceReading = sum / count;
            else
                newState.DistanceReading = MAX_RANGE;

            // A null ResponsePort tells ReplaceHandler to send no reply. Routing through the main
            // port keeps the state assignment and subscriber notification in the exclusive Replace
            // path.
            Replace replace = new Replace();
            replace.ResponsePort = null;
            replace.Body = newState;
            _mainPort.Post(replace);
        }

        
        /// <summary>
        /// Posts the live state object, so a caller's reference reflects later scans, which change
        /// that same instance.
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> GetHandler(Get get)
        {
            get.ResponsePort.Post(_state);
            yield break;
        }

        /// <summary>
        /// Any Replace body, whether internal or from a client, becomes the state and is forwarded
        /// to all subscribers. A reply is sent only when a response port was supplied.
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> ReplaceHandler(Replace replace)
        {
            _state = replace.Body;
            if (replace.ResponsePort != null)
                replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
            SendNotification<Replace>(_subMgrPort, replace);
            yield break;
        }

        /// <summary>
        /// SubscribeHelper registers the subscriber with the subscription manager. On success the
        /// new subscriber immediately gets the current state as a Replace; on failure the exception
        /// is only logged. The handler stays exclusive until the choice resolves.
        /// </summary>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> SubscribeHandler(Subscribe subscribe)
        {
            SubscribeRequestType request = subscribe.Body;
            LogInfo("Subscribe request from: " + request.Subscriber);
            yield return Arbiter.Choice(
                SubscribeHelper(_subMgrPort, request, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    SendNotification<Replace>(_subMgrPort, request.Subscriber, _state);
                },
                delegate(Exception ex)
                {
                    LogError(ex);
                }
            );
        }
    }
}
