// Stand-in for the simulation engine and its service (Microsoft.Robotics.Simulation.Engine, contract in .Proxy):
// a registry of the inserted entities, run by one engine thread. Inserting an entity initializes it (and its
// children) once; every 20 ms the engine calls Update on the inserted entities. A service subscribes with its
// partner list: for each entity partner (Partners.CreateEntityPartner, "http://localhost/<entity name>") it is sent
// InsertSimulationEntity, carrying the entity, when an entity of that name is inserted (at once when it already
// is), and DeleteSimulationEntity when it is deleted. Each insert is logged. Nothing is rendered; the camera view is
// only held.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Robotics.PhysicalModel;
using Microsoft.Robotics.Simulation.Physics;
using Microsoft.Xna.Framework.Graphics;
using W3C.Soap;

namespace Microsoft.Robotics.Simulation.Engine
{
    /// <summary>The main camera's view.</summary>
    [DataContract]
    public class CameraView
    {
        [DataMember] public Vector3 EyePosition;
        [DataMember] public Vector3 LookAtPoint;
    }

    public class InsertSimulationEntity : Insert<VisualEntity, DsspResponsePort<DefaultInsertResponseType>>
    {
        public InsertSimulationEntity() { }
        public InsertSimulationEntity(VisualEntity body) : base(body) { }
    }

    public class DeleteSimulationEntity : Delete<VisualEntity, DsspResponsePort<DefaultDeleteResponseType>>
    {
        public DeleteSimulationEntity() { }
        public DeleteSimulationEntity(VisualEntity body) : base(body) { }
    }

    public class UpdateCameraView : Update<CameraView, DsspResponsePort<DefaultUpdateResponseType>>
    {
        public UpdateCameraView() { }
        public UpdateCameraView(CameraView body) : base(body) { }
    }

    /// <summary>Subscribes the NotificationPort (a SimulationEnginePort) to the entities named by the entity
    /// partners of the body, the subscriber's partner list.</summary>
    public class SubscribeToEntities : Subscribe<List<PartnerType>, DsspResponsePort<SubscribeResponseType>>
    {
        public SubscribeToEntities() { }
        public SubscribeToEntities(List<PartnerType> body) : base(body) { }
    }

    public class SimulationEnginePort : PortSet<InsertSimulationEntity, DeleteSimulationEntity, UpdateCameraView, SubscribeToEntities>
    {
        public DsspResponsePort<DefaultInsertResponseType> Insert(VisualEntity entity)
        {
            InsertSimulationEntity insert = new InsertSimulationEntity(entity);
            Post(insert);
            return insert.ResponsePort;
        }

        public DsspResponsePort<DefaultDeleteResponseType> Delete(VisualEntity entity)
        {
            DeleteSimulationEntity delete = new DeleteSimulationEntity(entity);
            Post(delete);
            return delete.ResponsePort;
        }

        public DsspResponsePort<DefaultUpdateResponseType> Update(CameraView view)
        {
            UpdateCameraView update = new UpdateCameraView(view);
            Post(update);
            return update.ResponsePort;
        }

        /// <summary>Sends the notifications of the entities partnered in partners to notificationTarget.</summary>
        public DsspResponsePort<SubscribeResponseType> Subscribe(IEnumerable<PartnerType> partners, SimulationEnginePort notificationTarget)
        {
            SubscribeToEntities subscribe = new SubscribeToEntities(new List<PartnerType>(partners));
            subscribe.NotificationPort = notificationTarget;
            Post(subscribe);
            return subscribe.ResponsePort;
        }
    }

    public sealed class SimulationEngine
    {
        private const int FrameMilliseconds = 20;

        private static readonly object _lock = new object();
        private static SimulationEnginePort _port;
        private static PhysicsEngine _physicsEngine;
        private static readonly GraphicsDevice _device = new GraphicsDevice();
        private static readonly List<VisualEntity> _entities = new List<VisualEntity>();
        private static readonly Dictionary<string, VisualEntity> _named = new Dictionary<string, VisualEntity>();
        private static readonly List<KeyValuePair<string, SimulationEnginePort>> _subscriptions = new List<KeyValuePair<string, SimulationEnginePort>>();
        private static readonly List<VisualEntity> _failed = new List<VisualEntity>();
        private static CameraView _view;

        private SimulationEngine()
        {
        }

        /// <summary>The engine's port; asking for it starts the engine.</summary>
        public static SimulationEnginePort GlobalInstancePort
        {
            get
            {
                Start();
                return _port;
            }
        }

        /// <summary>Starts the engine thread and its physics scene, once.</summary>
        internal static void Start()
        {
            lock (_lock)
            {
                if (_port != null)
                    return;
                _port = new SimulationEnginePort();
                _physicsEngine = new PhysicsEngine();
                PhysicsEngine.GlobalInstance = _physicsEngine;
                Thread thread = new Thread(Run);
                thread.IsBackground = true;
                thread.Name = "simulation engine";
                thread.Start();
            }
        }

        /// <summary>The inserted entities and their parts, those with a name.</summary>
        internal static List<VisualEntity> NamedEntities()
        {
            lock (_lock)
                return new List<VisualEntity>(_named.Values);
        }

        private static void Run()
        {
            Stopwatch clock = Stopwatch.StartNew();
            double last = 0;
            while (true)
            {
                double start = clock.Elapsed.TotalSeconds;
                ProcessRequests();
                FrameUpdate update = new FrameUpdate();
                update.ElapsedTime = start - last;
                last = start;
                List<VisualEntity> entities;
                lock (_lock)
                    entities = new List<VisualEntity>(_entities);
                foreach (VisualEntity entity in entities)
                    UpdateEntity(entity, update);
                int spent = (int)((clock.Elapsed.TotalSeconds - start) * 1000);
                Thread.Sleep(Math.Max(1, FrameMilliseconds - spent));
            }
        }

        private static void ProcessRequests()
        {
            SubscribeToEntities subscribe;
            while (_port.P3.Test(out subscribe))
                Subscribe(subscribe);
            InsertSimulationEntity insert;
            while (_port.P0.Test(out insert))
                Insert(insert);
            DeleteSimulationEntity delete;
            while (_port.P1.Test(out delete))
                Delete(delete);
            UpdateCameraView update;
            while (_port.P2.Test(out update))
            {
                _view = update.Body;
                update.ResponsePort.Post(DefaultUpdateResponseType.Instance);
            }
        }

        private static void Insert(InsertSimulationEntity insert)
        {
            VisualEntity entity = insert.Body;
            string name = entity == null ? null : entity.State.Name;
            lock (_lock)
            {
                if (entity == null || _entities.Contains(entity) || (name != null && _named.ContainsKey(name)))
                {
                    insert.ResponsePort.Post(Fault.FromCodeSubcodeReason(FaultCodes.Receiver, DsspFaultCodes.DuplicateEntry,
                        entity == null ? "No entity to insert" : "An entity named " + name + " is already inserted"));
                    return;
                }
            }
            try
            {
                entity.Initialize(_device, _physicsEngine);
            }
            catch (Exception e)
            {
                entity.InitError = e.ToString();
            }
            if (!string.IsNullOrEmpty(entity.InitError))
            {
                Log("ERROR", "Entity " + name + " failed to initialize: " + entity.InitError);
                insert.ResponsePort.Post(Fault.FromCodeSubcodeReason(FaultCodes.Receiver, DsspFaultCodes.OperationFailed, entity.InitError));
                return;
            }
            List<VisualEntity> tree = entity.EntityTree();
            List<KeyValuePair<SimulationEnginePort, VisualEntity>> notifications = new List<KeyValuePair<SimulationEnginePort, VisualEntity>>();
            lock (_lock)
            {
                _entities.Add(entity);
                foreach (VisualEntity part in tree)
                {
                    if (part.State.Name == null || _named.ContainsKey(part.State.Name))
                        continue;
                    _named[part.State.Name] = part;
                    foreach (KeyValuePair<string, SimulationEnginePort> subscription in _subscriptions)
                    {
                        if (subscription.Key == part.State.Name)
                            notifications.Add(new KeyValuePair<SimulationEnginePort, VisualEntity>(subscription.Value, part));
                    }
                }
            }
            Log("INFO", "Inserted " + (name ?? "a " + entity.GetType().Name) + (tree.Count > 1 ? " (with " + (tree.Count - 1) + " more entities)" : ""));
            insert.ResponsePort.Post(DefaultInsertResponseType.Instance);
            foreach (KeyValuePair<SimulationEnginePort, VisualEntity> notification in notifications)
                notification.Key.Post(new InsertSimulationEntity(notification.Value));
        }

        private static void Delete(DeleteSimulationEntity delete)
        {
            VisualEntity entity = delete.Body;
            List<KeyValuePair<SimulationEnginePort, VisualEntity>> notifications = new List<KeyValuePair<SimulationEnginePort, VisualEntity>>();
            lock (_lock)
            {
                if (entity != null && !_entities.Contains(entity) && entity.State.Name != null && _named.ContainsKey(entity.State.Name))
                    entity = _named[entity.State.Name];
                if (entity == null || !_entities.Remove(entity))
                {
                    delete.ResponsePort.Post(Fault.FromCodeSubcodeReason(FaultCodes.Receiver, DsspFaultCodes.UnknownEntry, "No such entity inserted"));
                    return;
                }
                foreach (VisualEntity part in entity.EntityTree())
                {
                    if (part.State.Name == null || !_named.ContainsKey(part.State.Name) || _named[part.State.Name] != part)
                        continue;
                    _named.Remove(part.State.Name);
                    foreach (KeyValuePair<string, SimulationEnginePort> subscription in _subscriptions)
                    {
                        if (subscription.Key == part.State.Name)
                            notifications.Add(new KeyValuePair<SimulationEnginePort, VisualEntity>(subscription.Value, part));
                    }
                }
            }
            if (entity.PhysicsEntity != null)
                _physicsEngine.DeleteEntity(entity.PhysicsEntity);
            entity.Dispose();
            delete.ResponsePort.Post(DefaultDeleteResponseType.Instance);
            foreach (KeyValuePair<SimulationEnginePort, VisualEntity> notification in notifications)
                notification.Key.Post(new DeleteSimulationEntity(notification.Value));
        }

        private static void Subscribe(SubscribeToEntities subscribe)
        {
            SimulationEnginePort target = subscribe.NotificationPort as SimulationEnginePort;
            List<string> names = new List<string>();
            if (subscribe.Body != null)
            {
                foreach (PartnerType partner in subscribe.Body)
                {
                    if (partner != null && partner.Name != null && partner.Name.Name == Partners.Entity && partner.Service != null)
                        names.Add(EntityName(partner.Service));
                }
            }
            if (target == null || names.Count == 0)
            {
                Log("WARNING", "A subscriber without an entity partner (or notification port) is sent no notification");
                subscribe.ResponsePort.Post(Fault.FromCodeSubcodeReason(FaultCodes.Receiver, DsspFaultCodes.OperationFailed, "No entity partner to subscribe to"));
                return;
            }
            List<VisualEntity> inserted = new List<VisualEntity>();
            lock (_lock)
            {
                foreach (string name in names)
                {
                    _subscriptions.Add(new KeyValuePair<string, SimulationEnginePort>(name, target));
                    VisualEntity entity;
                    if (_named.TryGetValue(name, out entity))
                        inserted.Add(entity);
                }
            }
            subscribe.ResponsePort.Post(new SubscribeResponseType());
            foreach (VisualEntity entity in inserted)
                target.Post(new InsertSimulationEntity(entity));
        }

        /// <summary>The entity name of an entity partner's URI: its path, e.g. "My CoroBot:Arm" for "http://localhost/My CoroBot:Arm".</summary>
        private static string EntityName(string uri)
        {
            string path = uri;
            int scheme = uri.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                int slash = uri.IndexOf('/', scheme + 3);
                path = slash >= 0 ? uri.Substring(slash + 1) : string.Empty;
            }
            return Uri.UnescapeDataString(path);
        }

        private static void UpdateEntity(VisualEntity entity, FrameUpdate update)
        {
            try
            {
                entity.Update(update);
            }
            catch (Exception e)
            {
                lock (_lock)
                {
                    if (_failed.Contains(entity))
                        return;
                    _failed.Add(entity);
                }
                Log("ERROR", "Update of entity " + entity.State.Name + " failed (reported once): " + e);
            }
        }

        private static void Log(string level, string message)
        {
            Console.WriteLine("[{0:HH:mm:ss.fff}] {1} simulation engine: {2}", DateTime.Now, level, message);
        }
    }

    /// <summary>The engine as a service of the node, so that services can partner with its contract; its port is
    /// the engine's port.</summary>
    [Contract(Microsoft.Robotics.Simulation.Engine.Proxy.Contract.Identifier)]
    public class SimulationEngineService : DsspServiceBase
    {
        [ServicePort("/simulationengine", AllowMultipleInstances = false)]
        private SimulationEnginePort _mainPort = SimulationEngine.GlobalInstancePort;

        public SimulationEngineService(DsspServiceCreationPort creationPort)
            : base(creationPort)
        {
        }
    }
}

namespace Microsoft.Robotics.Simulation.Engine.Proxy
{
    public sealed class Contract
    {
        public const string Identifier = "http://schemas.microsoft.com/robotics/2006/04/simulationengine.html";
    }
}
