/*
 * Response message that carries an array of pulse widths on top of the inherited command
 * identifier. CopyTo and Clone give the target its own copy of the array. Serialize writes the
 * array as a presence flag, a rank, a length and the elements, and Deserialize reads them back in
 * that same order.
 */
using System;
using System.Collections.Generic;

using Microsoft.Dss.Core.Attributes;
using System.Xml.Serialization;

namespace NorvoVo.Robotics.Services.Ssc32.Proxy
{
    /// <summary>
    /// SSC32PulseWidthResponse
    /// </summary>
    [XmlRoot("SSC32PulseWidthResponse", Namespace = Contract.Identifier)]
    [DataContract]
    public class SSC32PulseWidthResponse : SSC32ResponseType
    {
        private int[] _pulseWidths;

        /// <summary>
        /// PulseWidths
        /// </summary>
        [DataMember]
        public int[] PulseWidths
        {
            get { return _pulseWidths; }
            set { _pulseWidths = value; }
        }
        /// <summary>
        /// CopyTo
        /// </summary>
        public override void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            SSC32PulseWidthResponse targetCast = target as SSC32PulseWidthResponse;
            if (targetCast == null) throw (new ArgumentException(string.Format("CopyTo({0}) requires type {0}", GetType().FullName)));
            base.CopyTo(targetCast);
            // When PulseWidths is null, the target's existing array is left as it was rather than
            // cleared.
            if(PulseWidths != null)
            {
                targetCast.PulseWidths = new int[PulseWidths.GetLength(0)];
                PulseWidths.CopyTo(targetCast.PulseWidths, 0);
            }
        }

        /// <summary>
        /// Clone
        /// </summary>
        public override object Clone()
            {
            SSC32PulseWidthResponse cloneValue = new SSC32PulseWidthResponse();
            // base.CopyTo runs through SSC32ResponseType and then SSC32Command, so the clone gets
            // the same CommandType.
            base.CopyTo(cloneValue);
            if(PulseWidths != null)
            {
                cloneValue.PulseWidths = new int[PulseWidths.GetLength(0)];
                PulseWidths.CopyTo(cloneValue.PulseWidths, 0);
            }
			return cloneValue;
        }

        /// <summary>
        /// Serialize
        /// </summary>
        public override void Serialize(System.IO.BinaryWriter writer)
        {
            base.Serialize(writer) ;
            // Example: PulseWidths = {1500, 1600} writes flag 1, rank 1, length 2 and the two
            // values, which is 17 bytes after the 4-byte command identifier; null writes only the
            // flag byte 0.
            if(PulseWidths == null)
                    writer.Write((byte)0);
                else
                {
                    writer.Write((byte)1);
                    // This 1 is the rank count that Deserialize reads back as arrayRank.
                    writer.Write(1);
                    writer.Write(PulseWidths.GetLength(0));
                    for(int idx0 = 0; idx0 < PulseWidths.GetLength(0); ++idx0)
                    {
                        writer.Write(this.PulseWidths[idx0]) ;
                    }
                }
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        public override object Deserialize(System.IO.BinaryReader reader)
        {
            base.Deserialize(reader) ;
            // Any nonzero flag counts as present; on 0, PulseWidths keeps whatever this instance
            // already held.
            if(reader.ReadByte() == 0){}
            else
            {
                // Every rank entry is read to keep the stream aligned, but only the first
                // dimension sizes the array. A truncated stream makes BinaryReader throw
                // EndOfStreamException.
                int arrayRank = reader.ReadInt32();
                int[] arrayDim = new int[arrayRank];
                for(int idx0 = 0; idx0 < arrayRank; ++idx0)
                {
                        arrayDim[idx0] = reader.ReadInt32();
                }
                this.PulseWidths = new int[arrayDim[0]];
                for(int idx0 = 0; idx0 < arrayDim[0]; ++idx0)
                {
                        this.PulseWidths[idx0] = reader.ReadInt32() ;
                }
            }
            return this;
        }
        }
    }
