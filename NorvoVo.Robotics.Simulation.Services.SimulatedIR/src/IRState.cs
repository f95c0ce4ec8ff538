/*
 * Holds the serializable state of a simulated infrared distance sensor: its identity, configured
 * distance range and ray-casting geometry, pose, and latest readings with their timestamp. Each
 * private field is exposed through a plain property with no validation or side effects, so
 * whatever a caller assigns is stored and returned unchanged. The DataContract and DataMember
 * attributes let the DSS runtime serialize every property. Browsable(false) hides the timestamp,
 * readings and scan interval from property-grid editors, while the configuration members stay
 * visible.
 */
using System;
using Microsoft.Dss.Core.Attributes;
using W3C.Soap;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using depot = Microsoft.Dss.Services.Directory;
using submgr = Microsoft.Dss.Services.SubscriptionManager;
using System.ComponentModel;

namespace NorvoVo.Robotics.Simulation.Services.SimulatedIR
{
    /// <summary>
    /// No constructor is defined, so a new instance starts with a timestamp of DateTime.MinValue,
    /// zero for every numeric value, and a null Name and ImpactPoints.
    /// </summary>
    [DataContract]
    public class IRState
    {
        private DateTime _timeStamp;
        private int _hardwareIdentifier;
        private string _name;
        private double _distanceReading;
        private double _angularRange;
        private double _maxDistance;
        private double _minDistance;
        private double _planarAngularResolution;
        private double _conicAngularResolution;
        private Microsoft.Robotics.PhysicalModel.Pose _pose;
        /// <summary>
        /// Stays null until assigned. The property returns this same array reference, so element
        /// edits made through the getter change the stored state.
        /// </summary>
        private double[] _impactPoints;
        private float _scanInterval;

        /// <summary>
        /// Keeps the DateTimeKind of whatever value is assigned. No conversion to UTC or local time
        /// happens here.
        /// </summary>
        [DataMember]
        [Description("Identifies the timestamp for the reading of the IR sensor.")]
        [Browsable(false)]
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
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// The setters accept any pair of limits, including a minimum above the maximum. Nothing
        /// checks that DistanceReading falls between MinDistance and MaxDistance.
        /// </summary>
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
        [DataMember]
        [Browsable(false)]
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
        /// <summary>
        /// Stored as given, including zero or negative values. This class never relates either
        /// resolution to AngularRange.
        /// </summary>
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
        public Microsoft.Robotics.PhysicalModel.Pose Pose
        {
            get { return _pose; }
            set { _pose = value; }
        }
        [DataMember]
        [Description("Identifies the set of impact point distance readings. (in meters)")]
        [Browsable(false)]
        public double[] ImpactPoints
        {
            get { return _impactPoints; }
            set { _impactPoints = value; }
        }
        /// <summary>
        /// This is a float while every other numeric member is a double. Assigning a double needs
        /// an explicit cast, which drops precision beyond float.
        /// </summary>
        [DataMember]
        [Description("Time between successive scans.  (in seconds)")]
        [Browsable(false)]
        public float ScanInterval
        {
            get { return _scanInterval; }
            set { _scanInterval = value; }
        }
    }
}
