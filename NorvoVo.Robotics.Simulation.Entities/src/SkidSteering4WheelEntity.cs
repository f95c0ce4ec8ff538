/*
 * Models a four-wheel skid-steered robot as a chassis box plus four wheel child entities whose
 * speeds are set per side. Initialize builds the chassis from dimension fields that a subclass
 * sets, and builds all four wheels if any is missing; it then initializes each wheel before the
 * base. Control methods only write per-wheel target velocities and the DistanceToTravel and
 * TargetAngle goals. Each Update steps every wheel's axle speed relative to its target, then stops
 * all wheels once the distance or heading goal is met. Update, Render and Dispose all forward to
 * the four wheels.
 */
using System;
using Microsoft.Dss.Core.Attributes;
using System.ComponentModel;
using Microsoft.Robotics.PhysicalModel;
using MR = Microsoft.Robotics.Simulation;
using Microsoft.Robotics.Simulation.Engine;
using Microsoft.Robotics.Simulation.Physics;
using Microsoft.Xna.Framework.Graphics;
using xna = Microsoft.Xna.Framework;
using Microsoft.Robotics.Simulation;
using NorvoVo.ClassPack;

namespace NorvoVo.Robotics.Simulation.Entities
{
    /// <summary>
    /// A skid steered robot with four wheels.
    /// 
    /// Extends the VisualEntity.  The wheels are built as child entities, and the robot can be driven by velocity,
    /// motor torque, a distance to travel or a rotation.  
    /// </summary>
    [Editor(typeof(Microsoft.Robotics.Simulation.GenericObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [DataContract()]
    [CLSCompliant(true)]
    [Browsable(false)]
    public class SkidSteering4WheelEntity : VisualEntity
    {
        /// <summary>
        /// Axle speed change applied per Update to each wheel that is still away from its target;
        /// MIN_VELOCITY and MAX_VELOCITY bound the linear speed that SetVelocity accepts.
        /// </summary>
        private const float SPEED_DELTA = 0.50f;
        private const float MAX_VELOCITY = 20.0f;
        private const float MIN_VELOCITY = -20.0f;

        /// <summary>
        /// These stay zero unless a subclass sets them before Initialize;
        /// ProgrammaticallyBuildModel reads them to place and size the wheels.
        /// </summary>
        public float MASS;
        protected Vector3 CHASSIS_DIMENSIONS;
        protected float CHASSIS_CLEARANCE;
        protected float WHEEL_MASS;
        protected float WHEEL_RADIUS;
        protected float WHEEL_WIDTH;


        protected float ROBOT_STANCE;
        protected float FRONT_AXLE_DEPTH_OFFSET;
        protected float REAR_AXLE_DEPTH_OFFSET;

        #region Properties

        /// <summary>
        /// Mesh file given to each wheel only when ProgrammaticallyBuildModel creates it; changing
        /// it afterwards does not reach wheels already built.
        /// </summary>
        private string _wheelMesh;
        [DataMember]
        [Description("True if the drive mechanism is enabled.")]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }
        private bool _isEnabled;

        [DataMember]
        [Description("Scaling factor to apply to motor torque requests.")]
        public float MotorTorqueScaling
        {
            get { return _motorTorqueScaling; }
            set { _motorTorqueScaling = value; }
        }
        private float _motorTorqueScaling;

        /// <summary>
        /// If all four wheels are already set, for example restored as data members,
        /// ProgrammaticallyBuildModel keeps them; if any one of them is null, all four are rebuilt.
        /// </summary>
        [DataMember]
        [Description("Right front wheel child entity.")]
        public RotatingWheelEntity RightFrontWheel
        {
            get { return _rightFrontWheel; }
            set { _rightFrontWheel = value; }
        }
        private RotatingWheelEntity _rightFrontWheel;
        [DataMember]
        [Description("Right back wheel child entity.")]
        public RotatingWheelEntity RightBackWheel
        {
            get { return _rightBackWheel; }
            set { _rightBackWheel = value; }
        }
        private RotatingWheelEntity _rightBackWheel;
        [DataMember]
        [Description("Left front wheel child entity.")]
        public RotatingWheelEntity LeftFrontWheel
        {
            get { return _leftFrontWheel; }
            set { _leftFrontWheel = value; }
        }
        private RotatingWheelEntity _leftFrontWheel;
        [DataMember]
        [Description("Left back wheel child entity.")]
        public RotatingWheelEntity LeftBackWheel
        {
            get { return _leftBackWheel; }
            set { _leftBackWheel = value; }
        }
        private RotatingWheelEntity _leftBackWheel;
        [DataMember]
        [Description("Chassis physics shapes.")]
        public BoxShape ChassisShape
        {
            get { return _chassisShape; }
            set { _chassisShape = value; }
        }
        private BoxShape _chassisShape;
        #endregion

        /// <summary>
        /// The name of the wheel mesh file
        /// </summary>
        public string WheelMesh
        {
            get { return _wheelMesh; }
            set { _wheelMesh = value; }
        }

        /// <summary>
        /// how much to scale the wheels by so they fit the model of the robot
        /// </summary>
        public float WheelMeshScale
        {
            get { return _wheelMeshScale; }
            set { _wheelMeshScale = value; }
        }
        /// <summary>
        /// Applied to all three axes of every wheel mesh at build time; the default of 1 keeps the
        /// mesh at its own size.
        /// </summary>
        private float _wheelMeshScale = 1f;

        /// <summary>
        /// Becomes the Y component of MeshRotation for the wheels on that side when they are built.
        /// </summary>
        public float LeftSideWheelRotation
        {
            get { return _leftSideWheelRotation; }
            set { _leftSideWheelRotation = value; }
        }
        private float _leftSideWheelRotation = 0f;

        public float RightSideWheelRotation
        {
            get { return _rightSideWheelRotation; }
            set { _rightSideWheelRotation = value; }
        }
        private float _rightSideWheelRotation = 0f;

        public SkidSteering4WheelEntity()
            : base()
        {
            LicenseChecker.Check();
        }


        #region Initialization and Rendering
        // Sets up the entity properties and loads the corresponding assets
        //
        public override void Initialize(GraphicsDevice device, PhysicsEngine physicsEngine)
        {
            // Order matters here: the model and the wheels must exist before their parents are set
            // and they are initialized, and the base is initialized last.
            try
            {
                InitError = string.Empty;
                ProgrammaticallyBuildModel(device, physicsEngine);
                _leftFrontWheel.Parent = this;
                _rightFrontWheel.Parent = this;
                _leftBackWheel.Parent = this;
                _rightBackWheel.Parent = this;
                _leftFrontWheel.Initialize(device, physicsEngine);
                _rightFrontWheel.Initialize(device, physicsEngine);
                _leftBackWheel.Initialize(device, physicsEngine);
                _rightBackWheel.Initialize(device, physicsEngine);
                base.Initialize(device, physicsEngine);
            }
            catch (Exception e)
            {
                // On any failure the partly created physics entity is removed and the exception
                // text is kept in InitError. The entity is left marked uninitialized instead of
                // the exception propagating.
                if (null != PhysicsEntity)
                    PhysicsEngine.DeleteEntity(PhysicsEntity);
                HasBeenInitialized = false;
                InitError = e.ToString();
            }
        }

        public void ProgrammaticallyBuildModel(GraphicsDevice device, PhysicsEngine physicsEngine)
        {
            // The chassis has to be in PhysicsPrimitives before CreateAndInsertPhysicsEntity runs,
            // so that it becomes part of the physics entity; with no chassis shape, the entity is
            // created without one.
            if (null != _chassisShape)
                State.PhysicsPrimitives.Add(_chassisShape);

            CreateAndInsertPhysicsEntity(physicsEngine);
            PhysicsEntity.SolverIterationCount = 64;

            // A single tire description object is shared by all four wheels built below.
            TireForceFunctionDescription tireDesc = new TireForceFunctionDescription();
            tireDesc.AsymptoteSlip = 2.0f;
            tireDesc.AsymptoteValue = 0.01f;
            tireDesc.ExtremumSlip = 1.00f;
            tireDesc.ExtremumValue = 0.03f;
            tireDesc.StiffnessFactor = 1e6f;

            WheelShapeProperties wheelProperties;

            // Wheels are placed at x = ±ROBOT_STANCE/2 (negative on the left), y = WHEEL_RADIUS/2,
            // and z = -FRONT_AXLE_DEPTH_OFFSET at the front or +REAR_AXLE_DEPTH_OFFSET at the
            // back. With the CoroBot values, the left front wheel sits at (-0.113, 0.0274,
            // -0.092).
            if (null == _leftFrontWheel || null == _rightFrontWheel || null == _leftBackWheel || null == _rightBackWheel)
            {
                //left front wheel
                wheelProperties = new WheelShapeProperties(
                "front left wheel", WHEEL_MASS, WHEEL_RADIUS);
                wheelProperties.Flags |= WheelShapeBehavior.SteerableWheel;
                // The inner radius is 70% of the outer one, e.g. 0.7 × 0.0548 = 0.03836 for the
                // CoroBot.
                wheelProperties.InnerRadius = 0.7f * wheelProperties.Radius;
                wheelProperties.LocalPose = new Pose(new Vector3(-ROBOT_STANCE / 2, WHEEL_RADIUS / 2, -FRONT_AXLE_DEPTH_OFFSET));
                wheelProperties.TireLateralForceFunction = tireDesc;

                _leftFrontWheel = new RotatingWheelEntity(wheelProperties);
                // Wheel names carry this entity's name as a prefix; for example, a robot named
                // "bot" gives "bot:FrontLeftWheel".
                _leftFrontWheel.State.Name = State.Name + ":FrontLeftWheel";

                _leftFrontWheel.State.Assets.Mesh = _wheelMesh;
                _leftFrontWheel.MeshScale = new Vector3(_wheelMeshScale, _wheelMeshScale, _wheelMeshScale);
                _leftFrontWheel.MeshRotation = new Vector3(0f, _leftSideWheelRotation, 0f);
                _leftFrontWheel.Parent = this;
                _leftFrontWheel.WheelShape.State.Material = new MaterialProperties("left front wheel friction", 0.5f, 0.0f, 1.0f);

                //right front wheel
                wheelProperties = new WheelShapeProperties(
                "front right wheel", WHEEL_MASS, WHEEL_RADIUS);
                wheelProperties.Flags |= WheelShapeBehavior.SteerableWheel;
                wheelProperties.InnerRadius = 0.7f * wheelProperties.Radius;
                wheelProperties.LocalPose = new Pose(new Vector3(ROBOT_STANCE / 2, WHEEL_RADIUS / 2, -FRONT_AXLE_DEPTH_OFFSET));
                wheelProperties.TireLateralForceFunction = tireDesc;

                _rightFrontWheel = new RotatingWheelEntity(wheelProperties);
                _rightFrontWheel.State.Name = State.Name + ":FrontRightWheel";
                _rightFrontWheel.State.Assets.Mesh = _wheelMesh;
                _rightFrontWheel.MeshScale = new Vector3(_wheelMeshScale, _wheelMeshScale, _wheelMeshScale);
                _rightFrontWheel.MeshRotation = new Vector3(0f, _rightSideWheelRotation, 0f);
                _rightFrontWheel.Parent = this;
                _rightFrontWheel.WheelShape.State.Material = new MaterialProperties("right front wheel friction", 0.5f, 0.0f, 1.0f);

                //left back wheel
                wheelProperties = new WheelShapeProperties(
                "back left wheel", WHEEL_MASS, WHEEL_RADIUS);
                wheelProperties.Flags |= WheelShapeBehavior.SteerableWheel;
                wheelProperties.InnerRadius = 0.7f * wheelProperties.Radius;
                wheelProperties.LocalPose = new Pose(new Vector3(-ROBOT_STANCE / 2, WHEEL_RADIUS / 2, REAR_AXLE_DEPTH_OFFSET));
                wheelProperties.TireLateralForceFunction = tireDesc;

                _leftBackWheel = new RotatingWheelEntity(wheelProperties);
                _leftBackWheel.State.Name = State.Name + ":BackLeftWheel";
                _leftBackWheel.State.Assets.Mesh = _wheelMesh;
                _leftBackWheel.MeshScale = new Vector3(_wheelMeshScale, _wheelMeshScale, _wheelMeshScale);
                _leftBackWheel.MeshRotation = new Vector3(0f, _leftSideWheelRotation, 0f);
                _leftBackWheel.Parent = this;
                _leftBackWheel.WheelShape.State.Material = new MaterialProperties("back left wheel friction", 0.5f, 0.0f, 1.0f);

                //right back wheel
                wheelProperties = new WheelShapeProperties(
                "back right wheel", WHEEL_MASS, WHEEL_RADIUS);
                wheelProperties.Flags |= WheelShapeBehavior.SteerableWheel;
                wheelProperties.InnerRadius = 0.7f * wheelProperties.Radius;
                wheelProperties.LocalPose = new Pose(new Vector3(ROBOT_STANCE / 2, WHEEL_RADIUS / 2, REAR_AXLE_DEPTH_OFFSET));
                wheelProperties.TireLateralForceFunction = tireDesc;

                _rightBackWheel = new RotatingWheelEntity(wheelProperties);
                _rightBackWheel.State.Name = State.Name + ":BackRightWheel";
                _rightBackWheel.State.Assets.Mesh = _wheelMesh;
                _rightBackWheel.MeshScale = new Vector3(_wheelMeshScale, _wheelMeshScale, _wheelMeshScale);
                _rightBackWheel.MeshRotation = new Vector3(0f, _rightSideWheelRotation, 0f);
                _rightBackWheel.Parent = this;
                _rightBackWheel.WheelShape.State.Material = new MaterialProperties("back right wheel friction", 0.5f, 0.0f, 1.0f);
            }

        }


        public override void Dispose()
        {
            // The null checks let Dispose run even when Initialize never built the wheels.
            if (null != _leftFrontWheel)
                _leftFrontWheel.Dispose();
            if (null != _rightFrontWheel)
                _rightFrontWheel.Dispose();
            if (null != _leftBackWheel)
                _leftBackWheel.Dispose();
            if (null != _rightBackWheel)
                _rightBackWheel.Dispose();
            base.Dispose();
        }

        // This method is periodically invoked by the runtime to update the geometry
        //
        public override void Update(FrameUpdate update)
        {
            //apply instantanious changes to wheel velocity change
            float leftFrontVelo = _leftFrontWheel.Wheel.AxleSpeed + _leftFrontTargetVelocity;
            float rightFrontVelo = _rightFrontWheel.Wheel.AxleSpeed + _rightFrontTargetVelocity;
            float leftBackVelo = _leftBackWheel.Wheel.AxleSpeed + _leftBackTargetVelocity;
            float rightBackVelo = _rightBackWheel.Wheel.AxleSpeed + _rightBackTargetVelocity;

            // Each sum is the wheel's axle speed plus its target, so the axle speed moves by
            // SPEED_DELTA toward the negative of the target. With a target of 2 from rest, the
            // speed goes 0, -0.5, -1.0, -1.5, -2.0 over four updates; after that the sum is 0 and
            // no further step is taken. A sum within 0.10 of zero leaves the wheel unchanged.
            if (Math.Abs(leftFrontVelo) > 0.10f)
            {
                if (leftFrontVelo > 0.0f)
                    _leftFrontWheel.Wheel.AxleSpeed -= SPEED_DELTA;
                else
                    _leftFrontWheel.Wheel.AxleSpeed += SPEED_DELTA;
            }

            if (Math.Abs(rightFrontVelo) > 0.10f)
            {
                if (rightFrontVelo > 0.0f)
                    _rightFrontWheel.Wheel.AxleSpeed -= SPEED_DELTA;
                else
                    _rightFrontWheel.Wheel.AxleSpeed += SPEED_DELTA;
            }

            if (Math.Abs(leftBackVelo) > 0.10f)
            {
                if (leftBackVelo > 0.0f)
                    _leftBackWheel.Wheel.AxleSpeed -= SPEED_DELTA;
                else
                    _leftBackWheel.Wheel.AxleSpeed += SPEED_DELTA;
            }

            if (Math.Abs(rightBackVelo) > 0.10f)
            {
                if (rightBackVelo > 0.0f)
                    _rightBackWheel.Wheel.AxleSpeed -= SPEED_DELTA;
                else
                    _rightBackWheel.Wheel.AxleSpeed += SPEED_DELTA;
            }

            // This is called before the distance and heading checks below, which read State.Pose.
            PhysicsEntity.UpdateState(true);

            // A DistanceToTravel of zero means there is no distance goal. Travel is measured as
            // the straight-line distance from the start position, not the length of the path, so a
            // curved path stops only once the endpoint is far enough away.
            if (DistanceToTravel > 0)
            {
                double traveledSoFar = Vector3.Length(State.Pose.Position - _startPoseForDriveDistance.Position);
                if (traveledSoFar >= DistanceToTravel)
                {
                    fullStop();
                    DistanceToTravel = 0;
                }
            }

            // A TargetAngle of Double.MaxValue means there is no rotation goal; otherwise the
            // robot stops once it is within 0.10 radians of the target heading.
            if (TargetAngle != Double.MaxValue)
            {
                if (Math.Abs(TargetAngle - CurrentHeading) < .10f)
                {
                    TargetAngle = Double.MaxValue;
                    fullStop();
                }
            }

            // The wheels are updated after their axle speeds change, and the base is updated last.
            _leftFrontWheel.Update(update);
            _rightFrontWheel.Update(update);
            _leftBackWheel.Update(update);
            _rightBackWheel.Update(update);
            base.Update(update);
        }

        /// <summary>
        /// Stops all wheel motion and resets the target rotation and DistanceToTravel properties
        /// </summary>
        private void fullStop()
        {
            // Clearing the targets as well as the axle speeds makes every sum in the next Update
            // zero, so no wheel is stepped again.
            ResetRotationDistance();
            _rightFrontWheel.Wheel.AxleSpeed = 0.00f;
            _leftFrontWheel.Wheel.AxleSpeed = 0.00f;
            _rightBackWheel.Wheel.AxleSpeed = 0.00f;
            _leftBackWheel.Wheel.AxleSpeed = 0.00f;
            _leftFrontTargetVelocity = 0.00f;
            _rightFrontTargetVelocity = 0.00f;
            _leftBackTargetVelocity = 0.00f;
            _rightBackTargetVelocity = 0.00f;
        }

        public override void Render(RenderMode renderMode, MatrixTransforms transforms, CameraEntity currentCamera)
        {
            _leftFrontWheel.Render(renderMode, transforms, currentCamera);
            _rightFrontWheel.Render(renderMode, transforms, currentCamera);
            _leftBackWheel.Render(renderMode, transforms, currentCamera);
            _rightBackWheel.Render(renderMode, transforms, currentCamera);
            base.Render(renderMode, transforms, currentCamera);
        }

        #endregion

        #region Robot Control

        /// <summary>
        /// Pose captured when DriveDistance starts; only its Position is read, in Update.
        /// </summary>
        private Pose _startPoseForDriveDistance;
        public double DistanceToTravel = 0.0f;

        /// <summary>
        /// Drives both sides at power × MotorTorqueScaling until Update sees the goal reached. A
        /// negative distance throws. A distance of 0 sets no distance goal, so the wheels keep
        /// their targets. A rotation goal that is already set is not cleared.
        /// </summary>
        public void DriveDistance(float distance, float power)
        {
            if (distance < 0)
            {
                throw new ArgumentOutOfRangeException("distance");
            }

            _startPoseForDriveDistance = this.State.Pose;
            DistanceToTravel = distance;
            SetAxleVelocity(power * _motorTorqueScaling, power * _motorTorqueScaling);
        }

        /// <summary>
        /// Double.MaxValue marks that no rotation is in progress; RotateDegrees stores the goal
        /// heading here in radians.
        /// </summary>
        public double TargetAngle = Double.MaxValue;

        public void RotateDegrees(float degrees, float power)
        {
            // The C# remainder keeps the sign of its left operand, so -450 becomes -90 and 450
            // becomes 90.
            degrees %= 360.0f;

            if (degrees >= 180)
            {
                // Turns of 180 degrees or more become the turn the other way; e.g. 270 becomes
                // -90 and 200 becomes -160.
                degrees = degrees - 360;
            }

            // The Euler Y value is taken as the heading in degrees; it is converted to radians
            // below.
            xna.Vector3 v = UIMath.QuaternionToEuler(this.State.Pose.Orientation);

            float newAngle = v.Y + degrees;

            TargetAngle = xna.MathHelper.ToRadians(newAngle);

            // The heading lies in -PI..PI, so a target past either end is wrapped by a whole turn;
            // e.g. heading 170 and a turn of 20 give -170 degrees.
            if (TargetAngle > Math.PI)
                TargetAngle = TargetAngle - 2 * Math.PI;
            else if (TargetAngle < -Math.PI)
                TargetAngle = TargetAngle + 2 * Math.PI;

            // A negative turn gives the left side +power × scaling and the right side the negated
            // value; a positive turn swaps the signs.
            if (degrees < 0)
            {
                SetAxleVelocity(power * _motorTorqueScaling, -power * _motorTorqueScaling);
            }
            else
            {
                SetAxleVelocity(-power * _motorTorqueScaling, power * _motorTorqueScaling);
            }
        }

        /// <summary>
        /// Obtains the current heading of the robot in radians.
        /// </summary>
        public float CurrentHeading
        {
            get
            {
                // This uses the same Euler Y reading as RotateDegrees, so the heading and
                // TargetAngle are compared in the same units.
                return xna.MathHelper.ToRadians(UIMath.QuaternionToEuler(this.State.Pose.Orientation).Y);
            }
        }

        /// <summary>
        /// Resets the target rotation property that gets set when either RotateDegrees or DriveDistance is called
        /// </summary>
        private void ResetRotationDistance()
        {
            // 0 and Double.MaxValue are the "no goal" values that Update checks for.
            DistanceToTravel = 0.0f;
            TargetAngle = Double.MaxValue;
        }

        /// <summary>
        /// Clears any distance or rotation goal, then sets per-side targets scaled by
        /// MotorTorqueScaling; for example, 0.5 with a scaling of 10 becomes 5.
        /// </summary>
        public void SetMotorTorque(float leftWheel, float rightWheel)
        {
            ResetRotationDistance();
            SetAxleVelocity(leftWheel * _motorTorqueScaling, rightWheel * _motorTorqueScaling);
        }

        public void SetVelocity(float value)
        {
            ResetRotationDistance();
            // The two-argument overload clears the goals again before it sets the targets.
            SetVelocity(value, value);
        }

        public void SetVelocity(float leftSide, float rightSide)
        {
            ResetRotationDistance();

            // Before Initialize has built the wheels, the call does nothing beyond clearing the
            // goals.
            if (null == _leftFrontWheel || null == _rightFrontWheel || null == _leftBackWheel || null == _rightBackWheel)
                return;

            // Speeds are clamped to ±20 and then divided by the front wheel radius, for both
            // sides, to give axle targets. With a radius of 0.0548, a speed of 1 becomes about
            // 18.25; a speed of 30 is first cut to 20, which gives about 365.
            leftSide = ValidateWheelVelocity(leftSide);
            rightSide = ValidateWheelVelocity(rightSide);

            SetAxleVelocity(leftSide / _leftFrontWheel.Wheel.State.Radius, rightSide / _rightFrontWheel.Wheel.State.Radius); // convert linear to axle speeds

        }

        /// <summary>
        /// Per-wheel targets read by Update; each call that sets them replaces the previous values.
        /// </summary>
        private float _leftFrontTargetVelocity = 0f;
        private float _rightFrontTargetVelocity = 0f;
        private float _leftBackTargetVelocity = 0f;
        private float _rightBackTargetVelocity = 0f;
        /// <summary>
        /// sets the target velocity of all four wheels at the same time
        /// </summary>        
        /// <param name="leftSide">velocity of left-side wheels</param>
        /// <param name="rightSide">velocity of right-side wheels</param>
        private void SetAxleVelocity(float leftSide, float rightSide)
        {
            _leftFrontTargetVelocity = leftSide;
            _leftBackTargetVelocity = leftSide;
            _rightFrontTargetVelocity = rightSide;
            _rightBackTargetVelocity = rightSide;
        }

        /// <summary>
        /// Unlike the other control methods, this overload leaves any distance or rotation goal in
        /// place and applies no scaling or clamping.
        /// </summary>
        public void SetAxleVelocity(float leftFront, float leftBack, float rightFront, float rightBack)
        {
            _leftFrontTargetVelocity = leftFront;
            _leftBackTargetVelocity = leftBack;
            _rightFrontTargetVelocity = rightFront;
            _rightBackTargetVelocity = rightBack;
        }

        /// <summary>
        /// Limits the value to the range MIN_VELOCITY to MAX_VELOCITY; values inside the range pass
        /// through unchanged.
        /// </summary>
        private float ValidateWheelVelocity(float value)
        {
            if (value > MAX_VELOCITY)
                return MAX_VELOCITY;
            if (value < MIN_VELOCITY)
                return MIN_VELOCITY;

            return value;
        }

        #endregion
    }
}
