/*
 * Request message for a servo move: three optional int arrays (channels, pulse widths and speeds)
 * and a single Time value, on top of the inherited command identifier. CopyTo and Clone give the
 * target separate copies of the arrays. Serialize writes the command identifier, then each array
 * as a flag byte followed by a rank, a length and the elements, then Time; Deserialize reads that
 * same sequence back. Nothing here checks that the three arrays have matching lengths.
 */
using System;
using System.Collections.Generic;

using Microsoft.Dss.Core.Attributes;
using System.Xml.Serialization;

namespace NorvoVo.Robotics.Services.Ssc32.Proxy
{
    /// <summary>
    /// SSC32ServoMove
    /// </summary>
    [XmlRoot("SSC32ServoMove", Namespace = Contract.Identifier)]
    [DataContract]
    public class SSC32ServoMove : SSC32Command
    {
        /// <summary>
        /// Each array field may be null on its own; a null array is written as a single 0 flag
        /// byte.
        /// </summary>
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
        private int[] _speeds;

        /// <summary>
        /// Speeds
        /// </summary>
        [DataMember]
        public int[] Speeds
        {
            get { return _speeds; }
            set { _speeds = value; }
        }
        /// <summary>
        /// Time is a plain int, so it is always copied and serialized, and it defaults to 0.
        /// </summary>
        private int _time;

        /// <summary>
        /// Time
        /// </summary>
        [DataMember]
        public int Time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// CopyTo
        /// </summary>
        public override void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            SSC32ServoMove targetCast = target as SSC32ServoMove;
            if (targetCast == null) throw (new ArgumentException(string.Format("CopyTo({0}) requires type {0}", GetType().FullName)));
            // CommandType is copied first through SSC32Command.CopyTo, then each non-null array is
            // copied into a new array of the same length.
            base.CopyTo(targetCast);
            // A null source array leaves the target's matching array as it was, so a target that
            // already had Channels keeps them.
            if(Channels != null)
            {
                targetCast.Channels = new int[Channels.GetLength(0)];
                Channels.CopyTo(targetCast.Channels, 0);
            }
            if(PulseWidths != null)
            {
                targetCast.PulseWidths = new int[PulseWidths.GetLength(0)];
                PulseWidths.CopyTo(targetCast.PulseWidths, 0);
            }
            if(Speeds != null)
            {
                targetCast.Speeds = new int[Speeds.GetLength(0)];
                Speeds.CopyTo(targetCast.Speeds, 0);
            }
            targetCast.Time = Time;
        }

        /// <summary>
        /// Clone
        /// </summary>
        public override object Clone()
            {
            SSC32ServoMove cloneValue = new SSC32ServoMove();
            // The clone starts empty, so arrays that are null here stay null there, and only Time
            // and CommandType need plain assignment.
            base.CopyTo(cloneValue);
            if(Channels != null)
            {
                cloneValue.Channels = new int[Channels.GetLength(0)];
                Channels.CopyTo(cloneValue.Channels, 0);
            }
            if(PulseWidths != null)
            {
                cloneValue.PulseWidths = new int[PulseWidths.GetLength(0)];
                PulseWidths.CopyTo(cloneValue.PulseWidths, 0);
            }
            if(Speeds != null)
            {
                cloneValue.Speeds = new int[Speeds.GetLength(0)];
                Speeds.CopyTo(cloneValue.Speeds, 0);
            }
            cloneValue.Time = Time;
			return cloneValue;
        }

        /// <summary>
        /// Serialize
        /// </summary>
        public override void Serialize(System.IO.BinaryWriter writer)
        {
            // Example: Channels {0, 1}, PulseWidths {1500, 2000}, Speeds null and Time 1000
            // serialize to 4 + 17 + 17 + 1 + 4 = 43 bytes.
            base.Serialize(writer) ;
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
            if(PulseWidths == null)
                    writer.Write((byte)0);
                else
                {
                    writer.Write((byte)1);
                    writer.Write(1);
                    writer.Write(PulseWidths.GetLength(0));
                    for(int idx0 = 0; idx0 < PulseWidths.GetLength(0); ++idx0)
                    {
                        writer.Write(this.PulseWidths[idx0]) ;
                    }
                }
            // The Speeds block has the same flag, rank, length and elements shape as the two
            // blocks before it.
            if(Speeds == null)
                    writer.Write((byte)0);
                else
                {
                    writer.Write((byte)1);
                    writer.Write(1);
                    writer.Write(Speeds.GetLength(0));
                    for(int idx0 = 0; idx0 < Speeds.GetLength(0); ++idx0)
                    {
                        writer.Write(this.Speeds[idx0]) ;
                    }
                }
            // Time is written last with no flag, so the reader must consume all three array blocks
            // before it reads Time.
            writer.Write(this.Time) ;
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        public override object Deserialize(System.IO.BinaryReader reader)
        {
            // The blocks are read in the order Serialize wrote them; reordering only one of the
            // two methods shifts every later value.
            base.Deserialize(reader) ;
            // A zero flag skips the block and leaves Channels as it was; any other byte means an
            // array follows.
            if(reader.ReadByte() == 0){}
            else
            {
                int arrayRank = reader.ReadInt32();
                // Only arrayDim[0] sizes the array, but the loop still consumes every dimension
                // entry so that the next block starts in the right place.
                int[] arrayDim = new int[arrayRank];
                for(int idx0 = 0; idx0 < arrayRank; ++idx0)
                {
                        arrayDim[idx0] = reader.ReadInt32();
                }
                this.Channels = new int[arrayDim[0]];
                for(int idx0 = 0; idx0 < arrayDim[0]; ++idx0)
                {
                        this.Channels[idx0] = reader.ReadInt32() ;
                }
            }
            if(reader.ReadByte() == 0){}
            else
            {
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
            // Speeds is read third, matching its place in Serialize.
            if(reader.ReadByte() == 0){}
            else
            {
                int arrayRank = reader.ReadInt32();
                int[] arrayDim = new int[arrayRank];
                for(int idx0 = 0; idx0 < arrayRank; ++idx0)
                {
                        arrayDim[idx0] = reader.ReadInt32();
                }
                this.Speeds = new int[arrayDim[0]];
                for(int idx0 = 0; idx0 < arrayDim[0]; ++idx0)
                {
                        this.Speeds[idx0] = reader.ReadInt32() ;
                }
            }
            // Reads the trailing Int32; a stream that ends early makes BinaryReader throw
            // EndOfStreamException.
            this.Time = reader.ReadInt32() ;
            return this;
        }
        }
    }
