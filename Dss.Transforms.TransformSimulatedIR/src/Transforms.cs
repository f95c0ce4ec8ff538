/*
 * Converts IRState objects, and the Pose, Vector3 and Quaternion values nested in them, between
 * two parallel type families: one under a Proxy namespace and one without. Each converter takes an
 * Object, builds a new target, and copies members one at a time. The IRState converters pass Pose
 * to the Pose converters, which pass Position and Orientation on to the Vector3 and Quaternion
 * converters. The static constructor calls Register, which hands every converter to the base class
 * as a Transform delegate keyed by its input type.
 */
namespace Dss.Transforms.TransformSimulatedIR
{
    using System;
    using Microsoft.Dss.Core.Attributes;
    using System.Collections.Generic;

    /// <summary>
    /// Holds no instance state; all conversion logic is static and is reached through the delegates
    /// that Register adds.
    /// </summary>
    public class Transforms : Microsoft.Dss.Core.Transforms.TransformBase
    {
        /// <summary>
        /// Proxy-to-plain IRState copy; the plain-to-proxy method below mirrors it member for
        /// member, so any member added to IRState must be copied in both.
        /// </summary>
        public static Object Transform_NorvoVo_Robotics_Simulation_Services_SimulatedIR_Proxy_IRState_TO_NorvoVo_Robotics_Simulation_Services_SimulatedIR_IRState(Object transformFrom)
        {
            NorvoVo.Robotics.Simulation.Services.SimulatedIR.IRState to = new NorvoVo.Robotics.Simulation.Services.SimulatedIR.IRState();
            // The as cast yields null for an input of any other type, so the first member read
            // then throws NullReferenceException instead of InvalidCastException.
            NorvoVo.Robotics.Simulation.Services.SimulatedIR.Proxy.IRState from = transformFrom as NorvoVo.Robotics.Simulation.Services.SimulatedIR.Proxy.IRState;
            to.TimeStamp = from.TimeStamp;
            to.HardwareIdentifier = from.HardwareIdentifier;
            to.Name = from.Name;
            to.MaxDistance = from.MaxDistance;
            to.MinDistance = from.MinDistance;
            to.DistanceReading = from.DistanceReading;
            to.AngularRange = from.AngularRange;
            to.PlanarAngularResolution = from.PlanarAngularResolution;
            to.ConicAngularResolution = from.ConicAngularResolution;
            // Pose is rebuilt through its own converter rather than assigned, so the result never
            // shares the source's Pose object; only Pose and ImpactPoints get new objects, and the
            // other members are assigned directly.
            to.Pose = (Microsoft.Robotics.PhysicalModel.Pose)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Pose_TO_Microsoft_Robotics_PhysicalModel_Pose(from.Pose);
            // When the source array is null this block is skipped, and the target keeps whatever
            // ImpactPoints value its constructor set.
            if (from.ImpactPoints != null)
            {
                // A fresh array of the same length is filled by CopyTo, so with three impact
                // points the target gets its own three-element array, and later edits to either
                // array leave the other unchanged.
                to.ImpactPoints = new double[from.ImpactPoints.GetLength(0)];
                from.ImpactPoints.CopyTo(to.ImpactPoints, 0);
            }
            to.ScanInterval = from.ScanInterval;
            return to;
        }
        
        /// <summary>
        /// Plain-to-proxy IRState copy, the inverse of the method above, with the same null-input
        /// and array-copy behavior.
        /// </summary>
        public static Object Transform_NorvoVo_Robotics_Simulation_Services_SimulatedIR_IRState_TO_NorvoVo_Robotics_Simulation_Services_SimulatedIR_Proxy_IRState(Object transformFrom) {
            NorvoVo.Robotics.Simulation.Services.SimulatedIR.Proxy.IRState to = new NorvoVo.Robotics.Simulation.Services.SimulatedIR.Proxy.IRState();
            NorvoVo.Robotics.Simulation.Services.SimulatedIR.IRState from = transformFrom as NorvoVo.Robotics.Simulation.Services.SimulatedIR.IRState;
            to.TimeStamp = from.TimeStamp;
            to.HardwareIdentifier = from.HardwareIdentifier;
            to.Name = from.Name;
            to.MaxDistance = from.MaxDistance;
            to.MinDistance = from.MinDistance;
            to.DistanceReading = from.DistanceReading;
            to.AngularRange = from.AngularRange;
            to.PlanarAngularResolution = from.PlanarAngularResolution;
            to.ConicAngularResolution = from.ConicAngularResolution;
            to.Pose = (Microsoft.Robotics.PhysicalModel.Proxy.Pose)Transform_Microsoft_Robotics_PhysicalModel_Pose_TO_Microsoft_Robotics_PhysicalModel_Proxy_Pose(from.Pose);
            if (from.ImpactPoints != null)
            {
                to.ImpactPoints = new double[from.ImpactPoints.GetLength(0)];
                from.ImpactPoints.CopyTo(to.ImpactPoints, 0);
            }
            to.ScanInterval = from.ScanInterval;
            return to;
        }
            
        /// <summary>
        /// Converts a proxy Pose by rebuilding its two parts through the Vector3 and Quaternion
        /// converters.
        /// </summary>
        public static Object Transform_Microsoft_Robotics_PhysicalModel_Proxy_Pose_TO_Microsoft_Robotics_PhysicalModel_Pose(Object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Pose to;
            to = new Microsoft.Robotics.PhysicalModel.Pose();
            // A direct cast, so an input of another type throws InvalidCastException rather than
            // yielding null as the IRState converters' as cast does.
            Microsoft.Robotics.PhysicalModel.Proxy.Pose from = (Microsoft.Robotics.PhysicalModel.Proxy.Pose)transformFrom;
            to.Position = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(from.Position);
            to.Orientation = (Microsoft.Robotics.PhysicalModel.Quaternion)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Quaternion(from.Orientation);
            return to;
        }
        
        /// <summary>
        /// Inverse of the proxy-to-plain Pose converter; the IRState plain-to-proxy method calls it
        /// for its Pose member.
        /// </summary>
        public static Object Transform_Microsoft_Robotics_PhysicalModel_Pose_TO_Microsoft_Robotics_PhysicalModel_Proxy_Pose(Object transformFrom) {
            Microsoft.Robotics.PhysicalModel.Proxy.Pose to;
            to = new Microsoft.Robotics.PhysicalModel.Proxy.Pose();
            Microsoft.Robotics.PhysicalModel.Pose from = (Microsoft.Robotics.PhysicalModel.Pose)transformFrom;
            to.Position = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(from.Position);
            to.Orientation = (Microsoft.Robotics.PhysicalModel.Proxy.Quaternion)Transform_Microsoft_Robotics_PhysicalModel_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion(from.Orientation);
            return to;
        }
        
        /// <summary>
        /// Copies the three components unchanged; there is no scaling or normalization, so a proxy
        /// (1, 2, 3) becomes a plain (1, 2, 3).
        /// </summary>
        public static Object Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(Object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Vector3 to;
            to = new Microsoft.Robotics.PhysicalModel.Vector3();
            Microsoft.Robotics.PhysicalModel.Proxy.Vector3 from = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)transformFrom;
            to.X = from.X;
            to.Y = from.Y;
            to.Z = from.Z;
            return to;
        }
        
        public static Object Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(Object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.Vector3 to;
            to = new Microsoft.Robotics.PhysicalModel.Proxy.Vector3();
            Microsoft.Robotics.PhysicalModel.Vector3 from = (Microsoft.Robotics.PhysicalModel.Vector3)transformFrom;
            to.X = from.X;
            to.Y = from.Y;
            to.Z = from.Z;
            return to;
        }

        /// <summary>
        /// Copies X, Y, Z and W as they are, without normalizing, so a non-unit quaternion stays
        /// non-unit after conversion.
        /// </summary>
        public static Object Transform_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Quaternion(Object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Quaternion to;
            to = new Microsoft.Robotics.PhysicalModel.Quaternion();
            Microsoft.Robotics.PhysicalModel.Proxy.Quaternion from = (Microsoft.Robotics.PhysicalModel.Proxy.Quaternion)transformFrom;
            to.X = from.X;
            to.Y = from.Y;
            to.Z = from.Z;
            to.W = from.W;
            return to;
        }
        
        public static Object Transform_Microsoft_Robotics_PhysicalModel_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion(Object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.Quaternion to;
            to = new Microsoft.Robotics.PhysicalModel.Proxy.Quaternion();
            Microsoft.Robotics.PhysicalModel.Quaternion from = (Microsoft.Robotics.PhysicalModel.Quaternion)transformFrom;
            to.X = from.X;
            to.Y = from.Y;
            to.Z = from.Z;
            to.W = from.W;
            return to;
        }

        /// <summary>
        /// The runtime runs this once, before the class is first used, so the converters are
        /// registered before any of them can be looked up through the base class.
        /// </summary>
        static Transforms()
        {
            Register();
        }

        /// <summary>
        /// Public as well as called from the static constructor, so it can also be run directly;
        /// each pair of calls below registers one type's two directions.
        /// </summary>
        public static void Register()
        {
            // AddProxyTransform gets converters whose input is a Proxy type, keyed by that input
            // type; each is paired with an AddSourceTransform call for the plain type.
            AddProxyTransform(typeof(NorvoVo.Robotics.Simulation.Services.SimulatedIR.Proxy.IRState),
                new Transform(Transform_NorvoVo_Robotics_Simulation_Services_SimulatedIR_Proxy_IRState_TO_NorvoVo_Robotics_Simulation_Services_SimulatedIR_IRState));
            AddSourceTransform(typeof(NorvoVo.Robotics.Simulation.Services.SimulatedIR.IRState),
                new Transform(Transform_NorvoVo_Robotics_Simulation_Services_SimulatedIR_IRState_TO_NorvoVo_Robotics_Simulation_Services_SimulatedIR_Proxy_IRState));
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.Pose),
                new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_Pose_TO_Microsoft_Robotics_PhysicalModel_Pose));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.Pose),
                new Transform(Transform_Microsoft_Robotics_PhysicalModel_Pose_TO_Microsoft_Robotics_PhysicalModel_Proxy_Pose));
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.Vector3),
                new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.Vector3),
                new Transform(Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3));
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.Quaternion),
                new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Quaternion));
            // The Quaternion pair completes the chain that the Pose and IRState converters rely
            // on, since those converters call the Vector3 and Quaternion methods directly.
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.Quaternion),
                new Transform(Transform_Microsoft_Robotics_PhysicalModel_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion));
        }
    }
}
