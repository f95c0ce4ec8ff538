// Stand-in for the simulation engine's entities (Microsoft.Robotics.Simulation.Engine): the VisualEntity base
// (state, children, physics body, deferred tasks, Initialize/Update/Render) and the entity types the project's
// code constructs, with the type conversions they use. Nothing is rendered: Render does nothing, a camera's captured
// frame is a plain image, and the render settings (meshes, textures, colours, camera and light values) are only held.
// Only the members the code uses.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Robotics.PhysicalModel;
using Microsoft.Robotics.Simulation.Physics;
using Microsoft.Xna.Framework.Graphics;
using xna = Microsoft.Xna.Framework;

namespace Microsoft.Robotics.Simulation.Engine
{
    /// <summary>The time of one frame.</summary>
    public class FrameUpdate
    {
        /// <summary>Seconds since the previous frame.</summary>
        public double ElapsedTime;
    }

    public class MatrixTransforms
    {
    }

    [DataContract]
    public abstract class Entity
    {
    }

    /// <summary>An entity of the simulated world. The engine calls Initialize once when the entity is inserted,
    /// then Update every frame; an entity updates the children inserted into it (InsertEntity).</summary>
    [DataContract]
    public class VisualEntity : Entity
    {
        public enum RenderMode
        {
            Normal
        }

        private readonly List<VisualEntity> _children = new List<VisualEntity>();
        private readonly Port<ITask> _deferredTaskQueue = new Port<ITask>();
        private volatile bool _hasBeenInitialized;
        private PhysicsEngine _physicsEngine;
        private Vector3 _rotationAngles;

        public VisualEntity()
        {
            State = new EntityState();
            MeshScale = new Vector3(1, 1, 1);
        }

        [DataMember] public EntityState State { get; set; }
        [DataMember] public int Flags { get; set; }
        [DataMember] public int ChildCount { get; set; }
        [DataMember] public Joint ParentJoint { get; set; }
        [DataMember] public string ReferenceFrame { get; set; }
        /// <summary>The contract of the service that drives this entity.</summary>
        [DataMember] public string ServiceContract { get; set; }
        [DataMember] public Vector3 MeshScale { get; set; }
        /// <summary>Euler angles of the mesh, in degrees.</summary>
        [DataMember] public Vector3 MeshRotation { get; set; }
        [DataMember] public Vector3 MeshTranslation { get; set; }

        /// <summary>The orientation as Euler angles in degrees (X pitch, Y yaw, Z roll); setting it sets the pose's orientation.</summary>
        public Vector3 RotationAngles
        {
            get { return _rotationAngles; }
            set
            {
                _rotationAngles = value;
                State.Pose.Orientation = UIMath.EulerToQuaternion(TypeConversion.ToXNA(value));
            }
        }

        public VisualEntity Parent { get; set; }

        /// <summary>Why the last Initialize failed; empty when it did not.</summary>
        public string InitError { get; set; }

        public bool HasBeenInitialized
        {
            get { return _hasBeenInitialized; }
            set { _hasBeenInitialized = value; }
        }

        public PhysicsEntity PhysicsEntity { get; set; }

        /// <summary>The physics scene the entity was initialized in (the global one before that).</summary>
        public PhysicsEngine PhysicsEngine
        {
            get { return _physicsEngine ?? PhysicsEngine.GlobalInstance; }
        }

        public xna.BoundingSphere EntityBoundingSphere { get; set; }

        /// <summary>Tasks run on the engine's thread at the entity's next Update.</summary>
        public Port<ITask> DeferredTaskQueue
        {
            get { return _deferredTaskQueue; }
        }

        /// <summary>Makes the entity a child of this one: it is initialized and updated with it.</summary>
        public void InsertEntity(VisualEntity entity)
        {
            entity.Parent = this;
            lock (_children)
            {
                _children.Add(entity);
                ChildCount = _children.Count;
            }
        }

        internal List<VisualEntity> Children
        {
            get { lock (_children) return new List<VisualEntity>(_children); }
        }

        public virtual void Initialize(GraphicsDevice device, PhysicsEngine physicsEngine)
        {
            _physicsEngine = physicsEngine;
            foreach (VisualEntity child in Children)
            {
                if (!child.HasBeenInitialized)
                    child.Initialize(device, physicsEngine);
            }
            HasBeenInitialized = true;
        }

        /// <summary>Runs the deferred tasks, then updates the initialized children.</summary>
        public virtual void Update(FrameUpdate update)
        {
            ITask task;
            while (_deferredTaskQueue.Test(out task))
                task.Run(null);
            foreach (VisualEntity child in Children)
            {
                if (child.HasBeenInitialized)
                    child.Update(update);
            }
        }

        public virtual void Render(RenderMode renderMode, MatrixTransforms transforms, CameraEntity currentCamera)
        {
        }

        public virtual void Dispose()
        {
        }

        public virtual void PreSerialize()
        {
        }

        public virtual void PostDeserialize()
        {
        }

        /// <summary>Entities that belong to this one without being its children (e.g. linked bodies).</summary>
        public virtual List<VisualEntity> GetNonChildEntities()
        {
            return new List<VisualEntity>();
        }

        /// <summary>Builds the entity's physics body from State.PhysicsPrimitives and inserts it into the scene.</summary>
        protected void CreateAndInsertPhysicsEntity(PhysicsEngine physicsEngine)
        {
            _physicsEngine = physicsEngine;
            PhysicsEntity = new PhysicsEntity();
            physicsEngine.InsertEntity(PhysicsEntity);
        }

        /// <summary>Names, in the joints of this entity and the entities that belong to it, the entity each connector holds.</summary>
        protected void PrepareJointsForSerialization()
        {
            foreach (VisualEntity entity in EntityTree())
            {
                if (entity.ParentJoint == null || entity.ParentJoint.State == null || entity.ParentJoint.State.Connectors == null)
                    continue;
                foreach (EntityJointConnector connector in entity.ParentJoint.State.Connectors)
                {
                    VisualEntity connected = connector == null ? null : connector.Entity as VisualEntity;
                    if (connected != null)
                        connector.EntityName = connected.State.Name;
                }
            }
        }

        /// <summary>Collects this entity and those that belong to it, and their joints, by name, and points each
        /// joint connector at the entity of its EntityName.</summary>
        protected void RestoreJointConnectivity(out Dictionary<string, Entity> entities, out Dictionary<string, Joint> joints)
        {
            entities = new Dictionary<string, Entity>();
            joints = new Dictionary<string, Joint>();
            foreach (VisualEntity entity in EntityTree())
            {
                if (entity.State.Name != null)
                    entities[entity.State.Name] = entity;
                if (entity.ParentJoint != null && entity.ParentJoint.State != null && entity.ParentJoint.State.Name != null)
                    joints[entity.ParentJoint.State.Name] = entity.ParentJoint;
            }
            foreach (Joint joint in joints.Values)
            {
                if (joint.State.Connectors == null)
                    continue;
                foreach (EntityJointConnector connector in joint.State.Connectors)
                {
                    Entity connected;
                    if (connector != null && connector.EntityName != null && entities.TryGetValue(connector.EntityName, out connected))
                        connector.Entity = connected;
                }
            }
        }

        /// <summary>This entity, its children and the entities that belong to it, recursively.</summary>
        internal List<VisualEntity> EntityTree()
        {
            List<VisualEntity> tree = new List<VisualEntity>();
            AddTree(this, tree);
            return tree;
        }

        private static void AddTree(VisualEntity entity, List<VisualEntity> tree)
        {
            if (entity == null || tree.Contains(entity))
                return;
            tree.Add(entity);
            foreach (VisualEntity child in entity.Children)
                AddTree(child, tree);
            foreach (VisualEntity other in entity.GetNonChildEntities())
                AddTree(other, tree);
        }
    }

    [DataContract]
    public class CameraEntity : VisualEntity
    {
        private readonly int _viewSizeX;
        private readonly int _viewSizeY;
        private readonly float _viewAngle;

        /// <summary>A camera of viewSizeX by viewSizeY pixels and a field of view of viewAngle degrees.</summary>
        public CameraEntity(int viewSizeX, int viewSizeY, float viewAngle)
        {
            _viewSizeX = viewSizeX;
            _viewSizeY = viewSizeY;
            _viewAngle = viewAngle;
        }

        /// <summary>The near clipping plane, in meters.</summary>
        public float Near { get; set; }
        public bool IsRealTimeCamera { get; set; }

        /// <summary>The view's width and height in pixels.</summary>
        public int ViewSizeX
        {
            get { return _viewSizeX; }
        }

        public int ViewSizeY
        {
            get { return _viewSizeY; }
        }

        /// <summary>Captures the camera's view, encoded in the format; the frame arrives on the port. Nothing is
        /// rendered: the frame is a plain image (grey) of the view's size.</summary>
        public void CaptureScene(ImageFormat format, Port<byte[]> result)
        {
            using (Bitmap frame = new Bitmap(_viewSizeX, _viewSizeY))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(frame))
                    graphics.Clear(Color.Gray);
                frame.Save(stream, format);
                result.Post(stream.ToArray());
            }
        }
    }

    [DataContract]
    public class SkyEntity : VisualEntity
    {
        private readonly string _visualTexture;
        private readonly string _lightingTexture;

        public SkyEntity(string visualTexture, string lightingTexture)
        {
            _visualTexture = visualTexture;
            _lightingTexture = lightingTexture;
        }
    }

    public enum LightSourceEntityType
    {
        Directional
    }

    [DataContract]
    public class LightSourceEntity : VisualEntity
    {
        public LightSourceEntityType Type { get; set; }
        public Vector4 Color { get; set; }
        public Vector3 Direction { get; set; }
    }

    /// <summary>The ground.</summary>
    [DataContract]
    public class HeightFieldEntity : VisualEntity
    {
        private readonly MaterialProperties _material;

        public HeightFieldEntity(string name, string textureFile, MaterialProperties material)
        {
            State.Name = name;
            State.Assets.DefaultTexture = textureFile;
            _material = material;
        }

        public override void Initialize(GraphicsDevice device, PhysicsEngine physicsEngine)
        {
            CreateAndInsertPhysicsEntity(physicsEngine);
            base.Initialize(device, physicsEngine);
        }
    }

    /// <summary>An entity of one shape.</summary>
    [DataContract]
    public class SingleShapeEntity : VisualEntity
    {
        private readonly Shape _shape;

        public SingleShapeEntity(Shape shape, Vector3 initialPosition)
        {
            _shape = shape;
            State.Pose.Position = initialPosition;
        }

        /// <summary>The shape, when it is a box.</summary>
        public BoxShape BoxShape
        {
            get { return _shape as BoxShape; }
        }

        public override void Initialize(GraphicsDevice device, PhysicsEngine physicsEngine)
        {
            if (_shape != null)
                State.PhysicsPrimitives.Add(_shape);
            CreateAndInsertPhysicsEntity(physicsEngine);
            base.Initialize(device, physicsEngine);
        }
    }

    /// <summary>An entity whose body is its mesh, as triangles.</summary>
    [DataContract]
    public class TriangleMeshEnvironmentEntity : VisualEntity
    {
        private readonly Shape _shape;

        public TriangleMeshEnvironmentEntity(Vector3 initialPosition, string mesh, Shape shape)
        {
            State.Pose.Position = initialPosition;
            State.Assets.Mesh = mesh;
            _shape = shape;
        }

        public override void Initialize(GraphicsDevice device, PhysicsEngine physicsEngine)
        {
            if (_shape != null)
                State.PhysicsPrimitives.Add(_shape);
            CreateAndInsertPhysicsEntity(physicsEngine);
            base.Initialize(device, physicsEngine);
        }
    }

    /// <summary>An entity whose body is the convex hull of its mesh.</summary>
    [DataContract]
    public class SimplifiedConvexMeshEnvironmentEntity : VisualEntity
    {
        private readonly Shape _shape;

        public SimplifiedConvexMeshEnvironmentEntity(Vector3 initialPosition, string mesh, Shape shape)
        {
            State.Pose.Position = initialPosition;
            State.Assets.Mesh = mesh;
            _shape = shape;
        }

        public MaterialProperties Material { get; set; }

        public override void Initialize(GraphicsDevice device, PhysicsEngine physicsEngine)
        {
            if (_shape != null)
                State.PhysicsPrimitives.Add(_shape);
            CreateAndInsertPhysicsEntity(physicsEngine);
            base.Initialize(device, physicsEngine);
        }
    }

    /// <summary>Conversions between the physical model's and XNA's vectors and quaternions.</summary>
    public static class TypeConversion
    {
        public static xna.Vector3 ToXNA(Vector3 v)
        {
            return new xna.Vector3(v.X, v.Y, v.Z);
        }

        public static Vector3 FromXNA(xna.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }

        public static Quaternion FromXNA(xna.Quaternion q)
        {
            return new Quaternion(q.X, q.Y, q.Z, q.W);
        }
    }
}
