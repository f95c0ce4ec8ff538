/*
 * Intermediate response type with no fields of its own: each override checks for or creates an
 * SSC32ResponseType and otherwise defers to SSC32Command, so its binary form is just the four-byte
 * command identifier. SSC32PulseWidthResponse builds on it.
 */
using System;
using System.Collections.Generic;

using Microsoft.Dss.Core.Attributes;
using System.Xml.Serialization;

namespace NorvoVo.Robotics.Services.Ssc32.Proxy
{
    /// <summary>
    /// SSC32ResponseType
    /// </summary>
    [XmlRoot("SSC32ResponseType", Namespace = Contract.Identifier)]
    [DataContract]
    public class SSC32ResponseType : SSC32Command
    {
        /// <summary>
        /// CopyTo
        /// </summary>
        public override void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            // The cast also accepts subclasses such as SSC32PulseWidthResponse, which send their
            // base copy through here.
            SSC32ResponseType targetCast = target as SSC32ResponseType;
            if (targetCast == null) throw (new ArgumentException(string.Format("CopyTo({0}) requires type {0}", GetType().FullName)));
            base.CopyTo(targetCast);
        }

        /// <summary>
        /// Clone
        /// </summary>
        public override object Clone()
            {
            // Clone is overridden here so that the copy has this runtime type rather than plain
            // SSC32Command.
            SSC32ResponseType cloneValue = new SSC32ResponseType();
            base.CopyTo(cloneValue);
			return cloneValue;
        }

        /// <summary>
        /// Serialize
        /// </summary>
        public override void Serialize(System.IO.BinaryWriter writer)
        {
            base.Serialize(writer) ;
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        public override object Deserialize(System.IO.BinaryReader reader)
        {
            base.Deserialize(reader) ;
            return this;
        }
        }
    }
