// Stand-in for the 2008 DSS runtime's binary serialization helpers (Microsoft.Dss.Services.Serializer) that the
// simulation's generated proxy types call in their Serialize/Deserialize: dates as ticks, other values as XML text.
// Only the members the project's code uses.
using System;
using System.IO;
using System.Xml.Serialization;

namespace Microsoft.Dss.Services.Serializer
{
    public static class BinarySerializationHelper
    {
        public static void SerializeDateTime(DateTime value, BinaryWriter writer)
        {
            writer.Write(value.ToBinary());
        }

        public static DateTime DeserializeDateTime(BinaryReader reader)
        {
            return DateTime.FromBinary(reader.ReadInt64());
        }

        /// <summary>Writes the value as its XML text.</summary>
        public static void SerializeAsXml(BinaryWriter writer, object value)
        {
            StringWriter xml = new StringWriter();
            new XmlSerializer(value.GetType()).Serialize(xml, value);
            writer.Write(xml.ToString());
        }

        /// <summary>Reads a value of the type that SerializeAsXml wrote.</summary>
        public static object DeserializeXml(BinaryReader reader, Type type)
        {
            return new XmlSerializer(type).Deserialize(new StringReader(reader.ReadString()));
        }
    }
}
