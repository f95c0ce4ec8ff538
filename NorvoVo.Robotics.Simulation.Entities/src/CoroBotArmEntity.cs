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
    /// The CoroBot arm: a base link, the lower link (shoulder to elbow), the upper link (elbow to wrist) and a
    /// short wrist link that carries the gripper. Joints[0] is the shoulder and Joints[1] the elbow, both
    /// pitching about X; Joints[2] is the wrist, rolling about the upper link. Each joint is position driven:
    /// its target is a twist about the joint's own axis, as the arm services give it (an angle about X).
    /// </summary>
    [DataContract]
    public class CoroBotArmEntity : VisualEntity
    {
        /// <summary>
        /// Link lengths in meters; the lower and upper ones are the arm's (see QuaveZa's defaults).
        /// </summary>
        private const float BASE_LENGTH = 0.04f;
        private const float LOWER_LINK_LENGTH = 0.155575f;
        private const float UPPER_LINK_LENGTH = 0.2032f;
        private const float WRIST_LENGTH = 0.02f;
        private const float LINK_WIDTH = 0.03f;
        private const float LINK_MASS = 0.05f;

        private List<Joint> _joints = new List<Joint>();
        private List<ArmLinkEntity> _links = new List<ArmLinkEntity>();
        private GripperEntity _armGripper;
        private PhysicsJoint _gripperMount;

        /// <summary>
        /// An arm standing upright with its base at position.
        /// </summary>
        public CoroBotArmEntity(Vector3 position)
        {
            State.Pose.Position = position;

            ArmLinkEntity baseLink = CreateLink("ArmBase", position, BASE_LENGTH);
            Vector3 shoulder = new Vector3(position.X, position.Y + BASE_LENGTH, position.Z);
            ArmLinkEntity lowerLink = CreateLink("ArmLowerLink", shoulder, LOWER_LINK_LENGTH);
            Vector3 elbow = new Vector3(shoulder.X, shoulder.Y + LOWER_LINK_LENGTH, shoulder.Z);
            ArmLinkEntity upperLink = CreateLink("ArmUpperLink", elbow, UPPER_LINK_LENGTH);
            Vector3 wrist = new Vector3(elbow.X, elbow.Y + UPPER_LINK_LENGTH, elbow.Z);
            ArmLinkEntity wristLink = CreateLink("ArmWrist", wrist, WRIST_LENGTH);

            // The order of the list is the order the arm services address the joints by.
            _joints.Add(CreateJoint("Shoulder", baseLink, lowerLink, new Vector3(1, 0, 0), new Vector3(0, 1, 0)));
            _joints.Add(CreateJoint("Elbow", lowerLink, upperLink, new Vector3(1, 0, 0), new Vector3(0, 1, 0)));
            _joints.Add(CreateJoint("Wrist", upperLink, wristLink, new Vector3(0, 1, 0), new Vector3(1, 0, 0)));

            // The gripper sits on top of the wrist link, held there by a joint with every motion locked.
            _armGripper = new GripperEntity(new Vector3(wrist.X, wrist.Y + WRIST_LENGTH, wrist.Z));
            EntityJointConnector[] connectors = new EntityJointConnector[2];
            connectors[0] = new EntityJointConnector(wristLink, new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, WRIST_LENGTH / 2, 0));
            connectors[1] = new EntityJointConnector(_armGripper.GripperBase, new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3());
            _gripperMount = PhysicsJoint.Create(new JointProperties(new JointAngularProperties(), connectors));
            _gripperMount.State.Name = "GripperMount";
            wristLink.UpperJoint = _gripperMount;
        }

        /// <summary>
        /// The shoulder, elbow and wrist joints, in that order.
        /// </summary>
        [DataMember]
        public List<Joint> Joints
        {
            get { return _joints; }
            set { _joints = value; }
        }

        /// <summary>
        /// The link the arm stands on, to be joined to the robot it is mounted on.
        /// </summary>
        public ArmLinkEntity BaseLink
        {
            get { return _links[0]; }
        }

        [DataMember]
        public GripperEntity ArmGripper
        {
            get { return _armGripper; }
            set { _armGripper = value; }
        }

        /// <summary>
        /// Drives the joint toward the orientation, a twist about the joint's axis; applied at the next frame.
        /// </summary>
        public void SetJointTargetOrientation(Joint joint, AxisAngle orientation)
        {
            DeferredTaskQueue.Post(new Task<Joint, AxisAngle>(joint, orientation, SetJointTargetOrientationInternal));
        }

        /// <summary>
        /// Sets the joint's target angular velocity; applied at the next frame.
        /// </summary>
        public void SetJointTargetVelocity(Joint joint, Vector3 velocity)
        {
            DeferredTaskQueue.Post(new Task<Joint, Vector3>(joint, velocity, SetJointTargetVelocityInternal));
        }

        private void SetJointTargetOrientationInternal(Joint joint, AxisAngle orientation)
        {
            ((PhysicsJoint)joint).SetAngularDriveOrientation(
                Quaternion.FromAxisAngle(orientation.Axis.X, orientation.Axis.Y, orientation.Axis.Z, orientation.Angle));
        }

        private void SetJointTargetVelocityInternal(Joint joint, Vector3 velocity)
        {
            ((PhysicsJoint)joint).SetAngularDriveVelocity(velocity);
        }

        public override void Initialize(GraphicsDevice device, PhysicsEngine physicsEngine)
        {
            try
            {
                InitError = string.Empty;
                base.Initialize(device, physicsEngine);

                // The links and the gripper need their bodies before the joints between them are inserted.
                foreach (ArmLinkEntity link in _links)
                {
                    link.Parent = this;
                    link.Initialize(device, physicsEngine);
                }
                _armGripper.Parent = this;
                _armGripper.Initialize(device, physicsEngine);

                foreach (Joint joint in _joints)
                    physicsEngine.InsertJoint((PhysicsJoint)joint);
                physicsEngine.InsertJoint(_gripperMount);
            }
            catch (Exception e)
            {
                HasBeenInitialized = false;
                InitError = e.ToString();
            }
        }

        public override void Update(FrameUpdate update)
        {
            base.Update(update);
            foreach (ArmLinkEntity link in _links)
                link.Update(update);
            _armGripper.Update(update);
        }

        public override void Render(RenderMode renderMode, MatrixTransforms transforms, CameraEntity currentCamera)
        {
            base.Render(renderMode, transforms, currentCamera);
            foreach (ArmLinkEntity link in _links)
                link.Render(renderMode, transforms, currentCamera);
            _armGripper.Render(renderMode, transforms, currentCamera);
        }

        /// <summary>
        /// A link of the given length standing upright on bottom.
        /// </summary>
        private ArmLinkEntity CreateLink(string name, Vector3 bottom, float length)
        {
            ArmLinkEntity link = new ArmLinkEntity(name, null, new Pose(new Vector3()));
            link.State.Pose.Position = new Vector3(bottom.X, bottom.Y + length / 2, bottom.Z);
            link.BoxShape = new BoxShape(new BoxShapeProperties(name, LINK_MASS, new Pose(new Vector3()), new Vector3(LINK_WIDTH, length, LINK_WIDTH)));
            _links.Add(link);
            return link;
        }

        /// <summary>
        /// A position-driven joint turning about axis, at the top of the lower link and the bottom of the upper one.
        /// </summary>
        private PhysicsJoint CreateJoint(string name, ArmLinkEntity lower, ArmLinkEntity upper, Vector3 axis, Vector3 normal)
        {
            JointAngularProperties angular = new JointAngularProperties();
            angular.TwistMode = JointDOFMode.Free;
            angular.TwistDrive = new JointDriveProperties(JointDriveMode.Position, new SpringProperties(500000, 100000, 0), 1000000);

            EntityJointConnector[] connectors = new EntityJointConnector[2];
            connectors[0] = new EntityJointConnector(lower, normal, axis, new Vector3(0, lower.BoxShape.BoxState.Dimensions.Y / 2, 0));
            connectors[1] = new EntityJointConnector(upper, normal, axis, new Vector3(0, -upper.BoxShape.BoxState.Dimensions.Y / 2, 0));

            PhysicsJoint joint = PhysicsJoint.Create(new JointProperties(angular, connectors));
            joint.State.Name = name;
            lower.UpperJoint = joint;
            upper.LowerJoint = joint;
            return joint;
        }
    }
}
