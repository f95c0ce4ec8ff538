using System;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Robotics.PhysicalModel;
using Microsoft.Robotics.Simulation.Engine;
using Microsoft.Robotics.Simulation.Physics;
using Microsoft.Xna.Framework.Graphics;

namespace NorvoVo.Robotics.Simulation.Entities
{
    /// <summary>
    /// One rigid link of an arm or gripper: a box body, drawn with its mesh, joined to the links around it by
    /// its lower joint (toward the base) and its upper joint (toward the tip). The joints belong to the arm or
    /// gripper that owns the link, which inserts them.
    /// </summary>
    [DataContract]
    public class ArmLinkEntity : VisualEntity
    {
        private Joint _upperJoint;
        private Joint _lowerJoint;
        private BoxShape _boxShape;

        /// <summary>
        /// A link named name, drawn with the mesh file placed at meshPose in the link.
        /// </summary>
        public ArmLinkEntity(string name, string mesh, Pose meshPose)
        {
            State.Name = name;
            State.Assets.Mesh = mesh;
            MeshTranslation = meshPose.Position;
            MeshRotation = TypeConversion.FromXNA(UIMath.QuaternionToEuler(meshPose.Orientation));
        }

        [DataMember]
        public Joint UpperJoint
        {
            get { return _upperJoint; }
            set { _upperJoint = value; }
        }

        [DataMember]
        public Joint LowerJoint
        {
            get { return _lowerJoint; }
            set { _lowerJoint = value; }
        }

        /// <summary>
        /// The link's body; set before the link is initialized.
        /// </summary>
        [DataMember]
        public BoxShape BoxShape
        {
            get { return _boxShape; }
            set { _boxShape = value; }
        }

        public override void Initialize(GraphicsDevice device, PhysicsEngine physicsEngine)
        {
            try
            {
                InitError = string.Empty;
                if (null != _boxShape)
                    State.PhysicsPrimitives.Add(_boxShape);
                CreateAndInsertPhysicsEntity(physicsEngine);
                base.Initialize(device, physicsEngine);
            }
            catch (Exception e)
            {
                HasBeenInitialized = false;
                InitError = e.ToString();
            }
        }
    }
}
