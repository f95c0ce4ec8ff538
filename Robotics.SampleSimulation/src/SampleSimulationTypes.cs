/*
 * Declares the SampleSimulation service's data types twice. The service side has an empty state
 * and a table entity built on the engine's VisualEntity from lists of box and sphere shapes. A
 * proxy-side copy in the Proxy namespace follows, where TableEntity derives from nothing, so every
 * member it serializes, the shape lists included, is declared on it directly.
 */
using System.Collections.Generic;
using Microsoft.Dss.Core.Attributes;

namespace Robotics.SampleSimulation
{
    /// <summary>The SampleSimulation service's state (it holds nothing).</summary>
    [DataContract]
    public class SampleSimulationState
    {
    }

    /// <summary>A table of the sample simulation: an entity made of box and sphere shapes.</summary>
    [DataContract]
    public class TableEntity : Microsoft.Robotics.Simulation.Engine.VisualEntity
    {
        /// <summary>
        /// No initializer is set, so the list is null until it is assigned.
        /// </summary>
        [DataMember]
        public List<Microsoft.Robotics.Simulation.Physics.BoxShape> BoxShapes { get; set; }

        [DataMember]
        public List<Microsoft.Robotics.Simulation.Physics.SphereShape> SphereShapes { get; set; }
    }
}

namespace Robotics.SampleSimulation.Proxy
{
    using Microsoft.Robotics.PhysicalModel.Proxy;

    [DataContract]
    public class SampleSimulationState
    {
    }

    /// <summary>
    /// Unlike the service-side class, this one has no base type, and its shape lists use the
    /// physics proxy types.
    /// </summary>
    [DataContract]
    public class TableEntity
    {
        [DataMember]
        public List<Microsoft.Robotics.Simulation.Physics.Proxy.BoxShape> BoxShapes { get; set; }

        [DataMember]
        public List<Microsoft.Robotics.Simulation.Physics.Proxy.SphereShape> SphereShapes { get; set; }

        [DataMember]
        public int Flags { get; set; }

        [DataMember]
        public int ChildCount { get; set; }

        [DataMember]
        public Joint ParentJoint { get; set; }

        [DataMember]
        public string ReferenceFrame { get; set; }

        [DataMember]
        public string ServiceContract { get; set; }

        [DataMember]
        public Vector3 MeshScale { get; set; }

        [DataMember]
        public Vector3 MeshRotation { get; set; }

        [DataMember]
        public Vector3 MeshTranslation { get; set; }

        [DataMember]
        public Microsoft.Robotics.Simulation.Proxy.EntityState State { get; set; }
    }
}
