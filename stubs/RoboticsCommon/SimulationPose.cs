// Stand-in for the runtime library's proxy Pose (Microsoft.Robotics.PhysicalModel.Proxy) as a DSS-serializable type:
// the simulation's proxy types (SimulatedIR's IRState) write and read it in their binary form.
using System;
using System.IO;
using Microsoft.Dss.Core;

namespace Microsoft.Robotics.PhysicalModel.Proxy
{
    public partial struct Pose : IDssSerializable
    {
        /// <summary>A value type is copied by assignment; there is no target to copy into.</summary>
        void IDssSerializable.CopyTo(IDssSerializable target)
        {
            throw new NotSupportedException("Pose is copied by assignment");
        }

        object IDssSerializable.Clone()
        {
            return this;
        }

        void IDssSerializable.Serialize(BinaryWriter writer)
        {
            ((IDssSerializable)Position).Serialize(writer);
            writer.Write(Orientation.X);
            writer.Write(Orientation.Y);
            writer.Write(Orientation.Z);
            writer.Write(Orientation.W);
        }

        object IDssSerializable.Deserialize(BinaryReader reader)
        {
            Vector3 position = (Vector3)((IDssSerializable)new Vector3()).Deserialize(reader);
            return new Pose(position, new Quaternion(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
        }
    }
}
