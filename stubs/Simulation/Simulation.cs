// Stand-in for the simulation engine's common types (Microsoft.Robotics.Simulation and its Proxy twin): an
// entity's state, its rendering assets, the entity partner that ties a service to an entity by name, and the
// property-grid editor the entities name. Only the members the project's code uses.
using System.Collections.Generic;
using System.Xml;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Robotics.PhysicalModel;
using Microsoft.Robotics.Simulation.Physics;

namespace Microsoft.Robotics.Simulation
{
    [DataContract]
    public class RenderingAssets
    {
        [DataMember] public string Mesh;
        [DataMember] public string DefaultTexture;
        [DataMember] public string Effect;
    }

    /// <summary>What an entity is: its name, assets, pose, motion, mass and physics shapes.</summary>
    [DataContract]
    public class EntityState
    {
        [DataMember] public string Name;
        [DataMember] public RenderingAssets Assets = new RenderingAssets();
        [DataMember] public Pose Pose = new Pose(new Vector3());
        [DataMember] public Vector3 Velocity;
        [DataMember] public Vector3 AngularVelocity;
        [DataMember] public MassDensity MassDensity = new MassDensity();
        [DataMember] public EntitySimulationModifiers Flags;
        /// <summary>The shapes the entity's physics body is built from.</summary>
        public List<Shape> PhysicsPrimitives = new List<Shape>();
    }

    /// <summary>Partners a service to a simulation entity: the engine sends the service the entity's insert and
    /// delete notifications (see SimulationEnginePort.Subscribe).</summary>
    public static class Partners
    {
        /// <summary>The partner name the engine looks for in a subscriber's partner list.</summary>
        public const string Entity = "Entity";

        /// <summary>The entity partner for a URI whose path is the entity's name, e.g. "http://localhost/My CoroBot:Arm".</summary>
        public static PartnerType CreateEntityPartner(string uri)
        {
            return new PartnerType(uri, null, new XmlQualifiedName(Entity, Microsoft.Robotics.Simulation.Engine.Proxy.Contract.Identifier));
        }
    }

    /// <summary>The property-grid editor the entities name in their [Editor] attribute; nothing edits here.</summary>
    public class GenericObjectEditor : System.Drawing.Design.UITypeEditor
    {
    }
}

namespace Microsoft.Robotics.Simulation.Proxy
{
    using Microsoft.Robotics.PhysicalModel.Proxy;

    [DataContract]
    public class RenderingAssets
    {
        [DataMember] public string Mesh;
        [DataMember] public string DefaultTexture;
        [DataMember] public string Effect;
    }

    [DataContract]
    public class EntityState
    {
        [DataMember] public string Name;
        [DataMember] public RenderingAssets Assets;
        [DataMember] public Pose Pose;
        [DataMember] public Vector3 Velocity;
        [DataMember] public Vector3 AngularVelocity;
        [DataMember] public Microsoft.Robotics.Simulation.Physics.Proxy.MassDensity MassDensity;
        [DataMember] public Microsoft.Robotics.Simulation.Physics.EntitySimulationModifiers Flags;
    }
}
