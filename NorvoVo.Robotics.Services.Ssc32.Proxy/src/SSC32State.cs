/*
 * Holds 32 int values, ServoPulse0 through ServoPulse31, and implements the DSS copy, clone and
 * binary serialization hooks for them. It does not derive from SSC32Command, so its binary form
 * carries no command identifier: Serialize writes the 32 values as Int32s in index order, a fixed
 * 128 bytes, and Deserialize reads them back in that order. CopyTo and Clone assign every field,
 * and because all the fields are value types, a copy shares nothing with its source.
 */
using System;

using Microsoft.Dss.Core.Attributes;
using System.Xml.Serialization;

namespace NorvoVo.Robotics.Services.Ssc32.Proxy
{
    /// <summary>
    /// SSC32 State
    /// </summary>
    [XmlRoot("SSC32State", Namespace = Contract.Identifier)]
    [DataContract]
    public class SSC32State : ICloneable, Microsoft.Dss.Core.IDssSerializable
    {
        /// <summary>
        /// Backing field for ServoPulse0; a new instance starts at 0, and Serialize writes this
        /// value first, at byte offset 0.
        /// </summary>
        private int _servoPulse0;

        /// <summary>
        /// ServoPulse0
        /// </summary>
        [DataMember]
        public int ServoPulse0
        {
            get { return _servoPulse0; }
            set { _servoPulse0 = value; }
        }
        /// <summary>
        /// ServoPulse1, at byte offset 4; each field sits at four times its index in the serialized
        /// block.
        /// </summary>
        private int _servoPulse1;

        /// <summary>
        /// ServoPulse1
        /// </summary>
        [DataMember]
        public int ServoPulse1
        {
            get { return _servoPulse1; }
            set { _servoPulse1 = value; }
        }
        /// <summary>
        /// ServoPulse2, written at bytes 8 to 11; like every field here, its setter stores any int
        /// with no range check.
        /// </summary>
        private int _servoPulse2;

        /// <summary>
        /// ServoPulse2
        /// </summary>
        [DataMember]
        public int ServoPulse2
        {
            get { return _servoPulse2; }
            set { _servoPulse2 = value; }
        }
        /// <summary>
        /// ServoPulse3, at byte offset 12 of the 128-byte block.
        /// </summary>
        private int _servoPulse3;

        /// <summary>
        /// ServoPulse3
        /// </summary>
        [DataMember]
        public int ServoPulse3
        {
            get { return _servoPulse3; }
            set { _servoPulse3 = value; }
        }
        /// <summary>
        /// ServoPulse4, at byte offset 16; CopyTo, Clone, Serialize and Deserialize all handle it
        /// fifth.
        /// </summary>
        private int _servoPulse4;

        /// <summary>
        /// ServoPulse4
        /// </summary>
        [DataMember]
        public int ServoPulse4
        {
            get { return _servoPulse4; }
            set { _servoPulse4 = value; }
        }
        /// <summary>
        /// ServoPulse5, at byte offset 20, right after ServoPulse4 with no padding or separator.
        /// </summary>
        private int _servoPulse5;

        /// <summary>
        /// ServoPulse5
        /// </summary>
        [DataMember]
        public int ServoPulse5
        {
            get { return _servoPulse5; }
            set { _servoPulse5 = value; }
        }
        /// <summary>
        /// ServoPulse6, at byte offset 24.
        /// </summary>
        private int _servoPulse6;

        /// <summary>
        /// ServoPulse6
        /// </summary>
        [DataMember]
        public int ServoPulse6
        {
            get { return _servoPulse6; }
            set { _servoPulse6 = value; }
        }
        /// <summary>
        /// ServoPulse7, at byte offset 28; the first eight values fill bytes 0 to 31.
        /// </summary>
        private int _servoPulse7;

        /// <summary>
        /// ServoPulse7
        /// </summary>
        [DataMember]
        public int ServoPulse7
        {
            get { return _servoPulse7; }
            set { _servoPulse7 = value; }
        }
        /// <summary>
        /// ServoPulse8, at byte offset 32.
        /// </summary>
        private int _servoPulse8;

        /// <summary>
        /// ServoPulse8
        /// </summary>
        [DataMember]
        public int ServoPulse8
        {
            get { return _servoPulse8; }
            set { _servoPulse8 = value; }
        }
        /// <summary>
        /// ServoPulse9, at byte offset 36.
        /// </summary>
        private int _servoPulse9;

        /// <summary>
        /// ServoPulse9
        /// </summary>
        [DataMember]
        public int ServoPulse9
        {
            get { return _servoPulse9; }
            set { _servoPulse9 = value; }
        }
        /// <summary>
        /// ServoPulse10, at byte offset 40; its position comes from the order of the Write calls,
        /// not from its name.
        /// </summary>
        private int _servoPulse10;

        /// <summary>
        /// ServoPulse10
        /// </summary>
        [DataMember]
        public int ServoPulse10
        {
            get { return _servoPulse10; }
            set { _servoPulse10 = value; }
        }
        /// <summary>
        /// ServoPulse11, at byte offset 44.
        /// </summary>
        private int _servoPulse11;

        /// <summary>
        /// ServoPulse11
        /// </summary>
        [DataMember]
        public int ServoPulse11
        {
            get { return _servoPulse11; }
            set { _servoPulse11 = value; }
        }
        /// <summary>
        /// ServoPulse12, at byte offset 48.
        /// </summary>
        private int _servoPulse12;
        /// <summary>
        /// ServoPulse12
        /// </summary>
        [DataMember]
        public int ServoPulse12
        {
            get { return _servoPulse12; }
            set { _servoPulse12 = value; }
        }
        /// <summary>
        /// ServoPulse13, at byte offset 52.
        /// </summary>
        private int _servoPulse13;

        /// <summary>
        /// ServoPulse13
        /// </summary>
        [DataMember]
        public int ServoPulse13
        {
            get { return _servoPulse13; }
            set { _servoPulse13 = value; }
        }
        /// <summary>
        /// ServoPulse14, at byte offset 56.
        /// </summary>
        private int _servoPulse14;
        /// <summary>
        /// ServoPulse14
        /// </summary>
        [DataMember]
        public int ServoPulse14
        {
            get { return _servoPulse14; }
            set { _servoPulse14 = value; }
        }
        /// <summary>
        /// ServoPulse15, at byte offset 60, which ends the first half of the block at byte 63.
        /// </summary>
        private int _servoPulse15;

        /// <summary>
        /// ServoPulse15
        /// </summary>
        [DataMember]
        public int ServoPulse15
        {
            get { return _servoPulse15; }
            set { _servoPulse15 = value; }
        }
        /// <summary>
        /// ServoPulse16, the first of the upper sixteen values, at byte offset 64.
        /// </summary>
        private int _servoPulse16;

        /// <summary>
        /// ServoPulse16
        /// </summary>
        [DataMember]
        public int ServoPulse16
        {
            get { return _servoPulse16; }
            set { _servoPulse16 = value; }
        }
        /// <summary>
        /// ServoPulse17, at byte offset 68.
        /// </summary>
        private int _servoPulse17;
        /// <summary>
        /// ServoPulse17
        /// </summary>
        [DataMember]
        public int ServoPulse17
        {
            get { return _servoPulse17; }
            set { _servoPulse17 = value; }
        }
        /// <summary>
        /// ServoPulse18, at byte offset 72.
        /// </summary>
        private int _servoPulse18;
        /// <summary>
        /// ServoPulse18
        /// </summary>
        [DataMember]
        public int ServoPulse18
        {
            get { return _servoPulse18; }
            set { _servoPulse18 = value; }
        }
        /// <summary>
        /// ServoPulse19, at byte offset 76.
        /// </summary>
        private int _servoPulse19;
        /// <summary>
        /// ServoPulse19
        /// </summary>
        [DataMember]
        public int ServoPulse19
        {
            get { return _servoPulse19; }
            set { _servoPulse19 = value; }
        }
        /// <summary>
        /// ServoPulse20, at byte offset 80.
        /// </summary>
        private int _servoPulse20;
        /// <summary>
        /// ServoPulse20
        /// </summary>
        [DataMember]
        public int ServoPulse20
        {
            get { return _servoPulse20; }
            set { _servoPulse20 = value; }
        }
        /// <summary>
        /// ServoPulse21, at byte offset 84.
        /// </summary>
        private int _servoPulse21;
        /// <summary>
        /// ServoPulse21
        /// </summary>
        [DataMember]
        public int ServoPulse21
        {
            get { return _servoPulse21; }
            set { _servoPulse21 = value; }
        }
        /// <summary>
        /// ServoPulse22, at byte offset 88.
        /// </summary>
        private int _servoPulse22;
        /// <summary>
        /// ServoPulse22
        /// </summary>
        [DataMember]
        public int ServoPulse22
        {
            get { return _servoPulse22; }
            set { _servoPulse22 = value; }
        }
        /// <summary>
        /// ServoPulse23, at byte offset 92; ServoPulse16 through ServoPulse23 fill bytes 64 to 95.
        /// </summary>
        private int _servoPulse23;
        /// <summary>
        /// ServoPulse23
        /// </summary>
        [DataMember]
        public int ServoPulse23
        {
            get { return _servoPulse23; }
            set { _servoPulse23 = value; }
        }
        /// <summary>
        /// ServoPulse24, at byte offset 96.
        /// </summary>
        private int _servoPulse24;
        /// <summary>
        /// ServoPulse24
        /// </summary>
        [DataMember]
        public int ServoPulse24
        {
            get { return _servoPulse24; }
            set { _servoPulse24 = value; }
        }
        /// <summary>
        /// ServoPulse25, at byte offset 100.
        /// </summary>
        private int _servoPulse25;
        /// <summary>
        /// ServoPulse25
        /// </summary>
        [DataMember]
        public int ServoPulse25
        {
            get { return _servoPulse25; }
            set { _servoPulse25 = value; }
        }
        /// <summary>
        /// ServoPulse26, at byte offset 104.
        /// </summary>
        private int _servoPulse26;
        /// <summary>
        /// ServoPulse26
        /// </summary>
        [DataMember]
        public int ServoPulse26
        {
            get { return _servoPulse26; }
            set { _servoPulse26 = value; }
        }
        /// <summary>
        /// ServoPulse27, at byte offset 108.
        /// </summary>
        private int _servoPulse27;

        /// <summary>
        /// ServoPulse27
        /// </summary>
        [DataMember]
        public int ServoPulse27
        {
            get { return _servoPulse27; }
            set { _servoPulse27 = value; }
        }
        /// <summary>
        /// ServoPulse28, at byte offset 112.
        /// </summary>
        private int _servoPulse28;

        /// <summary>
        /// ServoPulse28
        /// </summary>
        [DataMember]
        public int ServoPulse28
        {
            get { return _servoPulse28; }
            set { _servoPulse28 = value; }
        }
        /// <summary>
        /// ServoPulse29, at byte offset 116.
        /// </summary>
        private int _servoPulse29;

        /// <summary>
        /// ServoPulse29
        /// </summary>
        [DataMember]
        public int ServoPulse29
        {
            get { return _servoPulse29; }
            set { _servoPulse29 = value; }
        }
        /// <summary>
        /// ServoPulse30, at byte offset 120.
        /// </summary>
        private int _servoPulse30;

        /// <summary>
        /// ServoPulse30
        /// </summary>
        [DataMember]
        public int ServoPulse30
        {
            get { return _servoPulse30; }
            set { _servoPulse30 = value; }
        }
        /// <summary>
        /// ServoPulse31, the last value, at byte offset 124, so the block ends after byte 127.
        /// </summary>
        private int _servoPulse31;

        /// <summary>
        /// ServoPulse31
        /// </summary>
        [DataMember]
        public int ServoPulse31
        {
            get { return _servoPulse31; }
            set { _servoPulse31 = value; }
        }
        /// <summary>
        /// CopyTo
        /// </summary>
        public virtual void CopyTo(Microsoft.Dss.Core.IDssSerializable target)
        {
            // Throws ArgumentException unless the target is an SSC32State; the message names this
            // instance's runtime type.
            SSC32State targetCast = target as SSC32State;
            if (targetCast == null) throw (new ArgumentException(string.Format("CopyTo({0}) requires type {0}", GetType().FullName)));
            // All 32 values are overwritten on the target, so after the call the target matches
            // this instance field for field.
            targetCast.ServoPulse0 = ServoPulse0;
            targetCast.ServoPulse1 = ServoPulse1;
            targetCast.ServoPulse2 = ServoPulse2;
            targetCast.ServoPulse3 = ServoPulse3;
            targetCast.ServoPulse4 = ServoPulse4;
            targetCast.ServoPulse5 = ServoPulse5;
            targetCast.ServoPulse6 = ServoPulse6;
            targetCast.ServoPulse7 = ServoPulse7;
            targetCast.ServoPulse8 = ServoPulse8;
            targetCast.ServoPulse9 = ServoPulse9;
            targetCast.ServoPulse10 = ServoPulse10;
            targetCast.ServoPulse11 = ServoPulse11;
            targetCast.ServoPulse12 = ServoPulse12;
            targetCast.ServoPulse13 = ServoPulse13;
            targetCast.ServoPulse14 = ServoPulse14;
            targetCast.ServoPulse15 = ServoPulse15;
            targetCast.ServoPulse16 = ServoPulse16;
            targetCast.ServoPulse17 = ServoPulse17;
            targetCast.ServoPulse18 = ServoPulse18;
            targetCast.ServoPulse19 = ServoPulse19;
            targetCast.ServoPulse20 = ServoPulse20;
            targetCast.ServoPulse21 = ServoPulse21;
            targetCast.ServoPulse22 = ServoPulse22;
            targetCast.ServoPulse23 = ServoPulse23;
            targetCast.ServoPulse24 = ServoPulse24;
            targetCast.ServoPulse25 = ServoPulse25;
            targetCast.ServoPulse26 = ServoPulse26;
            targetCast.ServoPulse27 = ServoPulse27;
            targetCast.ServoPulse28 = ServoPulse28;
            targetCast.ServoPulse29 = ServoPulse29;
            targetCast.ServoPulse30 = ServoPulse30;
            // ServoPulse31 is copied last; a new field needs its own line here, in Clone, in
            // Serialize and in Deserialize, or its value is dropped by whichever of them lacks it.
            targetCast.ServoPulse31 = ServoPulse31;
        }

        /// <summary>
        /// Clone
        /// </summary>
        public virtual object Clone()
            {
            // Clone builds a new instance and assigns all 32 fields, which gives the same result
            // as CopyTo into a fresh SSC32State.
            SSC32State cloneValue = new SSC32State();
            cloneValue.ServoPulse0 = ServoPulse0;
            cloneValue.ServoPulse1 = ServoPulse1;
            cloneValue.ServoPulse2 = ServoPulse2;
            cloneValue.ServoPulse3 = ServoPulse3;
            cloneValue.ServoPulse4 = ServoPulse4;
            cloneValue.ServoPulse5 = ServoPulse5;
            cloneValue.ServoPulse6 = ServoPulse6;
            cloneValue.ServoPulse7 = ServoPulse7;
            cloneValue.ServoPulse8 = ServoPulse8;
            cloneValue.ServoPulse9 = ServoPulse9;
            cloneValue.ServoPulse10 = ServoPulse10;
            cloneValue.ServoPulse11 = ServoPulse11;
            cloneValue.ServoPulse12 = ServoPulse12;
            cloneValue.ServoPulse13 = ServoPulse13;
            cloneValue.ServoPulse14 = ServoPulse14;
            cloneValue.ServoPulse15 = ServoPulse15;
            cloneValue.ServoPulse16 = ServoPulse16;
            cloneValue.ServoPulse17 = ServoPulse17;
            cloneValue.ServoPulse18 = ServoPulse18;
            cloneValue.ServoPulse19 = ServoPulse19;
            cloneValue.ServoPulse20 = ServoPulse20;
            cloneValue.ServoPulse21 = ServoPulse21;
            cloneValue.ServoPulse22 = ServoPulse22;
            cloneValue.ServoPulse23 = ServoPulse23;
            cloneValue.ServoPulse24 = ServoPulse24;
            cloneValue.ServoPulse25 = ServoPulse25;
            cloneValue.ServoPulse26 = ServoPulse26;
            cloneValue.ServoPulse27 = ServoPulse27;
            cloneValue.ServoPulse28 = ServoPulse28;
            cloneValue.ServoPulse29 = ServoPulse29;
            cloneValue.ServoPulse30 = ServoPulse30;
            cloneValue.ServoPulse31 = ServoPulse31;
			return cloneValue;
        }

        /// <summary>
        /// Serialize
        /// </summary>
        public virtual void Serialize(System.IO.BinaryWriter writer)
        {
            // Writes 32 little-endian Int32 values with no count or length prefix, so the reader
            // must expect exactly 32; for example, ServoPulse5 = 1500 lands at bytes 20 to 23.
            writer.Write(this.ServoPulse0) ;
            writer.Write(this.ServoPulse1) ;
            writer.Write(this.ServoPulse2) ;
            writer.Write(this.ServoPulse3) ;
            writer.Write(this.ServoPulse4) ;
            writer.Write(this.ServoPulse5) ;
            writer.Write(this.ServoPulse6) ;
            writer.Write(this.ServoPulse7) ;
            writer.Write(this.ServoPulse8) ;
            writer.Write(this.ServoPulse9) ;
            writer.Write(this.ServoPulse10) ;
            writer.Write(this.ServoPulse11) ;
            writer.Write(this.ServoPulse12) ;
            writer.Write(this.ServoPulse13) ;
            writer.Write(this.ServoPulse14) ;
            writer.Write(this.ServoPulse15) ;
            writer.Write(this.ServoPulse16) ;
            writer.Write(this.ServoPulse17) ;
            writer.Write(this.ServoPulse18) ;
            writer.Write(this.ServoPulse19) ;
            writer.Write(this.ServoPulse20) ;
            writer.Write(this.ServoPulse21) ;
            writer.Write(this.ServoPulse22) ;
            writer.Write(this.ServoPulse23) ;
            writer.Write(this.ServoPulse24) ;
            writer.Write(this.ServoPulse25) ;
            writer.Write(this.ServoPulse26) ;
            writer.Write(this.ServoPulse27) ;
            writer.Write(this.ServoPulse28) ;
            writer.Write(this.ServoPulse29) ;
            writer.Write(this.ServoPulse30) ;
            // ServoPulse31 ends the block at byte 128; a field added to the class must be written
            // here and read in Deserialize at the same position.
            writer.Write(this.ServoPulse31) ;
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        public virtual object Deserialize(System.IO.BinaryReader reader)
        {
            // Reads in exactly the order Serialize wrote, starting at the reader's current
            // position; if fewer than 128 bytes remain, BinaryReader throws EndOfStreamException
            // partway through, and the fields read before that point are already updated.
            this.ServoPulse0 = reader.ReadInt32() ;
            this.ServoPulse1 = reader.ReadInt32() ;
            this.ServoPulse2 = reader.ReadInt32() ;
            this.ServoPulse3 = reader.ReadInt32() ;
            this.ServoPulse4 = reader.ReadInt32() ;
            this.ServoPulse5 = reader.ReadInt32() ;
            this.ServoPulse6 = reader.ReadInt32() ;
            this.ServoPulse7 = reader.ReadInt32() ;
            this.ServoPulse8 = reader.ReadInt32() ;
            this.ServoPulse9 = reader.ReadInt32() ;
            this.ServoPulse10 = reader.ReadInt32() ;
            this.ServoPulse11 = reader.ReadInt32() ;
            this.ServoPulse12 = reader.ReadInt32() ;
            this.ServoPulse13 = reader.ReadInt32() ;
            this.ServoPulse14 = reader.ReadInt32() ;
            this.ServoPulse15 = reader.ReadInt32() ;
            this.ServoPulse16 = reader.ReadInt32() ;
            this.ServoPulse17 = reader.ReadInt32() ;
            this.ServoPulse18 = reader.ReadInt32() ;
            this.ServoPulse19 = reader.ReadInt32() ;
            this.ServoPulse20 = reader.ReadInt32() ;
            this.ServoPulse21 = reader.ReadInt32() ;
            this.ServoPulse22 = reader.ReadInt32() ;
            this.ServoPulse23 = reader.ReadInt32() ;
            this.ServoPulse24 = reader.ReadInt32() ;
            this.ServoPulse25 = reader.ReadInt32() ;
            this.ServoPulse26 = reader.ReadInt32() ;
            this.ServoPulse27 = reader.ReadInt32() ;
            this.ServoPulse28 = reader.ReadInt32() ;
            this.ServoPulse29 = reader.ReadInt32() ;
            this.ServoPulse30 = reader.ReadInt32() ;
            this.ServoPulse31 = reader.ReadInt32() ;
            // Returns this same instance, now filled in, rather than a new object.
            return this;
        }
        }
    }
