/*
 * Exposes a simulated arm entity through two contracts: a generic articulated-arm port that drives
 * joints by name, and a CoroBot port that takes four named angles. Start subscribes to the
 * simulation engine and serves nothing but teardown until the first entity insertion. The first
 * insertion stores the entity and a name-to-joint table, runs base.Start, and then adds the
 * insert/delete and CoroBot handlers to the main interleave. CoroBot Replace requests are checked
 * against a sequence number and joint ranges, converted into the entity's joint angles, and sent
 * to subscribers. HTTP form posts become Replace messages on the same port, so they pass through
 * the same checks.
 */
namespace NorvoVo.Robotics.Simulation.Services.CoroBotArm
{
    using System;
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

    using W3C.Soap;

    using ARMM = Microsoft.Robotics.Services.ArticulatedArm;
    using CBAPM = NorvoVo.Robotics.Services.CoroBotArm.Proxy;
    using PxMath = Microsoft.Robotics.PhysicalModel;
    using submgr = Microsoft.Dss.Services.SubscriptionManager;
    using SimEngine = Microsoft.Robotics.Simulation.Engine;

    // <summary>
    // CoroBot Arm service
    // </summary>
    [AlternateContract(CBAPM.Contract.Identifier)]
    [AlternateContract(ARMM.Contract.Identifier)]
    [Contract(Contract.Identifier)]
    [DisplayName("CoroBot Simulated Robotic Arm")]
    [Description("Provides access for controlling the joints on a simulated CoroBot Arm.")]          
    public class CoroBotSimulatedArmService :  DsspServiceBase
    {
        /// <summary>
        /// Set on every insertion notification and cleared on deletion. Both the articulated-arm
        /// joint handlers and CBReplaceHandler call into this entity.
        /// </summary>
        NorvoVo.Robotics.Simulation.Entities.CoroBotArmEntity _entity;
        /// <summary>
        /// The simulation engine posts insert and delete notifications here. The first insertion is
        /// taken by a one-shot teardown receiver and later ones by persistent exclusive receivers.
        /// </summary>
        SimEngine.SimulationEnginePort _notificationTarget;
        /// <summary>
        /// Keyed by joint state name, so a JointName in SetJointTargetPose or
        /// SetJointTargetVelocity can be resolved to the entity's joint object.
        /// </summary>
        Dictionary<string, PxMath.Joint> _jointLookup;

        /// <summary>
        /// Main articulated-arm port. Its DsspDefaultDrop is also bound in Start's teardown group,
        /// so a drop can shut the service down before any entity arrives.
        /// </summary>
        [ServicePort("/ArticulatedArm", AllowMultipleInstances = true)]
        ARMM.ArticulatedArmOperations _msarmPort = new ARMM.ArticulatedArmOperations();
        /// <summary>
        /// Each contract has its own subscription manager, so subscribers to one port get only that
        /// contract's notification types.
        /// </summary>
        [Partner("MSSubMgr", Contract = submgr.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        SubscriptionManagerPort _msarmSubmgr = new SubscriptionManagerPort();
        /// <summary>
        /// Replaced on each insertion, with its Joints set to the entity's joint list. It is the
        /// state that MS Get returns and that a new articulated-arm subscriber receives.
        /// </summary>
        Microsoft.Robotics.Services.ArticulatedArm.ArticulatedArmState _msarmState = new ARMM.ArticulatedArmState();

        /// <summary>
        /// Second endpoint of the same service. Its handlers are attached only in
        /// InsertEntityNotificationHandlerFirstTime.
        /// </summary>
        [AlternateServicePort("/CoroBotArm", AllowMultipleInstances = true, AlternateContract = NorvoVo.Robotics.Services.CoroBotArm.Proxy.Contract.Identifier)]
        CBAPM.CoroBotArmOperations _cbarmPort = new CBAPM.CoroBotArmOperations();
        [Partner("CBSubMgr", Contract = submgr.Contract.Identifier, CreationPolicy = PartnerCreationPolicy.CreateAlways)]
        SubscriptionManagerPort _cbarmSubmgr = new SubscriptionManagerPort();
        /// <summary>
        /// Holds the last accepted CoroBot angles and the sequence counters. A new entity insertion
        /// does not reset it.
        /// </summary>
        NorvoVo.Robotics.Services.CoroBotArm.Proxy.CoroBotArmState _cbarmState = new CBAPM.CoroBotArmState();
        /// <summary>
        /// Returned with the state in every HTTP response on the CoroBot port, so a browser can
        /// render the state with this transform.
        /// </summary>
        [EmbeddedResource("NorvoVo.Robotics.Simulation.Services.CoroBotArm.CoroBotArm.xslt")]
        private string _cbarmTransform = null;

        /// <summary>
        /// CBHttpPostHandler uses this port to parse form bodies. Start assigns it the instance
        /// created for this service's environment.
        /// </summary>
        DsspHttpUtilitiesPort _httpUtilities = new DsspHttpUtilitiesPort();

        public CoroBotSimulatedArmService(DsspServiceCreationPort creationPort)
            : base(creationPort)
        {
         ClassPack.LicenseChecker.Check();
        }

        /// <summary>
        /// base.Start is not called here. Until the first insertion, only the engine notification
        /// and the drop receivers are active, so requests on both contract ports wait in their
        /// queues.
        /// </summary>
        protected override void Start()
        {
            // Create SimulationEngine notification port
            _notificationTarget = new SimEngine.SimulationEnginePort();

            
            // Created before the engine subscription, so the HTTP utilities exist before any
            // handler that needs them can be activated.
            _httpUtilities = DsspHttpUtilitiesService.Create(Environment);
            
            // Subscribe for entity insertion/deletion to the simulation engine
            SimEngine.SimulationEngine.GlobalInstancePort.Subscribe(ServiceInfo.PartnerList, _notificationTarget);
            // listen on the main port for requests and call the appropriate handler.

            Activate(
                Arbiter.Interleave(
                    new TeardownReceiverGroup 
                    (
                        // Simulation Engine notifications (add/delete of entity)
                        Arbiter.Receive<SimEngine.InsertSimulationEntity>(false, _notificationTarget,   InsertEntityNotificationHandlerFirstTime),

                        // Default Drop handler is called if the service is shutting down
                        Arbiter.Receive<DsspDefaultDrop>(false, _msarmPort, base.DefaultDropHandler)
                    ),
                    new ExclusiveReceiverGroup(),
                    new ConcurrentReceiverGroup()));
        }

        /// <summary>
        /// Insert Entity Notification Handler for the first time
        /// </summary>
        /// <param name="ins">ins</param>
        void InsertEntityNotificationHandlerFirstTime(SimEngine.InsertSimulationEntity ins)
        {
            // Run the standard notification handler
            InsertEntityNotificationHandler(ins);

            //
            // Start more ports now we have our state
            //
            base.Start();


            //
            // Done starting services
            //
            MainPortInterleave.CombineWith(
                Arbiter.Interleave(
                    new TeardownReceiverGroup(),
                    new ExclusiveReceiverGroup
                    (
                        // Register for further entity insertion and removal
                        Arbiter.Receive<SimEngine.InsertSimulationEntity>(true, _notificationTarget, InsertEntityNotificationHandler),
                        Arbiter.Receive<SimEngine.DeleteSimulationEntity>(true, _notificationTarget, DeleteEntityNotificationHandler)
                    ),
                    new ConcurrentReceiverGroup()));

            // The CoroBotArm port is only served after the first entity insertion. Until then
            // _entity and _jointLookup are unset, and requests on this port stay queued. Its
            // handlers join the main interleave, so they never run beside the entity notifications
            // or the ArticulatedArm commands.
            MainPortInterleave.CombineWith(
                new Interleave(
                    new ExclusiveReceiverGroup
                    (
                        // Update arm position
                        Arbiter.ReceiveWithIterator<CBAPM.Replace>(true, _cbarmPort, CBReplaceHandler),
                        Arbiter.ReceiveWithIterator<HttpPost>(true, _cbarmPort, CBHttpPostHandler)
                    ),
                    new ConcurrentReceiverGroup
                    (
                        // Get current arm state
                        Arbiter.ReceiveWithIterator<CBAPM.Get>(true, _cbarmPort, CBGetHandler),

                        // Handle HTTP Get requests
                        Arbiter.ReceiveWithIterator<HttpGet>(true, _cbarmPort, CBHttpGetHandler),

                        // Subscribe to current arm state
                        Arbiter.ReceiveWithIterator<CBAPM.Subscribe>(true, _cbarmPort, CBSubscribeHandler)
                    )));
        }

        /// <summary>
        /// Insert Entity Notification Handler
        /// </summary>
        /// <param name="ins">ins</param>
        void InsertEntityNotificationHandler(SimEngine.InsertSimulationEntity ins)
        {
            // Save the reference to the arm entity so we can call into it later (this is a non serializable state field)
            _entity = (NorvoVo.Robotics.Simulation.Entities.CoroBotArmEntity)(ins.Body);

            // Change the contract name so that others can discover this entity as a simulated arm
            _entity.ServiceContract = Contract.Identifier;

            // Create arm state
            _msarmState = new ARMM.ArticulatedArmState();

            // CBReplaceHandler addresses this list by position 0, 1 and 2 as shoulder, elbow and
            // wrist, so the entity's joint order must match that layout.
            _msarmState.Joints = _entity.Joints;
            // Rebuilt on every insertion, so a re-inserted arm replaces the table instead of
            // adding to it.
            _jointLookup = new Dictionary<string, PxMath.Joint>();
            foreach (PxMath.Joint j in _msarmState.Joints)
            {
                // Dictionary.Add throws ArgumentException if two joints share a state name.
                _jointLookup.Add(j.State.Name, j);
            }
        }

        /// <summary>
        /// Delete Entity Notification Handler
        /// </summary>
        /// <param name="del">del</param>
        void DeleteEntityNotificationHandler(SimEngine.DeleteSimulationEntity del)
        {
            // Only the entity reference is cleared. _jointLookup and _msarmState keep the deleted
            // entity's joints until the next insertion replaces them.
            _entity = null;
        }

        #region Handlers
        // <summary>
        // Default Drop Handler
        // </summary>
        // <param name="drop">drop</param>
        // <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Teardown)]
        public IEnumerator<ITask> DropHandler(DsspDefaultDrop drop)
        {
            // The base handler shuts the service down. The iterator only exists to fit the
            // ServiceHandler signature.
            base.DefaultDropHandler(drop);
            yield break;
        }

        /// <summary>
        /// MS Get Handler
        /// </summary>
        /// <param name="get">get</param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> MSGetHandler(ARMM.Get get)
        {
            // Posts the state object built at insertion. Its Joints list is the one taken from the
            // entity.
            get.ResponsePort.Post(this._msarmState);
            yield break;
        }

        /// <summary>
        /// MS Subscribe Handler
        /// </summary>
        /// <param name="subscribe">subscribe</param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> MSSubscribeHandler(Microsoft.Robotics.Services.ArticulatedArm.Subscribe subscribe)
        {
            // The body is kept outside the Choice so that both branches can name the subscriber in
            // their log lines.
            SubscribeRequestType request = subscribe.Body;

            // The handler waits here until the subscription manager accepts or rejects the
            // request. On success, only the new subscriber gets a full Replace of the current
            // state, so it starts in step before it receives any incremental notifications.
            yield return Arbiter.Choice(
                SubscribeHelper(_msarmSubmgr, request, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    LogInfo("MS Arm subscription received from: " + request.Subscriber + "\nSubscribe successful");

                    SendNotification<ARMM.Replace>(_msarmSubmgr, request.Subscriber, _msarmState);
                },
                delegate(Exception e)
                {
                    LogError("MS Arm subscription received from: " + request.Subscriber + "\nSubscribe failed");
                    LogError(e);
                });

            yield break;
        }

        /// <summary>
        /// MS Reliable Subscribe Handler
        /// </summary>
        /// <param name="subscribe">subscribe</param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> MSReliableSubscribeHandler(ARMM.ReliableSubscribe subscribe)
        {
            ReliableSubscribeRequestType request = subscribe.Body;

            // Same flow as MSSubscribeHandler, but for the reliable subscription request type, on
            // the same subscription manager.
            yield return Arbiter.Choice(
                SubscribeHelper(_msarmSubmgr, request, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    LogInfo("MS Arm subscription received from: " + request.Subscriber + "\nSubscribe successful");
                    SendNotification<ARMM.Replace>(_msarmSubmgr, request.Subscriber, _msarmState);
                },
                delegate(Exception e)
                {
                    LogError("MS Arm subscription received from: " + request.Subscriber + "\nSubscribe failed");
                    LogError(e);
                });

            yield break;
        }

        /// <summary>
        /// Set Joint Target Pose
        /// </summary>
        /// <param name="update">update</param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> MSSetJointTargetPose(ARMM.SetJointTargetPose update)
        {
            // The name must be one registered at the last insertion. For any other name, the
            // dictionary indexer throws KeyNotFoundException before anything reaches the entity or
            // the response port.
            PxMath.Joint j = _jointLookup[update.Body.JointName];
            _entity.SetJointTargetOrientation(j, update.Body.TargetOrientation);
            // The caller is acknowledged first. Subscribers then receive the original request
            // message as the notification, not a refreshed state.
            update.ResponsePort.Post(DefaultUpdateResponseType.Instance);

            SendNotification<ARMM.SetJointTargetPose>(_msarmSubmgr, update);
            yield break;
        }

        /// <summary>
        /// Set Joint Target Velocity Handler
        /// </summary>
        /// <param name="update">update</param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> MSSetJointTargetVelocity(ARMM.SetJointTargetVelocity update)
        {
            // Same lookup rule as for poses: the joint name must exist in _jointLookup.
            PxMath.Joint j = _jointLookup[update.Body.JointName];
            _entity.SetJointTargetVelocity(j, update.Body.TargetVelocity);
            update.ResponsePort.Post(DefaultUpdateResponseType.Instance);

            // Subscribers get the velocity request itself, the same way pose changes are
            // forwarded.
            SendNotification<ARMM.SetJointTargetVelocity>(_msarmSubmgr, update);
            yield break;
        }

        /// <summary>
        /// Get End Effector Pose (not supported)
        /// </summary>
        /// <param name="get">get</param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Concurrent)]
        public IEnumerator<ITask> MSGetEndEffectorPose(ARMM.GetEndEffectorPose get)
        {
            LogError("ArticulatedArm.GetEndEffectorPose is not supported by the NorvoVo ClassPack");
            // The request is always answered with a fault, so a caller that waits on the response
            // port does not block.
            get.ResponsePort.Post(Fault.FromException(new NotImplementedException()));
            yield break;
        }

        /// <summary>
        /// Set End Effector Pose (not supported)
        /// </summary>
        /// <param name="update">update</param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> MSSetEndEffectorPose(ARMM.SetEndEffectorPose update)
        {
            LogError("ArticulatedArm.SetEndEffectorPose is not supported by the NorvoVo ClassPack");
            // Rejected with a fault, the same way GetEndEffectorPose is.
            update.ResponsePort.Post(Fault.FromException(new NotImplementedException()));
            yield break;
        }

        /// <summary>
        /// Replace (not supported)
        /// </summary>
        /// <param name="update">update</param>
        /// <returns></returns>
        [ServiceHandler(ServiceHandlerBehavior.Exclusive)]
        public IEnumerator<ITask> MSReplace(ARMM.Replace update)
        {
            LogError("ArticulatedArm.Replace is not supported by the NorvoVo ClassPack");
            // Whole-state replacement is refused on the articulated-arm contract. Only the CoroBot
            // contract accepts a Replace.
            update.ResponsePort.Post(Fault.FromException(new NotImplementedException()));
            yield break;
        }

        /// <summary>
        /// Returns the last accepted command values, not angles read back from the simulated
        /// joints.
        /// </summary>
        public virtual IEnumerator<ITask> CBGetHandler(CBAPM.Get get)
        {
            get.ResponsePort.Post(_cbarmState);
            yield break;
        }

        //! Handler for HTTP Get Requests from browsers
        public IEnumerator<ITask> CBHttpGetHandler(HttpGet httpGet)
        {
            // Responds with the CoroBot state and the embedded XSLT. The status is OK whenever
            // this handler runs.
            httpGet.ResponsePort.Post(new HttpResponseType(HttpStatusCode.OK, _cbarmState, _cbarmTransform));
            yield break;
        }

        public IEnumerator<ITask> CBSubscribeHandler(CBAPM.Subscribe subscribe)
        {
            SubscribeRequestType request = subscribe.Body;

            // Follows the articulated-arm subscribe flow, but uses the CoroBot subscription
            // manager, and the initial message is a CBAPM.Replace that carries _cbarmState.
            yield return Arbiter.Choice(
                SubscribeHelper(_cbarmSubmgr, request, subscribe.ResponsePort),
                delegate(SuccessResult success)
                {
                    LogInfo("Simulated CoroBotArm subscription received from: " + request.Subscriber + "\nSubscribe successful");

                    SendNotification<CBAPM.Replace>(_cbarmSubmgr, request.Subscriber, _cbarmState);
                },
                delegate(Exception e)
                {
                    LogError("Simulated CoroBotArm subscription received from: " + request.Subscriber + "\nSubscribe failed");
                    LogError(e);
                });

            yield break;
        }

        public bool IsConfigurationAdmissible(CBAPM.CoroBotArmState state){


            
            // Each value must lie in a closed range: gripper 0 to 0.03302, wrist roll −π/2 to π/2,
            // elbow pitch −3π/4 to 0, shoulder pitch 0 to 3π/4. For example, a shoulder pitch of
            // 2.5 exceeds 3π/4 (about 2.356) and fails. A NaN value fails every comparison, so it
            // is also rejected.
            return state.GripperWidth >= 0 && state.GripperWidth <= 0.03302 && state.WristRoll >= -Math.PI/2.0 && state.WristRoll <= Math.PI/2.0 && state.ElbowPitch >= -3.0*Math.PI/4.0 && state.ElbowPitch <= 0 && state.ShoulderPitch >= 0 && state.ShoulderPitch <= 3*Math.PI/4.0;
     
        }

        public virtual IEnumerator<ITask> CBReplaceHandler(CBAPM.Replace replace)
        {
            // A sequenced request is accepted only if its number is newer than the last one
            // recorded. A zero or negative number marks an unsequenced request, which always
            // passes. For example, with a stored value of 5, request 5 is ignored, request 6 is
            // applied, and request −1 is applied without changing the stored 5.
            if ((replace.Body.InSequenceNumber > _cbarmState.InSequenceNumber) || (replace.Body.InSequenceNumber <= 0))
            {
                // Move to position if admissible
                if (IsConfigurationAdmissible(replace.Body))
                {
                    // The values are copied into the service state first, because the joint
                    // targets below are computed from _cbarmState, not from the request.
                    _cbarmState.ShoulderPitch = replace.Body.ShoulderPitch;
                    _cbarmState.ElbowPitch    = replace.Body.ElbowPitch;
                    _cbarmState.WristRoll     = replace.Body.WristRoll;
                    _cbarmState.GripperWidth = replace.Body.GripperWidth;
                  
                    // All three joints rotate about the x axis. Each CoroBot angle is mapped into
                    // the entity's frame by its own translation method.
                    _entity.SetJointTargetOrientation( _msarmState.Joints[0],new PxMath.AxisAngle(new PxMath.Vector3(1,0,0), ShoulderTranslation(_cbarmState.ShoulderPitch)));
                    _entity.SetJointTargetOrientation( _msarmState.Joints[1],new PxMath.AxisAngle(new PxMath.Vector3(1,0,0), ElbowTranslation(_cbarmState.ElbowPitch)));
                    _entity.SetJointTargetOrientation( _msarmState.Joints[2],new PxMath.AxisAngle(new PxMath.Vector3(1,0,0), WristTranslation(_cbarmState.WristRoll)));
 
                    // The gripper width goes to the entity's gripper and is not a joint rotation,
                    // so it skips the angle translation.
                    _entity.ArmGripper.SetGripper(_cbarmState.GripperWidth);

                    // Update service state
                    if (replace.Body.InSequenceNumber > 0)
                        _cbarmState.InSequenceNumber = replace.Body.InSequenceNumber;
                    // Counts every applied move. The notification carries the whole updated state,
                    // including both sequence numbers.
                    ++_cbarmState.OutSequenceNumber;
                    SendNotification<CBAPM.Replace>(_cbarmSubmgr, _cbarmState);
                }
            }

            // The same success reply is sent whether the move was applied, rejected by range, or
            // skipped as stale, so the caller cannot tell these cases apart.
            replace.ResponsePort.Post(DefaultReplaceResponseType.Instance);
            yield break;
        }

 
        /// <summary>
        /// The shoulder angle is measured from a different zero. For example, a CoroBot pitch of 0
        /// becomes π/2 (about 1.5708), and 3π/4 becomes −π/4.
        /// </summary>
        private float ShoulderTranslation(double corobotAngle){
            return (float)(Math.PI/2 - corobotAngle);
        }
        
        /// <summary>
        /// The elbow only reverses direction. For example, a CoroBot pitch of −π/2 becomes a target
        /// of +π/2.
        /// </summary>
        private float ElbowTranslation(double corobotAngle){
            return (float)-corobotAngle;
        }
        
        /// <summary>
        /// Negated like the elbow, so a wrist roll of π/4 becomes −π/4.
        /// </summary>
        private float WristTranslation(double corobotAngle){
            return (float)-corobotAngle;
        }
        public virtual IEnumerator<ITask> CBHttpPostHandler(HttpPost httpPost)
        {
            // Set only when a field cannot be parsed. In that case no Replace is posted, and the
            // form gets back the unchanged state.
            bool parseFailed = false;

            ReadFormData readFormData = new ReadFormData(httpPost.Body.Context);
            // The form parse runs on the HTTP utilities service. Its result arrives on
            // readFormData.ResultPort.
            _httpUtilities.Post(readFormData);
            NameValueCollection collection = null;
            // The handler waits for the parse result. A failure is only logged, and it leaves
            // collection null.
            yield return Arbiter.Choice(
                readFormData.ResultPort,
                delegate(NameValueCollection items)
                {
                    collection = items;
                },
                delegate(Exception e)
                {
                    LogError(e);
                });

            // If the form could not be read, the handler skips straight to returning the current
            // state.
            if (collection != null)
            {

                //Seed values
                String operation = collection["operation"];
                // Only the "pos" operation moves the arm. Any other value, or a missing field,
                // leaves the state unchanged.
                if (operation == "pos")
                {
                    double Shoulder = 0.0;
                    double Elbow = 0.0;
                    double Wrist = 0.0;
                    double Gripper = 0.0;

                    try
                    {
                        // Double.Parse uses the current culture. A missing field gives null, which
                        // throws ArgumentNullException, and that is caught below like a format
                        // error.
                        Shoulder = Double.Parse(collection["Shoulder"]);
                        Elbow = Double.Parse(collection["Elbow"]);
                        Wrist = Double.Parse(collection["Wrist"]);
                        Gripper = Double.Parse(collection["Gripper"]);
                    }
                    catch (Exception e)
                    {
                        LogError(e);
                        // When this flag is set, no replace is sent and the form gets the
                        // unchanged state.
                        parseFailed = true;
                    }
                    if (!parseFailed)
                    {
                        CBAPM.Replace replaceRequest = new CBAPM.Replace();
                        replaceRequest.Body.ShoulderPitch = Shoulder;
                        replaceRequest.Body.ElbowPitch = Elbow;
                        replaceRequest.Body.WristRoll = Wrist;
                        replaceRequest.Body.GripperWidth = Gripper;
                        // −1 marks the request as unsequenced, so it passes the sequence test in
                        // CBReplaceHandler no matter what the stored InSequenceNumber is, and it
                        // does not change that number.
                        replaceRequest.Body.InSequenceNumber = -1;

                        // Posted to this service's own port instead of calling the handler
                        // directly, so the move goes through the range check and the exclusive
                        // scheduling. This handler is itself exclusive, so the Replace runs only
                        // after it returns.
                        _cbarmPort.Post(replaceRequest);
                    }

                }
            }

            // The response is built before the queued Replace runs, so the page shows the state
            // from before this form's move.
            httpPost.ResponsePort.Post(new HttpResponseType(HttpStatusCode.OK, _cbarmState, _cbarmTransform));
           
            yield break;
        }
        #endregion
        
        /// <summary>
        /// A private wrapper that passes the exception to the base class's LogError.
        /// </summary>
        private void LogException(Exception e)
        {
            base.LogError(e);
        }

 

    }
}
