using System;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Robotics.PhysicalModel;
using Microsoft.Robotics.Simulation.Engine;
using Microsoft.Robotics.Simulation.Physics;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoVo.Robotics.Simulation.Entities
{
    /// <summary>
    /// A wheel that counts how far it has turned, so the simulated encoders and the drive's distance and
    /// rotation commands can read it.
    /// </summary>
    [DataContract]
    public class RotatingWheelEntity : VisualEntity
    {
        private WheelShape _wheel;
        private double _rotations;

        /// <summary>
        /// Builds the wheel shape from the properties at once, so its material can be set before the wheel is
        /// initialized.
        /// </summary>
        public RotatingWheelEntity(WheelShapeProperties wheelShape)
        {
            _wheel = new WheelShape(wheelShape);
            State.Name = wheelShape.Name;
            State.Pose = wheelShape.LocalPose;
        }

        /// <summary>
        /// The wheel as the drive sees it: axle speed, motor torque and radius.
        /// </summary>
        [DataMember]
        public WheelShape Wheel
        {
            get { return _wheel; }
            set { _wheel = value; }
        }

        /// <summary>
        /// The same shape, as built from its properties (material, size).
        /// </summary>
        public WheelShape WheelShape
        {
            get { return _wheel; }
            set { _wheel = value; }
        }

        /// <summary>
        /// Turns made since the wheel was created, forward positive. A negative axle speed rolls the wheel
        /// forward (the drive ramps the axle speed toward minus its target), so each frame adds minus the axle
        /// speed times the frame's time, over one turn of 2 PI radians.
        /// </summary>
        public double Rotations
        {
            get { return _rotations; }
            set { _rotations = value; }
        }

        public override void Initialize(GraphicsDevice device, PhysicsEngine physicsEngine)
        {
            try
            {
                InitError = string.Empty;
                State.PhysicsPrimitives.Add(_wheel);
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
            _rotations -= _wheel.AxleSpeed * update.ElapsedTime / (2.0 * Math.PI);
            base.Update(update);
        }
    }
}
