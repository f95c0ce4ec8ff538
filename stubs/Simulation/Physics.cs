// Stand-in for the simulation engine's physics (Microsoft.Robotics.Simulation.Physics): shapes and their
// properties, materials, physics entities and joints, raycasts and the angle helpers. Nothing is integrated: a
// physics object holds what the code sets on it (wheel axle speed and motor torque, joint drive targets, flags),
// and a raycast from an inserted entity (an IR sensor) hits the nearest obstacle in front of it at the distance the
// device-state file gives for it by name, "obstacle.<entity name> = <metres>" (stubs/Phidgets/DeviceState.cs), or
// nothing. Only the members the project's code uses.
using System;
using System.Collections.Generic;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Robotics.PhysicalModel;
using Microsoft.Robotics.Simulation.Engine;
using xna = Microsoft.Xna.Framework;

namespace Microsoft.Robotics.Simulation.Physics
{
    [Flags]
    public enum EntitySimulationModifiers
    {
        None = 0,
        Kinematic = 1
    }

    public enum CoefficientsCombineMode
    {
        Average,
        Multiply
    }

    /// <summary>The kind of a shape.</summary>
    public enum Shapes
    {
        Box,
        Sphere,
        Wheel
    }

    [Flags]
    public enum WheelShapeBehavior
    {
        SteerableWheel = 1
    }

    [DataContract]
    public class MassDensity
    {
        [DataMember] public float Mass;
        [DataMember] public Vector3 InertiaTensor;
        [DataMember] public Pose CenterOfMass = new Pose(new Vector3());
        [DataMember] public float Density;
        [DataMember] public float LinearDamping;
        [DataMember] public float AngularDamping;
    }

    [DataContract]
    public class MaterialOpticalProperties
    {
        [DataMember] public float WaveLength;
        [DataMember] public float DiffuseReflectance;
        [DataMember] public float SpecularReflectance;
        [DataMember] public float Transmittance;
    }

    [DataContract]
    public class MaterialAdvancedProperties
    {
        [DataMember] public float AnisotropicStaticFriction;
        [DataMember] public float AnisotropicDynamicFriction;
        [DataMember] public Vector3 AnisotropyDirection;
        [DataMember] public SpringProperties Spring;
        [DataMember] public CoefficientsCombineMode RestitutionCombineMode;
        [DataMember] public CoefficientsCombineMode FrictionCombineMode;
        [DataMember] public List<MaterialOpticalProperties> Optical;
    }

    [DataContract]
    public class MaterialProperties
    {
        public MaterialProperties() { }
        public MaterialProperties(string name, float restitution, float dynamicFriction, float staticFriction)
        {
            Name = name;
            Restitution = restitution;
            DynamicFriction = dynamicFriction;
            StaticFriction = staticFriction;
        }
        [DataMember] public string Name;
        [DataMember] public float Restitution;
        [DataMember] public float DynamicFriction;
        [DataMember] public float StaticFriction;
        [DataMember] public int MaterialIndex;
        [DataMember] public MaterialAdvancedProperties Advanced;
    }

    [DataContract]
    public class ShapeAdvancedProperties
    {
        [DataMember] public Vector3 MassSpaceIntertiaTensor;
        [DataMember] public float LinearDamping;
        [DataMember] public float AngularDamping;
        [DataMember] public float PhysicsCalculationPasses;
        [DataMember] public bool IsTrigger;
    }

    [DataContract]
    public class ContactNotificationFilter
    {
        /// <summary>The contact stages (a bit set) that are reported.</summary>
        [DataMember] public int Stages;
        [DataMember] public float NormalForceThreshold;
        [DataMember] public float FrictionForceThreshold;
    }

    /// <summary>What every shape has: name, kind, size, material, mass, pose in its entity and colour.</summary>
    [DataContract]
    public class ShapeProperties
    {
        protected ShapeProperties(Shapes shapeId, string name, float mass, Pose localPose)
        {
            ShapeId = shapeId;
            Name = name;
            MassDensity.Mass = mass;
            LocalPose = localPose;
        }
        [DataMember] public string Name;
        [DataMember] public Shapes ShapeId;
        [DataMember] public Vector3 Dimensions;
        [DataMember] public float Radius;
        [DataMember] public MaterialProperties Material;
        [DataMember] public MassDensity MassDensity = new MassDensity();
        [DataMember] public ShapeAdvancedProperties Advanced;
        [DataMember] public Pose LocalPose;
        [DataMember] public string TextureFileName;
        [DataMember] public Vector4 DiffuseColor;
        [DataMember] public bool EnableContactNotifications;
        [DataMember] public ContactNotificationFilter ContactFilter;
    }

    [DataContract]
    public class BoxShapeProperties : ShapeProperties
    {
        public BoxShapeProperties() : this(null, 0, new Pose(new Vector3()), new Vector3()) { }
        public BoxShapeProperties(float mass, Pose localPose, Vector3 dimensions) : this(null, mass, localPose, dimensions) { }
        public BoxShapeProperties(string name, float mass, Pose localPose, Vector3 dimensions)
            : base(Shapes.Box, name, mass, localPose)
        {
            Dimensions = dimensions;
        }
    }

    [DataContract]
    public class SphereShapeProperties : ShapeProperties
    {
        public SphereShapeProperties() : base(Shapes.Sphere, null, 0, new Pose(new Vector3())) { }
    }

    [DataContract]
    public class TireForceFunctionDescription
    {
        [DataMember] public float AsymptoteSlip;
        [DataMember] public float AsymptoteValue;
        [DataMember] public float ExtremumSlip;
        [DataMember] public float ExtremumValue;
        [DataMember] public float StiffnessFactor;
    }

    [DataContract]
    public class WheelShapeProperties : ShapeProperties
    {
        public WheelShapeProperties(string name, float mass, float radius)
            : base(Shapes.Wheel, name, mass, new Pose(new Vector3()))
        {
            Radius = radius;
        }
        [DataMember] public WheelShapeBehavior Flags;
        [DataMember] public float InnerRadius;
        [DataMember] public TireForceFunctionDescription TireLateralForceFunction;
    }

    /// <summary>A physics shape: its properties are its State.</summary>
    [DataContract]
    public class Shape
    {
        [DataMember] public ShapeProperties State;
    }

    [DataContract]
    public class BoxShape : Shape
    {
        public BoxShape() : this(new BoxShapeProperties()) { }
        public BoxShape(BoxShapeProperties properties) { State = properties; }
        public BoxShapeProperties BoxState
        {
            get { return (BoxShapeProperties)State; }
            set { State = value; }
        }
    }

    [DataContract]
    public class SphereShape : Shape
    {
        public SphereShape() { State = new SphereShapeProperties(); }
        public SphereShapeProperties SphereState
        {
            get { return (SphereShapeProperties)State; }
            set { State = value; }
        }
    }

    /// <summary>A wheel: holds the axle speed (radians per second; negative rolls the wheel forward) and the
    /// motor torque set on it. Nothing turns it.</summary>
    [DataContract]
    public class WheelShape : Shape
    {
        public WheelShape(WheelShapeProperties properties) { State = properties; }
        public float AxleSpeed { get; set; }
        public float MotorTorque { get; set; }
    }

    /// <summary>An entity's body in the physics scene: holds the settings made on it.</summary>
    public class PhysicsEntity
    {
        internal PhysicsEntity()
        {
        }
        public int SolverIterationCount { get; set; }
        public bool IsKinematic { get; set; }

        /// <summary>Copies the simulated pose and motion into the entity state; nothing moves here, so nothing changes.</summary>
        public void UpdateState(bool updateEntityState)
        {
        }
    }

    /// <summary>A joint in the physics scene: its State holds the drive targets set on it.</summary>
    public class PhysicsJoint : Joint
    {
        public static PhysicsJoint Create(JointProperties properties)
        {
            PhysicsJoint joint = new PhysicsJoint();
            joint.State = properties;
            return joint;
        }

        public void SetLinearDrivePosition(Vector3 position)
        {
            State.Linear.DriveTargetPosition = position;
        }

        public void SetAngularDriveOrientation(Quaternion orientation)
        {
            State.Angular.DriveTargetOrientation = orientation;
        }

        public void SetAngularDriveVelocity(Vector3 velocity)
        {
            State.Angular.DriveTargetVelocity = velocity;
        }
    }

    [DataContract]
    public class RaycastProperties
    {
        /// <summary>The sweep, in degrees about the origin's up axis, and the range in meters.</summary>
        [DataMember] public float StartAngle;
        [DataMember] public float EndAngle;
        [DataMember] public float AngleIncrement;
        [DataMember] public float Range;
        [DataMember] public Pose OriginPose;
    }

    [DataContract]
    public class RaycastImpactPoint
    {
        /// <summary>Where the ray hit (X, Y, Z) and at what distance (W).</summary>
        [DataMember] public Vector4 Position;
    }

    [DataContract]
    public class RaycastResult
    {
        [DataMember] public List<RaycastImpactPoint> ImpactPoints = new List<RaycastImpactPoint>();
    }

    /// <summary>The physics scene: the entities and joints inserted into it. One exists while the simulation
    /// engine runs.</summary>
    public class PhysicsEngine
    {
        private static PhysicsEngine _globalInstance;
        private readonly object _lock = new object();
        private readonly List<PhysicsEntity> _entities = new List<PhysicsEntity>();
        private readonly List<PhysicsJoint> _joints = new List<PhysicsJoint>();

        internal PhysicsEngine()
        {
        }

        /// <summary>The scene of the simulation engine; asking for it starts the engine.</summary>
        public static PhysicsEngine GlobalInstance
        {
            get
            {
                SimulationEngine.Start();
                return _globalInstance;
            }
            internal set { _globalInstance = value; }
        }

        /// <summary>The speed below which a contact does not bounce; held only.</summary>
        public float BounceThreshold { get; set; }

        internal void InsertEntity(PhysicsEntity entity)
        {
            lock (_lock)
                _entities.Add(entity);
        }

        public void DeleteEntity(PhysicsEntity entity)
        {
            lock (_lock)
                _entities.Remove(entity);
        }

        /// <summary>Adds the joint; each connector that holds an entity is given that entity's name.</summary>
        public void InsertJoint(PhysicsJoint joint)
        {
            if (joint == null)
                throw new ArgumentNullException("joint");
            if (joint.State.Connectors != null)
            {
                foreach (EntityJointConnector connector in joint.State.Connectors)
                {
                    VisualEntity entity = connector == null ? null : connector.Entity as VisualEntity;
                    if (entity != null)
                        connector.EntityName = entity.State.Name;
                }
            }
            lock (_lock)
                _joints.Add(joint);
        }

        /// <summary>Casts the rays the properties describe; the result arrives on the port. It has one impact point, at the
        /// distance of the nearest obstacle in front of the inserted entity at the rays' origin (its pose's position), as
        /// the device-state file gives it ("obstacle.<entity name> = <metres>"), when that is within the range; else none.</summary>
        public Port<RaycastResult> Raycast2D(RaycastProperties properties)
        {
            RaycastResult cast = new RaycastResult();
            float distance = -1;
            foreach (VisualEntity entity in SimulationEngine.NamedEntities())
            {
                if (distance < 0 && SamePosition(entity.State.Pose.Position, properties.OriginPose.Position))
                    distance = (float)Phidgets.DeviceState.Get("obstacle." + entity.State.Name, -1);
            }
            if (distance >= 0 && distance <= properties.Range)
            {
                // The hit lies ahead of the origin (its -Z axis, turned by its orientation).
                Vector3 ahead = Rotate(properties.OriginPose.Orientation, new Vector3(0, 0, -1));
                RaycastImpactPoint impact = new RaycastImpactPoint();
                impact.Position = new Vector4(properties.OriginPose.Position.X + ahead.X * distance,
                    properties.OriginPose.Position.Y + ahead.Y * distance, properties.OriginPose.Position.Z + ahead.Z * distance, distance);
                cast.ImpactPoints.Add(impact);
            }
            Port<RaycastResult> result = new Port<RaycastResult>();
            result.Post(cast);
            return result;
        }

        private static bool SamePosition(Vector3 a, Vector3 b)
        {
            return Vector3.Length(a - b) < 1e-5f;
        }

        private static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            // v + 2w (q x v) + 2 q x (q x v)
            Vector3 t = new Vector3(2 * (q.Y * v.Z - q.Z * v.Y), 2 * (q.Z * v.X - q.X * v.Z), 2 * (q.X * v.Y - q.Y * v.X));
            return new Vector3(v.X + q.W * t.X + (q.Y * t.Z - q.Z * t.Y), v.Y + q.W * t.Y + (q.Z * t.X - q.X * t.Z), v.Z + q.W * t.Z + (q.X * t.Y - q.Y * t.X));
        }
    }

    /// <summary>Conversions between orientations and Euler angles in degrees: X pitch, Y yaw (about the up
    /// axis), Z roll, applied roll first, then pitch, then yaw.</summary>
    public static class UIMath
    {
        public static Quaternion EulerToQuaternion(xna.Vector3 degrees)
        {
            double pitch = xna.MathHelper.ToRadians(degrees.X) / 2;
            double yaw = xna.MathHelper.ToRadians(degrees.Y) / 2;
            double roll = xna.MathHelper.ToRadians(degrees.Z) / 2;
            double cp = Math.Cos(pitch), sp = Math.Sin(pitch);
            double cy = Math.Cos(yaw), sy = Math.Sin(yaw);
            double cr = Math.Cos(roll), sr = Math.Sin(roll);
            return new Quaternion(
                (float)(cy * sp * cr + sy * cp * sr),
                (float)(sy * cp * cr - cy * sp * sr),
                (float)(cy * cp * sr - sy * sp * cr),
                (float)(cy * cp * cr + sy * sp * sr));
        }

        public static xna.Vector3 QuaternionToEuler(Quaternion q)
        {
            double sinPitch = 2 * (q.W * q.X - q.Y * q.Z);
            double pitch = Math.Asin(Math.Max(-1, Math.Min(1, sinPitch)));
            double yaw = Math.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
            double roll = Math.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
            return new xna.Vector3(
                xna.MathHelper.ToDegrees((float)pitch),
                xna.MathHelper.ToDegrees((float)yaw),
                xna.MathHelper.ToDegrees((float)roll));
        }
    }
}

namespace Microsoft.Robotics.Simulation.Physics.Proxy
{
    using Microsoft.Robotics.PhysicalModel.Proxy;

    // The enumerations (CoefficientsCombineMode, Shapes) are the ones of the enclosing namespace, shared by both
    // sides, as the transforms assign them across directly.

    [DataContract]
    public class MassDensity
    {
        [DataMember] public float Mass;
        [DataMember] public Vector3 InertiaTensor;
        [DataMember] public Pose CenterOfMass;
        [DataMember] public float Density;
        [DataMember] public float LinearDamping;
        [DataMember] public float AngularDamping;
    }

    [DataContract]
    public class MaterialOpticalProperties
    {
        [DataMember] public float WaveLength;
        [DataMember] public float DiffuseReflectance;
        [DataMember] public float SpecularReflectance;
        [DataMember] public float Transmittance;
    }

    [DataContract]
    public class MaterialAdvancedProperties
    {
        [DataMember] public float AnisotropicStaticFriction;
        [DataMember] public float AnisotropicDynamicFriction;
        [DataMember] public Vector3 AnisotropyDirection;
        [DataMember] public SpringProperties Spring;
        [DataMember] public CoefficientsCombineMode RestitutionCombineMode;
        [DataMember] public CoefficientsCombineMode FrictionCombineMode;
        [DataMember] public List<MaterialOpticalProperties> Optical;
    }

    [DataContract]
    public class MaterialProperties
    {
        [DataMember] public string Name;
        [DataMember] public float Restitution;
        [DataMember] public float DynamicFriction;
        [DataMember] public float StaticFriction;
        [DataMember] public int MaterialIndex;
        [DataMember] public MaterialAdvancedProperties Advanced;
    }

    [DataContract]
    public class ShapeAdvancedProperties
    {
        [DataMember] public Vector3 MassSpaceIntertiaTensor;
        [DataMember] public float LinearDamping;
        [DataMember] public float AngularDamping;
        [DataMember] public float PhysicsCalculationPasses;
        [DataMember] public bool IsTrigger;
    }

    [DataContract]
    public class ContactNotificationFilter
    {
        [DataMember] public int Stages;
        [DataMember] public float NormalForceThreshold;
        [DataMember] public float FrictionForceThreshold;
    }

    [DataContract]
    public class ShapeProperties
    {
        [DataMember] public string Name;
        [DataMember] public Shapes ShapeId;
        [DataMember] public Vector3 Dimensions;
        [DataMember] public float Radius;
        [DataMember] public MaterialProperties Material;
        [DataMember] public MassDensity MassDensity;
        [DataMember] public ShapeAdvancedProperties Advanced;
        [DataMember] public Pose LocalPose;
        [DataMember] public string TextureFileName;
        [DataMember] public Vector4 DiffuseColor;
        [DataMember] public bool EnableContactNotifications;
        [DataMember] public ContactNotificationFilter ContactFilter;
    }

    [DataContract]
    public class BoxShapeProperties : ShapeProperties
    {
    }

    [DataContract]
    public class SphereShapeProperties : ShapeProperties
    {
    }

    [DataContract]
    public class BoxShape
    {
        [DataMember] public BoxShapeProperties BoxState;
    }

    [DataContract]
    public class SphereShape
    {
        [DataMember] public SphereShapeProperties SphereState;
    }
}
