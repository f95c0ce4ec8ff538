/*
 * Defines the CoroBot as a four-wheel skid-steered entity with fixed dimensions and no sensors.
 * The positioned constructor fills in the base class's mass, chassis and wheel geometry fields,
 * builds the chassis box shape, and sets the meshes and colour. The base class's Initialize later
 * builds the physics entity and the wheels from those values. Two encoder settings are also
 * carried as serialized data members.
 */
using System;
using MR = Microsoft.Robotics.Simulation;
using Microsoft.Robotics.Simulation.Engine;
using Microsoft.Robotics.Simulation.Physics;
using Microsoft.Robotics.PhysicalModel;
using Microsoft.Dss.Core.Attributes;
using NorvoVo.ClassPack;

namespace NorvoVo.Robotics.Simulation.Entities //changed in CoroBot
{
    /// <summary>
    ///this class is the minimal version of the CoroBot
    ///it only contains basic properties specific to CoroBot and its dimentions.
    ///no sensors included.
    /// </summary>
    [DataContract()]
    [CLSCompliant(true)]
    public class CoroBotMotorBase : SkidSteering4WheelEntity //changed in CoroBot
    {
        private int _encoderTicksPerRevolution;
        [DataMember]
        public int EncoderTicksPerRevolution
        {
            get { return _encoderTicksPerRevolution; }
            set { _encoderTicksPerRevolution = value; }
        }

        private int _encoderUpdateInterval;
        [DataMember]
        public int EncoderUpdateInterval
        {
            get { return _encoderUpdateInterval; }
            set { _encoderUpdateInterval = value; }
        }

        /// <summary>
        /// Leaves every dimension field at zero and builds no chassis shape; only the positioned
        /// constructor below sets these up.
        /// </summary>
        public CoroBotMotorBase() : base() { LicenseChecker.Check(); }
        public CoroBotMotorBase(Microsoft.Robotics.PhysicalModel.Vector3 initialPos, float initialRot, string name)
            : base() //system should call default constructor here
        {
            LicenseChecker.Check();
            // The base class reads these fields when it builds the wheels during Initialize, so
            // they must be set here, before the entity is initialized.
            MASS = 8.12f;
            CHASSIS_DIMENSIONS = new Vector3(.279f, .178f, .216f);
            CHASSIS_CLEARANCE = 0.000f;
            FRONT_AXLE_DEPTH_OFFSET = .092f;
            REAR_AXLE_DEPTH_OFFSET = .092f;
            ROBOT_STANCE = .226f;
            WHEEL_MASS = 0.01f;
            WHEEL_RADIUS = 0.0548f;
            WHEEL_WIDTH = .053f;
            EncoderTicksPerRevolution = 2496;
            EncoderUpdateInterval = 100;

            State.Name = name;
            State.MassDensity.Mass = MASS;
            State.Pose.Position = initialPos;
            State.Pose.Orientation = Quaternion.FromAxisAngle(0.0f, 1.0f, 0.0f, initialRot);
            // The center of mass sits 0.035 below the entity origin.
            State.MassDensity.CenterOfMass = new Pose(new Vector3(0, -0.035f, 0));

            State.MassDensity.LinearDamping = 20.0f;
            State.MassDensity.AngularDamping = 20.0f;

            // The box center is raised by the clearance plus half the box height, here 0 + 0.178 /
            // 2 = 0.089, so the bottom of the box sits at the clearance height.
            BoxShapeProperties chassisShapeProperties = new BoxShapeProperties("chassis", MASS,
                new Pose(new Vector3(0.0f, CHASSIS_CLEARANCE + CHASSIS_DIMENSIONS.Y / 2, 0.0f)),CHASSIS_DIMENSIONS);
            chassisShapeProperties.Material = new MaterialProperties("high friction",0.1f, 1.0f, 20.0f);
            chassisShapeProperties.Name = "Chassis";
            ChassisShape = new BoxShape(chassisShapeProperties);

            // The base class multiplies power and torque requests by this value, so a power of 0.5
            // becomes an axle target of 5.
            MotorTorqueScaling = 10.0f;
            State.Assets.Mesh = @"CoroBot_BodyLogo.obj";
            ChassisShape.State.DiffuseColor = new Vector4(0.8f,0.25f,0.25f,1.0f);
            WheelMesh = @"CoroBot_Wheel.obj";

            // Each value becomes the Y component of MeshRotation for the wheels on that side when
            // the base class builds them: 0 on the right and 180 on the left.
            RightSideWheelRotation = 0f;
            LeftSideWheelRotation = 180f;
        }
    }
}
