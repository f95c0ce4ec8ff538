// Stand-in for the runtime library's proxy Vector3 (Microsoft.Robotics.PhysicalModel.Proxy) as a DSS-serializable
// type: the simulation's proxy types (CoroBotSim's InsertRobotRequest) write and read it in their binary form.
using System;
using System.IO;
using Microsoft.Dss.Core;

namespace Microsoft.Robotics.PhysicalModel.Proxy
{
    public partial struct Vector3 : IDssSerializable
    {
        /// <summary>A value type is copied by assignment; there is no target to copy into.</summary>
        void IDssSerializable.CopyTo(IDssSerializable target)
        {
            throw new NotSupportedException("Vector3 is copied by assignment");
        }

        object IDssSerializable.Clone()
        {
            return this;
        }

        void IDssSerializable.Serialize(BinaryWriter writer)
        {
            writer.Write(X);
            writer.Write(Y);
            writer.Write(Z);
        }

        object IDssSerializable.Deserialize(BinaryReader reader)
        {
            return new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
        }
    }
}
