// Stand-in for the XNA Framework types that the simulation engine exposes (Microsoft.Xna.Framework and its
// Graphics and Input namespaces): plain math values and an empty graphics device, as nothing is rendered.
using System;

namespace Microsoft.Xna.Framework
{
    public struct Vector3
    {
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        public float X;
        public float Y;
        public float Z;
        public static Vector3 Zero { get { return new Vector3(); } }
    }

    public struct Quaternion
    {
        public Quaternion(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
        public float X;
        public float Y;
        public float Z;
        public float W;

        /// <summary>The rotation of angle radians about the axis (a unit vector).</summary>
        public static Quaternion CreateFromAxisAngle(Vector3 axis, float angle)
        {
            float s = (float)Math.Sin(angle / 2);
            return new Quaternion(axis.X * s, axis.Y * s, axis.Z * s, (float)Math.Cos(angle / 2));
        }
    }

    public struct BoundingSphere
    {
        public BoundingSphere(Vector3 center, float radius) { Center = center; Radius = radius; }
        public Vector3 Center;
        public float Radius;
    }

    public static class MathHelper
    {
        public static float ToRadians(float degrees) { return (float)(degrees * Math.PI / 180.0); }
        public static float ToDegrees(float radians) { return (float)(radians * 180.0 / Math.PI); }
    }
}

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>The device entities are initialized with; the stand-in draws nothing, so it holds nothing.</summary>
    public class GraphicsDevice
    {
    }
}

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>Placeholder: the framework's namespace, imported by files that use none of its types.</summary>
    public static class Namespace { }
}
