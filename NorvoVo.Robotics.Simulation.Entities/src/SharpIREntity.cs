using System;
using System.Collections.Generic;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Robotics.PhysicalModel;
using Microsoft.Robotics.Simulation.Engine;
using Microsoft.Robotics.Simulation.Physics;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoVo.Robotics.Simulation.Entities
{
    /// <summary>
    /// A Sharp GP2D12 infrared distance sensor: a small box that, every ScanInterval seconds, casts a cone of
    /// rays along its heading and sends the scan to the ports registered with it.
    /// </summary>
    [DataContract]
    public class SharpIREntity : VisualEntity
    {
        private const float IR_MASS = 0.0035f;
        private static readonly Vector3 IR_DIMENSIONS = new Vector3(0.040f, 0.013f, 0.014f);

        private BoxShape _irBox;
        private RaycastProperties _raycastProperties;
        private float _coneResolution;
        private float _scanInterval;
        private double _sinceLastScan = 0;
        private List<Port<RaycastResult>> _scanPorts = new List<Port<RaycastResult>>();

        /// <summary>
        /// A sensor named name, placed at pose on the entity it is inserted into.
        /// </summary>
        public SharpIREntity(Pose pose, string name)
        {
            State.Name = name;
            State.Pose = pose;
            _irBox = new BoxShape(new BoxShapeProperties(name + " box", IR_MASS, new Pose(new Vector3()), IR_DIMENSIONS));
        }

        /// <summary>
        /// The sensor's body.
        /// </summary>
        [DataMember]
        public BoxShape IRBox
        {
            get { return _irBox; }
            set { _irBox = value; }
        }

        /// <summary>
        /// The sweep of one plane of rays: start and end angle and increment in degrees, range in meters.
        /// </summary>
        [DataMember]
        public RaycastProperties RaycastProperties
        {
            get { return _raycastProperties; }
            set { _raycastProperties = value; }
        }

        /// <summary>
        /// Angle in degrees between the planes of rays that form the cone; zero or less casts one plane.
        /// </summary>
        [DataMember]
        public float ConeResolution
        {
            get { return _coneResolution; }
            set { _coneResolution = value; }
        }

        /// <summary>
        /// Seconds between scans.
        /// </summary>
        [DataMember]
        public float ScanInterval
        {
            get { return _scanInterval; }
            set { _scanInterval = value; }
        }

        /// <summary>
        /// Sends every following scan to the port as well (once, however often it is registered).
        /// </summary>
        public void Register(Port<RaycastResult> scanPort)
        {
            lock (_scanPorts)
                if (!_scanPorts.Contains(scanPort))
                    _scanPorts.Add(scanPort);
        }

        public override void Initialize(GraphicsDevice device, PhysicsEngine physicsEngine)
        {
            try
            {
                InitError = string.Empty;
                State.PhysicsPrimitives.Add(_irBox);
                CreateAndInsertPhysicsEntity(physicsEngine);
                base.Initialize(device, physicsEngine);
            }
            catch (Exception e)
            {
                HasBeenInitialized = false;
                InitError = e.ToString();
            }
        }

        public override void Update(FrameUpdate update)
        {
            _sinceLastScan += update.ElapsedTime;
            if (null != _raycastProperties && _sinceLastScan >= _scanInterval)
            {
                _sinceLastScan = 0;
                RaycastResult scan = Scan();
                List<Port<RaycastResult>> ports;
                lock (_scanPorts)
                    ports = new List<Port<RaycastResult>>(_scanPorts);
                foreach (Port<RaycastResult> port in ports)
                    port.Post(scan);
            }
            base.Update(update);
        }

        /// <summary>
        /// Casts one plane of rays per ConeResolution degrees of roll about the sensor's heading (the planes
        /// of a full turn form the cone) and gathers their impact points into one result.
        /// </summary>
        private RaycastResult Scan()
        {
            RaycastResult scan = new RaycastResult();
            int planes = _coneResolution > 0 ? Math.Max(1, (int)(360.0f / _coneResolution)) : 1;
            for (int i = 0; i < planes; i++)
            {
                RaycastProperties plane = new RaycastProperties();
                plane.StartAngle = _raycastProperties.StartAngle;
                plane.EndAngle = _raycastProperties.EndAngle;
                plane.AngleIncrement = _raycastProperties.AngleIncrement;
                plane.Range = _raycastProperties.Range;
                Quaternion roll = Quaternion.FromAxisAngle(0, 0, 1, (float)(i * _coneResolution * Math.PI / 180.0));
                plane.OriginPose = new Pose(State.Pose.Position, Multiply(State.Pose.Orientation, roll));

                RaycastResult result;
                if (PhysicsEngine.Raycast2D(plane).Test(out result) && null != result.ImpactPoints)
                    scan.ImpactPoints.AddRange(result.ImpactPoints);
            }
            return scan;
        }

        private static Quaternion Multiply(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.W * b.X + a.X * b.W + a.Y * b.Z - a.Z * b.Y,
                a.W * b.Y - a.X * b.Z + a.Y * b.W + a.Z * b.X,
                a.W * b.Z + a.X * b.Y - a.Y * b.X + a.Z * b.W,
                a.W * b.W - a.X * b.X - a.Y * b.Y - a.Z * b.Z);
        }
    }
}
