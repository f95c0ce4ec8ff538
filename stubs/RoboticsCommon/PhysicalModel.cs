// Stand-in for the runtime library's physical model types (Microsoft.Robotics.PhysicalModel and its Proxy twin):
// plain data, the members the project's code uses.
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
        [DataMember] public string Name;
    }

    [DataContract]
    public class Joint
    {
        [DataMember] public JointProperties State;
    }
}

namespace Microsoft.Robotics.PhysicalModel.Proxy
{
    [DataContract]
    public struct Vector3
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
        [DataMember] public string Name;
    }

    [DataContract]
    public class Joint
    {
        [DataMember] public JointProperties State;
    }
}
