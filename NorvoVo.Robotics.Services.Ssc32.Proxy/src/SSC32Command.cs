/*
 * Base message for the proxy: it holds one command identifier and implements the copy, clone and
 * binary serialization hooks that DSS uses. The derived request and response types override each
 * hook, call this base version first and then handle their own fields, so in their binary form the
 * identifier is always the first four bytes.
 */
using System;

using Microsoft.Dss.Core.Attributes;
using System.Xml.Serialization;

namespace NorvoVo.Robotics.Services.Ssc32.Proxy
{
    /// <summary>
    /// SSC32 Command
    /// </summary>
    [XmlRoot("SSC32Command", Namespace = Contract.Identifier)]
    [DataContract]
    public class SSC32Command : ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        private SSC32CommandID _commandType;

        /// <summary>
        /// CommandType
        /// </summary>
        [DataMember]
        public SSC32CommandID CommandType
        {
            get { return _commandType; }
            set { _commandType = value; }
        }
        /// <summary>
        /// CopyTo
        /// </summary>
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            SSC32Command targetCast = target as SSC32Command;
            // Throws when the target is neither an SSC32Command nor a subclass of it; the message
            // names this instance's runtime type.
            if (targetCast == null) throw (new ArgumentException(string.Format("CopyTo({0}) requires type {0}", GetType().FullName)));
            targetCast.CommandType = CommandType;
        }

        /// <summary>
        /// Clone
        /// </summary>
        public virtual object Clone()
            {
            SSC32Command cloneValue = new SSC32Command();
            cloneValue.CommandType = CommandType;
			return cloneValue;
        }

        /// <summary>
        /// Serialize
        /// </summary>
        public virtual void Serialize(System.IO.BinaryWriter writer)
        {
            // Stored as a four-byte Int32, which Deserialize casts back to the enum.
            writer.Write((Int32)this.CommandType);
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        public virtual object Deserialize(System.IO.BinaryReader reader)
        {
            this.CommandType = (SSC32CommandID)reader.ReadInt32();
            return this;
        }
        }
    }
