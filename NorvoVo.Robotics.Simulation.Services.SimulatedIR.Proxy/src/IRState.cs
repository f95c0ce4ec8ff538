/*
 * Holds the settings and latest reading of a simulated IR distance sensor as a DSS data contract,
 * with each field exposed through a property that XML and DSS serialization pick up. CopyTo and
 * Clone copy every field into another instance, and give the copy its own ImpactPoints array.
 * Serialize and Deserialize write and read the fields in one fixed order through a BinaryWriter
 * and BinaryReader, so any field added, removed or reordered in one must change identically in the
 * other. Name and ImpactPoints, which may be null, are each preceded by a presence byte.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;

using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using W3C.Soap;

using Microsoft.Robotics.PhysicalModel.Proxy;

namespace NorvoVo.Robotics.Simulation.Services.SimulatedIR.Proxy
{
    [XmlRoot("IRState", Namespace = ("http://www.norvovo.com/2007/09/simulatedir.html"))]
    [DataContract]
    public class IRState : ICloneable, IDssSerializable
    {
        #region Class Members
        #region internal member variables
        private DateTime _timeStamp;
        private int _hardwareIdentifier;
        private string _name;
        private double _maxDistance;
        private double _minDistance;
        private double _distanceReading;
        private double _angularRange;
        private double _planarAngularResolution;
        private double _conicAngularResolution;
        private Pose _pose;
        /// <summary>
        /// Distances in meters, one per impact point; this class puts no limit on the array length.
        /// </summary>
        private double[] _impactPoints;
        /// <summary>
        /// The only float field; it goes on the wire as 4 bytes, where the double fields each take
        /// 8.
        /// </summary>
        private float _scanInterval;
        #endregion
        #region public member properties
        [Description("Identifies the timestamp for the reading of the IR sensor.")]
        [DataMember, Browsable(false)]
        public DateTime TimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }
        [DataMember]
        [Description("Identifies the hardware port of the IR sensor.")]
        public int HardwareIdentifier
        {
            get { return _hardwareIdentifier; }
            set { _hardwareIdentifier = value; }
        }
        [DataMember]
        [Description("Identifies the hardware by name.")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [DataMember]
        [Description("Specifies the maximum distance the sensor can read (in meters).")]
        public double MaxDistance
        {
            get { return _maxDistance; }
            set { _maxDistance = value; }
        }
        [DataMember]
        [Description("Specifies the minimum distance the sensor can read (in meters).")]
        public double MinDistance
        {
            get { return _minDistance; }
            set { _minDistance = value; }
        }
        [DataMember, Browsable(false)]
        [Description("Identifies the distance reading of the IR sensor (in meters).")]
        public double DistanceReading
        {
            get { return _distanceReading; }
            set { _distanceReading = value; }
        }
        [DataMember]
        [Description("Specifies the IR sensor's scanning angle (in degrees).")]
        public double AngularRange
        {
            get { return _angularRange; }
            set { _angularRange = value; }
        }
        [DataMember]
        [Description("Angle between raycasts in each plane (in degrees).")]
        public double PlanarAngularResolution
        {
            get { return _planarAngularResolution; }
            set { _planarAngularResolution = value; }
        }
        [DataMember]
        [Description("Angle between each plane forming the cone (in degrees).")]
        public double ConicAngularResolution
        {
            get { return _conicAngularResolution; }
            set { _conicAngularResolution = value; }
        }
        [DataMember]
        [Description("The position and orientation of the ir sensor.")]
        public Pose Pose
        {
            get { return _pose; }
            set { _pose = value; }
        }
        [DataMember, Browsable(false)]
        [Description("Identifies the set of impact point distance readings. (in meters)")]
        public double[] ImpactPoints
        {
            get { return _impactPoints; }
            set { _impactPoints = value; }
        }
        [DataMember, Browsable(false)]
        [Description("Time between successive scans.  (in seconds)")]
        public float ScanInterval
        {
            get { return _scanInterval; }
            set { _scanInterval = value; }
        }
        #endregion
        #endregion

        public virtual void CopyTo(IDssSerializable target)
        {
            // A null target or one of another type both end up as null here and raise
            // ArgumentException; both placeholders in the message are filled with this instance's
            // type name.
            IRState concreteTarget = target as IRState;
            if (concreteTarget == null) throw new ArgumentException(string.Format("CopyTo({0}) requires type {0}", GetType().FullName));
            concreteTarget.TimeStamp = TimeStamp;
            concreteTarget.HardwareIdentifier = HardwareIdentifier;
            concreteTarget.Name = Name;
            concreteTarget.MaxDistance = MaxDistance;
            concreteTarget.MinDistance = MinDistance;
            concreteTarget.DistanceReading = DistanceReading;
            concreteTarget.AngularRange = AngularRange;
            concreteTarget.PlanarAngularResolution = PlanarAngularResolution;
            concreteTarget.ConicAngularResolution = ConicAngularResolution;
            concreteTarget.Pose = Pose;
            // When the source has no impact points, the target keeps whatever array it already
            // held rather than being set to null.
            if (ImpactPoints != null)
            {
                // A fresh array lets either instance's readings change later without touching the
                // other's.
                concreteTarget.ImpactPoints = new double[ImpactPoints.GetLength(0)];
                ImpactPoints.CopyTo(concreteTarget.ImpactPoints, 0);
            }
            concreteTarget.ScanInterval = ScanInterval;
        }
        public virtual object Clone()
        {
            // Clone always builds a new IRState; when ImpactPoints is null here, the clone's array
            // stays null.
            IRState retVal = new IRState();
            retVal.TimeStamp = TimeStamp;
            retVal.HardwareIdentifier = HardwareIdentifier;
            retVal.Name = Name;
            retVal.MaxDistance = MaxDistance;
            retVal.MinDistance = MinDistance;
            retVal.DistanceReading = DistanceReading;
            retVal.AngularRange = AngularRange;
            retVal.PlanarAngularResolution = PlanarAngularResolution;
            retVal.ConicAngularResolution = ConicAngularResolution;
            // Pose is assigned with a plain assignment, not through a copy method of its own.
            retVal.Pose = Pose;
            if (ImpactPoints != null)
            {
                retVal.ImpactPoints = new double[ImpactPoints.GetLength(0)];
                ImpactPoints.CopyTo(retVal.ImpactPoints, 0);
            }
            retVal.ScanInterval = ScanInterval;
            return retVal;
        }

        public virtual void Serialize(System.IO.BinaryWriter writer)
        {
            #region BitVectors
            #endregion

            Microsoft.Dss.Services.Serializer.BinarySerializationHelper.SerializeDateTime(TimeStamp, writer);
            writer.Write(HardwareIdentifier);
            // Presence byte 0 means nothing follows; byte 1 is followed by the string in
            // BinaryWriter's length-prefixed form, which Deserialize reads back with ReadString.
            if (Name == null) writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Name);
            }
            writer.Write(MaxDistance);
            writer.Write(MinDistance);
            writer.Write(DistanceReading);
            writer.Write(AngularRange);
            writer.Write(PlanarAngularResolution);
            writer.Write(ConicAngularResolution);
            ((IDssSerializable)Pose).Serialize(writer);
            if (ImpactPoints == null) writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                // Writes the array rank (always 1) and then the length, the layout Deserialize
                // expects. For example, three readings take 1 presence byte, 4 bytes of rank, 4
                // bytes of length and 24 bytes of doubles, 33 bytes in all.
                writer.Write(1);
                writer.Write(ImpactPoints.GetLength(0));
                for (int i = 0; i < ImpactPoints.GetLength(0); i++)
                {
                    writer.Write(ImpactPoints[i]);
                }
            }
            // Written last, after the variable-length array, so it must also be read last.
            writer.Write(ScanInterval);
        }
        public virtual object Deserialize(System.IO.BinaryReader reader)
        {
            #region BitVectors
            #endregion

            // Fills this existing instance and returns it, so fields read from the stream
            // overwrite its current values.
            TimeStamp = Microsoft.Dss.Services.Serializer.BinarySerializationHelper.DeserializeDateTime(reader);
            HardwareIdentifier = reader.ReadInt32();
            // A presence byte of 0 leaves Name at whatever value this instance already had; it is
            // not set to null.
            if (reader.ReadByte() == 0) { }
            else
            {
                Name = reader.ReadString();
            }
            MaxDistance = reader.ReadDouble();
            MinDistance = reader.ReadDouble();
            DistanceReading = reader.ReadDouble();
            AngularRange = reader.ReadDouble();
            PlanarAngularResolution = reader.ReadDouble();
            ConicAngularResolution = reader.ReadDouble();
            // Reading a fresh Pose at exactly this point keeps step with Serialize, which wrote
            // Pose between ConicAngularResolution and the impact points.
            Pose = (Pose)((IDssSerializable)new Pose()).Deserialize(reader);
            if (reader.ReadByte() == 0) { }
            else
            {
                // The rank and every dimension are read, so the stream stays aligned, but only the
                // first dimension sets the array length.
                int numRankArrayImpactPoints = reader.ReadInt32();
                int[] dimsImpactPoints = new int[numRankArrayImpactPoints];
                for (int i = 0; i < numRankArrayImpactPoints; i++)
                {
                    dimsImpactPoints[i] = reader.ReadInt32();
                }
                // With a stream of rank 1 and length 3, this allocates three doubles and the loop
                // below reads 24 bytes.
                ImpactPoints = new double[dimsImpactPoints[0]];
                for (int i = 0; i < dimsImpactPoints[0]; i++)
                {
                    ImpactPoints[i] = reader.ReadDouble();
                }
            }
            // Read with ReadSingle to match the float written by Serialize; reading a double here
            // would consume 4 more bytes than were written.
            ScanInterval = reader.ReadSingle();
            return this;
        }

    }
}
