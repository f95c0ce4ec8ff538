/*
 * Request message that holds a list of channel numbers as an int array after the inherited command
 * identifier. Its copy, clone and binary layout follow the same pattern as
 * SSC32PulseWidthResponse: a separate copy of the array for each instance, then a flag byte, a
 * rank, a length and the elements.
 */
using System;
using System.Collections.Generic;

using Microsoft.Dss.Core.Attributes;
using System.Xml.Serialization;

namespace NorvoVo.Robotics.Services.Ssc32.Proxy
{
    /// <summary>
    /// SSC32QueryPulseWidth
    /// </summary>
    [XmlRoot("SSC32QueryPulseWidth", Namespace = Contract.Identifier)]
    [DataContract]
    public class SSC32QueryPulseWidth : SSC32Command
    {
        private int[] _channels;

        /// <summary>
        /// Channels
        /// </summary>
        [DataMember]
        public int[] Channels
        {
            get { return _channels; }
            set { _channels = value; }
        }
        /// <summary>
        /// CopyTo
        /// </summary>
        public override void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            SSC32QueryPulseWidth targetCast = target as SSC32QueryPulseWidth;
            if (targetCast == null) throw (new ArgumentException(string.Format("CopyTo({0}) requires type {0}", GetType().FullName)));
            // base.CopyTo copies CommandType first; Channels is then copied into a new array, so
            // later edits to either object do not reach the other.
            base.CopyTo(targetCast);
            if(Channels != null)
            {
                targetCast.Channels = new int[Channels.GetLength(0)];
                Channels.CopyTo(targetCast.Channels, 0);
            }
        }

        /// <summary>
        /// Clone
        /// </summary>
        public override object Clone()
            {
            SSC32QueryPulseWidth cloneValue = new SSC32QueryPulseWidth();
            base.CopyTo(cloneValue);
            // A null Channels stays null on the clone, because the new instance starts with no
            // array.
            if(Channels != null)
            {
                cloneValue.Channels = new int[Channels.GetLength(0)];
                Channels.CopyTo(cloneValue.Channels, 0);
            }
			return cloneValue;
        }

        /// <summary>
        /// Serialize
        /// </summary>
        public override void Serialize(System.IO.BinaryWriter writer)
        {
            base.Serialize(writer) ;
            // Example: Channels = {0, 5, 31} writes flag 1, then rank 1, length 3 and the values
            // 0, 5, 31 as Int32s, which is 21 bytes after the command identifier.
            if(Channels == null)
                    writer.Write((byte)0);
                else
                {
                    writer.Write((byte)1);
                    writer.Write(1);
                    writer.Write(Channels.GetLength(0));
                    for(int idx0 = 0; idx0 < Channels.GetLength(0); ++idx0)
                    {
                        writer.Write(this.Channels[idx0]) ;
                    }
                }
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        public override object Deserialize(System.IO.BinaryReader reader)
        {
            // This must run before the Channels block so that the reader sits past the command
            // identifier, in the order Serialize wrote them.
            base.Deserialize(reader) ;
            if(reader.ReadByte() == 0){}
            else
            {
                int arrayRank = reader.ReadInt32();
                int[] arrayDim = new int[arrayRank];
                for(int idx0 = 0; idx0 < arrayRank; ++idx0)
                {
                        arrayDim[idx0] = reader.ReadInt32();
                }
                // The array is sized from the first dimension read above; the flag-0 branch leaves
                // Channels untouched.
                this.Channels = new int[arrayDim[0]];
                for(int idx0 = 0; idx0 < arrayDim[0]; ++idx0)
                {
                        this.Channels[idx0] = reader.ReadInt32() ;
                }
            }
            return this;
        }
        }
    }
