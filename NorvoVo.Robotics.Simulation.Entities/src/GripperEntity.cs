using System;
using System.Collections.Generic;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Robotics.PhysicalModel;
using Microsoft.Robotics.Simulation;
using Microsoft.Robotics.Simulation.Engine;
using Microsoft.Robotics.Simulation.Physics;
using NorvoVo.ClassPack;
//core xna support
using Microsoft.Xna.Framework.Graphics;
using xna = Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.ComponentModel;

namespace NorvoVo.Robotics.Simulation.Entities
{
    public class GripperEntity : VisualEntity
    {
        public const float BASE_MASS = 0.01f;
        public const float BASE_DIM_X = 0.054f;
        public const float BASE_DIM_Y = 0.019f;
        public const float BASE_DIM_Z = 0.036f;
        public const float BASE_MESH_Z_OFFSET = -0.01f;

        public const float FINGER_MASS = 0.01f;
        public const float FINGER_DIM_X = 0.012f;
        public const float FINGER_DIM_Y = 0.03f;
        public const float FINGER_DIM_Z = 0.015f;
        public const float FINGER_MESH_Y_OFFSET = -0.01f;

        private const int _jointCount = 2;
        [DataMember,
         Description("The number of joints in the entity.")]
        public int JointCount
        {
            get { return _jointCount; }
        }

        private List<Joint> _joints = new List<Joint>();
        [Description("All of the joints in the entity.")]
        [DataMember]
        public List<Joint> Joints
        {
            get { return _joints; }
            set { _joints = value; }
        }

        private List<ArmLinkEntity> _links = new List<ArmLinkEntity>();

        //Coefficient(s) of friction
        MaterialProperties gripperMaterial = new MaterialProperties("GripperMaterial", 0.0f, 1.0f, 1.0f);

        ArmLinkEntity _gripperBase = null;
        ArmLinkEntity _leftFinger = null;
        ArmLinkEntity _rightFinger = null;

        /// <summary>
        /// Default constructor
        /// </summary>
        public GripperEntity()
        {
            // The default constructor builds no joints or links; the gripper is then populated
            // only through the serialized properties and PostDeserialize.
            LicenseChecker.Check();
        }
        
        public GripperEntity(Vector3 position)
            : this(new Pose(position))
        {
        }

        public GripperEntity(Pose initialPose)
        {
            LicenseChecker.Check();
            State.Pose = initialPose;

            // Builds exactly two joints: index 0 drives the left finger and index 1 drives the
            // right finger.
            for (int i = 0; i < _jointCount; i++)
            {
                JointLinearProperties linearProperties = new JointLinearProperties();
                // Each finger joint is position driven along X only; the spring and damper values
                // set how stiffly the finger tracks the target set by SetGripper.
                linearProperties.XDrive = new JointDriveProperties(
                            JointDriveMode.Position,
                            new SpringProperties(150000, 10000, 0),
                            10000 * 1500f
                        );
                //X motion
                linearProperties.XMotionMode = JointDOFMode.Free;

                PhysicsJoint newJoint = PhysicsJoint.Create(new JointProperties(
                    linearProperties,
                    new EntityJointConnector[2]
                ));
                //Name
                newJoint.State.Name = "JointGripper" + i;

                //Projection properties mitigate motor artifacts at the cost of visual accuracy
                newJoint.State.Projection = new JointProjectionProperties();
                // Projection snaps the bodies back when they drift more than 1 mm or 0.001 rad
                // apart.
                newJoint.State.Projection.ProjectionMode = JointProjectionMode.PointMinimumDistance;
                newJoint.State.Projection.ProjectionDistanceThreshold = .001f;
                newJoint.State.Projection.ProjectionAngleThreshold = .001f;

                //Add it to the list
                Joints.Add(newJoint);
            }
            // This replaces the material built at the field initializer, so the field's values
            // never reach the fingers when this constructor runs.
            gripperMaterial = new MaterialProperties("GripperMaterial", 0.0001f, 0.9998f, 0.9999f);
            gripperMaterial.Advanced = new MaterialAdvancedProperties();
            // With Multiply, the effective friction against another surface is the product of both
            // coefficients, so a contact with a material of 0.5 gives about 0.9998 × 0.5 ≈ 0.4999.
            gripperMaterial.Advanced.FrictionCombineMode = CoefficientsCombineMode.Multiply;
            gripperMaterial.Advanced.RestitutionCombineMode = CoefficientsCombineMode.Average;

            // Always true in this constructor because the fields start null; the links are built
            // once per construction.
            if (null == _gripperBase)
            {
                // Order matters: CreateBase must run before the finger methods so that the base
                // link is first in _links, and each joint must have both connector slots filled
                // before the entity references are assigned below.
                CreateBase(_joints[0], _joints[1]);
                CreateLeftFinger(_joints[0]);
                CreateRightFinger(_joints[1]);

                SetAllDamping(_links);
            }

            //Connect everything up
            _gripperBase.LowerJoint = _joints[0];
            // Connector index 0 is the base and index 1 the finger, matching how CreateBase fills
            // Connectors[0] and the finger methods fill Connectors[1]; swapping them would reverse
            // which body the drive pushes.
            _gripperBase.LowerJoint.State.Connectors[0].Entity = _gripperBase;
            _gripperBase.LowerJoint.State.Connectors[1].Entity = _leftFinger;
            _gripperBase.UpperJoint = _joints[1];
            _gripperBase.UpperJoint.State.Connectors[0].Entity = _gripperBase;
            _gripperBase.UpperJoint.State.Connectors[1].Entity = _rightFinger;

            _leftFinger.LowerJoint = _joints[0];
            _rightFinger.LowerJoint = _joints[1];
        }

        private void SetAllDamping(List<ArmLinkEntity> linkList)
        {
            foreach (ArmLinkEntity link in linkList)
            {
                link.State.MassDensity.AngularDamping = 1.0f;
                link.State.MassDensity.LinearDamping = 1.0f;
            }
        }

        [DataMember]
        public ArmLinkEntity GripperBase
        {// These fields have public setters because otherwise they don't get drilled correctly for serialization.
            get { return _gripperBase; }
            set { _gripperBase = value; }
        }
        
        #region Link Creation
        private void CreateBase(Joint jLeft, Joint jRight)
        {
            // The name jUpper holds the left joint and jLower holds the right joint, so these
            // names are reversed relative to the parameters.
            PhysicsJoint jUpper = (PhysicsJoint)jLeft;
            PhysicsJoint jLower = (PhysicsJoint)jRight;

            //Create the shape
            BoxShape baseShape = new BoxShape(
                new BoxShapeProperties(
                    BASE_MASS,//Mass
                    new Pose(),//Pose
                    new Vector3(BASE_DIM_X, BASE_DIM_Y, BASE_DIM_Z)//BoxSize
                )
            );

            //Connect to the joint
            jUpper.State.Connectors[0] = new EntityJointConnector(
                null,//Entity, not referencing any other entity at construction
                new Vector3(0.0f, 0.0f, 1.0f),//connector axis
                new Vector3(1.0f, 0.0f, 0.0f),//connector normal
                new Vector3(-0.006f, .0095f, 0.0f)//Offset, x = parallel component, y = height, z = perpendicular length
                );
            // The two base connectors sit 6 mm either side of the centre along X, so each finger
            // slides from its own anchor point.
            jLower.State.Connectors[0] = new EntityJointConnector(
                null,//Entity, not referencing any other entity at construction
                new Vector3(0.0f, 0.0f, 1.0f),//connector axis
                new Vector3(1.0f, 0.0f, 0.0f),//connector normal
                new Vector3(0.006f, .0095f, 0.0f)//Offset, x = parallel component, y = height, z = perpendicular length
                );

            ArmLinkEntity baseEntity = new ArmLinkEntity("GripperBase", "TaltaRex_GripperBase.obj", new Pose(new Vector3(0.0f, 0.0f, BASE_MESH_Z_OFFSET)));
            // Every link starts at the gripper's position; the joints then pull the fingers to
            // their connector offsets once the physics runs.
            baseEntity.State.Pose.Position = State.Pose.Position;
            baseEntity.UpperJoint = jUpper;
            baseEntity.LowerJoint = jLower;
            baseEntity.BoxShape = baseShape;

            _gripperBase = baseEntity;
            _links.Add(baseEntity);
        }

        [DataMember]
        public ArmLinkEntity GripperLeftFinger
        {// These fields have public setters because otherwise they don't get drilled correctly for serialization.
            get { return _leftFinger; }
            set { _leftFinger = value; }
        }

        private void CreateLeftFinger(Joint jLeft) 
        {
            PhysicsJoint jLower = (PhysicsJoint)jLeft;

            jLower.State.Connectors[1] = new EntityJointConnector(
                null,//Entity, not referencing any other entity at construction
                new Vector3(0.0f, 0.0f, 1.0f),
                new Vector3(1.0f, 0.0f, 0.0f),
                new Vector3(0.0f, -0.015f, 0.0f)
                );

            // The left jaw mesh is rotated 180° about Y so that it mirrors the right jaw, which
            // reuses the same mesh file.
            ArmLinkEntity entity = new ArmLinkEntity("GripperLeftFinger", "TaltaRex_GripperJaw.obj", new Pose(new Vector3(0.0f, FINGER_MESH_Y_OFFSET, 0.0f), TypeConversion.FromXNA(xna.Quaternion.CreateFromAxisAngle(new xna.Vector3(0.0f, 1.0f, 0.0f), (float)System.Math.PI))));
            entity.State.Pose.Position = State.Pose.Position;
            entity.LowerJoint = jLower;

            // The fingers are shaped as boxes for collision purposes; only the fingers receive the
            // gripper material, while the base keeps its default material.
            entity.BoxShape = new BoxShape(new BoxShapeProperties(FINGER_MASS, new Pose(new Vector3(0.0f,0.0f,0.0f)), new Vector3(FINGER_DIM_X, FINGER_DIM_Y, FINGER_DIM_Z)));
            
            //Use the gripper material
            entity.BoxShape.State.Material = gripperMaterial;

            _leftFinger = entity;
            _links.Add(entity);
        }

        [DataMember]
        public ArmLinkEntity GripperRightFinger
        {// These fields have public setters because otherwise they don't get drilled correctly for serialization.
            get { return _rightFinger; }
            set { _rightFinger = value; }
        }

        private void CreateRightFinger(Joint jRight)
        {
            PhysicsJoint jLower = (PhysicsJoint)jRight;

            jLower.State.Connectors[1] = new EntityJointConnector(
                null,//Entity, not referencing any other entity at construction
                new Vector3(0.0f, 0.0f, 1.0f),
                new Vector3(1.0f, 0.0f, 0.0f),
                new Vector3(0.0f, -0.015f, 0.0f)
                );

            ArmLinkEntity entity = new ArmLinkEntity("GripperRightFinger", "TaltaRex_GripperJaw.obj", new Pose(new Vector3(0.0f, FINGER_MESH_Y_OFFSET, 0.0f)));
            entity.State.Pose.Position = State.Pose.Position;
            entity.LowerJoint = jLower;

            entity.BoxShape = new BoxShape(new BoxShapeProperties(FINGER_MASS, new Pose(new Vector3(0.0f,0.0f,0.0f)), new Vector3(FINGER_DIM_X, FINGER_DIM_Y, FINGER_DIM_Z)));

            //Use the Gripper material
            entity.BoxShape.State.Material = gripperMaterial;

            _rightFinger = entity;
            _links.Add(entity);
        }
        #endregion "Link Creation"

        #region Serialization For Adding Entities To New World
        /// <summary>
        /// The gripper entity is about to be serialized, so prepare for that.
        /// </summary>
        public override void PreSerialize()
        {
            base.PreSerialize();
            PrepareJointsForSerialization();
        }

        /// <summary>
        /// Restore the joint connectivity to match the current in-memory configuration.  The gleaned
        /// link entity references in the connectors will not match the deserialized entities in the joint,
        /// so re-connect them.
        /// </summary>
        public override void PostDeserialize()
        {
            base.PostDeserialize();
            Dictionary<string, Entity> childEntities;
            Dictionary<string, Joint> childJoints;
            RestoreJointConnectivity(out childEntities, out childJoints);
            // The link list is not serialized, so it is rebuilt from the three serialized link
            // properties in the same base, left, right order used at construction.
            _links = new List<ArmLinkEntity>();
            _links.Add(_gripperBase);
            _links.Add(_leftFinger);
            _links.Add(_rightFinger);
        }

        /// <summary>
        /// Returns all child entities not otherwise referenced that need deserialization.
        /// Added since it may be necessary to acquire this information in PreSerialize(),
        /// just before serialization occurs.
        /// </summary>
        /// <returns></returns>
        public override List<VisualEntity> GetNonChildEntities()
        {
            // The links are not child entities, so they are added here so that they serialize and
            // restore along with the gripper.
            List<VisualEntity> allEntities = base.GetNonChildEntities();

            allEntities.Add(_gripperBase);
            allEntities.Add(_leftFinger);
            allEntities.Add(_rightFinger);

            return allEntities;
        }
        #endregion Serialization

        #region Entity Behavioral Functions
        public override void Initialize(Microsoft.Xna.Framework.Graphics.GraphicsDevice device, PhysicsEngine physicsEngine)
        {
            //begin
            try
            {
                //Kind of a hack to reinitialize on subsequent calls.
                InitError = string.Empty;

                base.Initialize(device, physicsEngine);

                // Links must be initialized so that their physics bodies exist before the joints
                // that connect them are inserted below.
                foreach (ArmLinkEntity link in _links)
                {
                    link.Parent = this;
                    link.Initialize(device, physicsEngine);
                    // A high solver iteration count helps keep the stiff position drives from
                    // jittering or separating the small, light links.
                    link.PhysicsEntity.SolverIterationCount = 128;
                }

                for (int i = 0; i < _jointCount; i++)
                {
                    physicsEngine.InsertJoint((PhysicsJoint)_joints[i]);
                }

                xna.Vector3 sphereCenter = xna.Vector3.Zero;
                // Max with zero has no effect on the constant; the sphere is a fixed 4.9 cm radius
                // about the entity origin.
                float sphereRadius = Math.Max(0.0f, 0.049f);
                EntityBoundingSphere = new xna.BoundingSphere(sphereCenter, sphereRadius);
            }
            catch (Exception ex)
            {
                // Failures are recorded in InitError instead of being thrown, so the caller has to
                // check HasBeenInitialized.
                HasBeenInitialized = false;
				
                InitError = ex.ToString();
            }
            //end
        }

        /// <summary>
        /// User defined update routine updates each link of the gripper
        /// </summary>
        /// <param name="update"></param>
        public override void Update(FrameUpdate update)
        {
            base.Update(update);

            foreach(ArmLinkEntity link in _links)
                link.Update(update);
        }

        /// <summary>
        /// User defined visualization routine renders each link of the gripper.
        /// </summary>
        /// <param name="renderMode"></param>
        /// <param name="transforms"></param>
        /// <param name="currentCamera"></param>
        public override void Render(Microsoft.Robotics.Simulation.Engine.VisualEntity.RenderMode renderMode, MatrixTransforms transforms, CameraEntity currentCamera)
        {
            base.Render(renderMode, transforms, currentCamera);

            foreach (ArmLinkEntity link in _links)
                link.Render(renderMode, transforms, currentCamera);
        }
        #endregion Behavior

        #region Convenience Functions

        /// <summary>
        /// Sets the gripper width
        /// </summary>
        /// <param name="gripperWidth">desired width in meters</param>
        public void SetGripper(double gripperWidth)
        {
            // Each finger moves half of the requested width in opposite directions; for example, a
            // width of 0.04 m sends targets of -0.02 and +0.02 on X.
            float trueDistance = (float)gripperWidth / 2.0f;

            Task<Joint, Pose> taskSetGripperOne = new Task<Joint, Pose>(
                        _joints[0],
                        new Pose(new Vector3(-trueDistance, 0, 0)),
                        SetJointTargetPoseInternal
                    );
            // Joint drives are set through the deferred queue so that the change runs on the
            // simulation thread and not on the caller's thread.
            DeferredTaskQueue.Post(taskSetGripperOne);
            Task<Joint, Pose> taskSetGripperTwo = new Task<Joint, Pose>(
                        _joints[1],
                        new Pose(new Vector3(trueDistance, 0, 0)),
                        SetJointTargetPoseInternal
                    );
            DeferredTaskQueue.Post(taskSetGripperTwo);

        }

        private void SetJointTargetPoseInternal(Joint j, Pose pose)
        {
            //Must run in main thread context
            //Actuate the joint
            if (null != j.State.Linear)
                ((PhysicsJoint)j).SetLinearDrivePosition(pose.Position);

            // Only drives that exist are set; these joints have linear properties only, so just
            // the position is applied.
            if (null != j.State.Angular)
                ((PhysicsJoint)j).SetAngularDriveOrientation(pose.Orientation);
        }
        #endregion Convenience Functions
    }
}
