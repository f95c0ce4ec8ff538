// Stand-in for the runtime library's physical model types (Microsoft.Robotics.PhysicalModel and its Proxy twin):
// plain data, the members the project's code uses.
using System;
using System.Xml.Serialization;
using Microsoft.Dss.Core.Attributes;

namespace Microsoft.Robotics.PhysicalModel
{
    [DataContract]
    public struct Vector3
    {
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        [DataMember] public float X;
        [DataMember] public float Y;
        [DataMember] public float Z;
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static float Length(Vector3 v) { return (float)Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z); }
    }

    [DataContract]
    public struct Vector4
    {
        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
        [DataMember] public float X;
        [DataMember] public float Y;
        [DataMember] public float Z;
        [DataMember] public float W;
    }

    [DataContract]
    public struct Quaternion
    {
        public Quaternion(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
        [DataMember] public float X;
        [DataMember] public float Y;
        [DataMember] public float Z;
        [DataMember] public float W;

        /// <summary>The rotation of angle radians about the axis (x, y, z); the axis need not be of unit length.</summary>
        public static Quaternion FromAxisAngle(float x, float y, float z, float angle)
        {
            float length = (float)Math.Sqrt(x * x + y * y + z * z);
            if (length == 0)
                return new Quaternion(0, 0, 0, 1);
            float s = (float)Math.Sin(angle / 2) / length;
            return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(angle / 2));
        }
    }

    [DataContract]
    public struct AxisAngle
    {
        public AxisAngle(Vector3 axis, float angle) { Axis = axis; Angle = angle; }
        [DataMember] public Vector3 Axis;
        [DataMember] public float Angle;
    }

    [DataContract]
    public struct Pose
    {
        public Pose(Vector3 position) { Position = position; Orientation = new Quaternion(0, 0, 0, 1); }
        public Pose(Vector3 position, Quaternion orientation) { Position = position; Orientation = orientation; }
        [DataMember] public Vector3 Position;
        [DataMember] public Quaternion Orientation;
    }

    [DataContract]
    public class JointProperties
    {
        /// <summary>A joint between two entities: two connectors, to be filled in.</summary>
        public JointProperties() { Connectors = new EntityJointConnector[2]; }
        public JointProperties(JointLinearProperties linear, EntityJointConnector[] connectors) { Linear = linear; Connectors = connectors; }
        public JointProperties(JointAngularProperties angular, EntityJointConnector[] connectors) { Angular = angular; Connectors = connectors; }
        [DataMember] public string Name;
        [DataMember] public EntityJointConnector[] Connectors;
        [DataMember] public float MaximumForce;
        [DataMember] public float MaximumTorque;
        [DataMember] public bool EnableCollisions;
        [DataMember] public JointProjectionProperties Projection;
        [DataMember] public JointLinearProperties Linear;
        [DataMember] public JointAngularProperties Angular;
    }

    [DataContract]
    public class Joint
    {
        [DataMember] public JointProperties State;
    }
    /// <summary>One end of a joint: the entity it holds (a simulation entity; typed object here because this
    /// assembly sits below the simulation engine), that entity's name, and where and how the joint meets it.</summary>
    [DataContract]
    public class EntityJointConnector
    {
        public EntityJointConnector() { }
        public EntityJointConnector(object entity, Vector3 jointNormal, Vector3 jointAxis, Vector3 jointConnectPoint)
        {
            Entity = entity;
            JointNormal = jointNormal;
            JointAxis = jointAxis;
            JointConnectPoint = jointConnectPoint;
        }
        [XmlIgnore] public object Entity;
        [DataMember] public string EntityName;
        [DataMember] public Vector3 JointNormal;
        [DataMember] public Vector3 JointAxis;
        [DataMember] public Vector3 JointConnectPoint;
    }

    public enum JointDOFMode
    {
        Locked,
        Free
    }

    public enum JointDriveMode
    {
        Position
    }

    public enum JointProjectionMode
    {
        PointMinimumDistance,
        Linear
    }

    [DataContract]
    public class SpringProperties
    {
        public SpringProperties() { }
        public SpringProperties(float springCoefficient, float damperCoefficient, float equilibriumPosition)
        {
            SpringCoefficient = springCoefficient;
            DamperCoefficient = damperCoefficient;
            EquilibriumPosition = equilibriumPosition;
        }
        [DataMember] public float SpringCoefficient;
        [DataMember] public float DamperCoefficient;
        [DataMember] public float EquilibriumPosition;
    }

    [DataContract]
    public class JointDriveProperties
    {
        public JointDriveProperties() { }
        public JointDriveProperties(JointDriveMode mode, SpringProperties spring, float forceLimit)
        {
            Mode = mode;
            Spring = spring;
            ForceLimit = forceLimit;
        }
        [DataMember] public JointDriveMode Mode;
        [DataMember] public SpringProperties Spring;
        [DataMember] public float ForceLimit;
    }

    [DataContract]
    public class JointLimitProperties
    {
        [DataMember] public float LimitThreshold;
        [DataMember] public float Restitution;
        [DataMember] public SpringProperties Spring;
    }

    /// <summary>Motion along the joint's axes; DriveTargetPosition and DriveTargetVelocity are the drive targets.</summary>
    [DataContract]
    public class JointLinearProperties
    {
        [DataMember] public JointDOFMode XMotionMode;
        [DataMember] public JointDOFMode YMotionMode;
        [DataMember] public JointDOFMode ZMotionMode;
        [DataMember] public JointDriveProperties XDrive;
        [DataMember] public JointDriveProperties YDrive;
        [DataMember] public JointDriveProperties ZDrive;
        [DataMember] public JointLimitProperties MotionLimit;
        [DataMember] public Vector3 DriveTargetPosition;
        [DataMember] public Vector3 DriveTargetVelocity;
    }

    /// <summary>Rotation about the joint's axes; DriveTargetOrientation and DriveTargetVelocity are the drive targets.</summary>
    [DataContract]
    public class JointAngularProperties
    {
        [DataMember] public JointDOFMode Swing1Mode;
        [DataMember] public JointDOFMode Swing2Mode;
        [DataMember] public JointDOFMode TwistMode;
        [DataMember] public JointLimitProperties Swing1Limit;
        [DataMember] public JointLimitProperties Swing2Limit;
        [DataMember] public JointLimitProperties UpperTwistLimit;
        [DataMember] public JointLimitProperties LowerTwistLimit;
        [DataMember] public JointDriveProperties SwingDrive;
        [DataMember] public JointDriveProperties TwistDrive;
        [DataMember] public JointDriveProperties SlerpDrive;
        [DataMember] public Quaternion DriveTargetOrientation = new Quaternion(0, 0, 0, 1);
        [DataMember] public Vector3 DriveTargetVelocity;
        [DataMember] public float GearRatio;
    }

    [DataContract]
    public class JointProjectionProperties
    {
        [DataMember] public JointProjectionMode ProjectionMode;
        [DataMember] public float ProjectionDistanceThreshold;
        [DataMember] public float ProjectionAngleThreshold;
    }
}

namespace Microsoft.Robotics.PhysicalModel.Proxy
{
    [DataContract]
    public partial struct Vector3
    {
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        [DataMember] public float X;
        [DataMember] public float Y;
        [DataMember] public float Z;
    }

    [DataContract]
    public struct Vector4
    {
        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
        [DataMember] public float X;
        [DataMember] public float Y;
        [DataMember] public float Z;
        [DataMember] public float W;
    }

    [DataContract]
    public struct Quaternion
    {
        public Quaternion(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
        [DataMember] public float X;
        [DataMember] public float Y;
        [DataMember] public float Z;
        [DataMember] public float W;
    }

    [DataContract]
    public struct AxisAngle
    {
        public AxisAngle(Vector3 axis, float angle) { Axis = axis; Angle = angle; }
        [DataMember] public Vector3 Axis;
        [DataMember] public float Angle;
    }

    [DataContract]
    public partial struct Pose
    {
        public Pose(Vector3 position) { Position = position; Orientation = new Quaternion(0, 0, 0, 1); }
        public Pose(Vector3 position, Quaternion orientation) { Position = position; Orientation = orientation; }
        [DataMember] public Vector3 Position;
        [DataMember] public Quaternion Orientation;
    }

    [DataContract]
    public class JointProperties
    {
        [DataMember] public string Name;
        [DataMember] public EntityJointConnector[] Connectors;
        [DataMember] public float MaximumForce;
        [DataMember] public float MaximumTorque;
        [DataMember] public bool EnableCollisions;
        [DataMember] public JointProjectionProperties Projection;
        [DataMember] public JointLinearProperties Linear;
        [DataMember] public JointAngularProperties Angular;
    }

    [DataContract]
    public class Joint
    {
        [DataMember] public JointProperties State;
    }
    // The joint enumerations (JointDOFMode, JointDriveMode, JointProjectionMode) are the ones of the enclosing
    // namespace, shared by both sides, as the transforms assign them across directly.

    [DataContract]
    public class EntityJointConnector
    {
        [DataMember] public string EntityName;
        [DataMember] public Vector3 JointNormal;
        [DataMember] public Vector3 JointAxis;
        [DataMember] public Vector3 JointConnectPoint;
    }

    [DataContract]
    public class SpringProperties
    {
        [DataMember] public float SpringCoefficient;
        [DataMember] public float DamperCoefficient;
        [DataMember] public float EquilibriumPosition;
    }

    [DataContract]
    public class JointDriveProperties
    {
        [DataMember] public JointDriveMode Mode;
        [DataMember] public SpringProperties Spring;
        [DataMember] public float ForceLimit;
    }

    [DataContract]
    public class JointLimitProperties
    {
        [DataMember] public float LimitThreshold;
        [DataMember] public float Restitution;
        [DataMember] public SpringProperties Spring;
    }

    [DataContract]
    public class JointLinearProperties
    {
        [DataMember] public JointDOFMode XMotionMode;
        [DataMember] public JointDOFMode YMotionMode;
        [DataMember] public JointDOFMode ZMotionMode;
        [DataMember] public JointDriveProperties XDrive;
        [DataMember] public JointDriveProperties YDrive;
        [DataMember] public JointDriveProperties ZDrive;
        [DataMember] public JointLimitProperties MotionLimit;
        [DataMember] public Vector3 DriveTargetPosition;
        [DataMember] public Vector3 DriveTargetVelocity;
    }

    [DataContract]
    public class JointAngularProperties
    {
        [DataMember] public JointDOFMode Swing1Mode;
        [DataMember] public JointDOFMode Swing2Mode;
        [DataMember] public JointDOFMode TwistMode;
        [DataMember] public JointLimitProperties Swing1Limit;
        [DataMember] public JointLimitProperties Swing2Limit;
        [DataMember] public JointLimitProperties UpperTwistLimit;
        [DataMember] public JointLimitProperties LowerTwistLimit;
        [DataMember] public JointDriveProperties SwingDrive;
        [DataMember] public JointDriveProperties TwistDrive;
        [DataMember] public JointDriveProperties SlerpDrive;
        [DataMember] public Quaternion DriveTargetOrientation;
        [DataMember] public Vector3 DriveTargetVelocity;
        [DataMember] public float GearRatio;
    }

    [DataContract]
    public class JointProjectionProperties
    {
        [DataMember] public JointProjectionMode ProjectionMode;
        [DataMember] public float ProjectionDistanceThreshold;
        [DataMember] public float ProjectionAngleThreshold;
    }
}
