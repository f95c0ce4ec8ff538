/*
 * Converts CoroBotSim service state, insert-robot requests and their Vector3 positions between the
 * service's own types and the matching Proxy types, field by field. Each pair of static methods
 * takes an object, casts it to the type it expects, builds a new instance of the other type and
 * copies the fields across. The insert-request methods call the Vector3 methods directly to
 * convert the nested Position. Register gives all six methods to TransformBase, keyed by the type
 * each one accepts, and the static constructor runs Register when the class is first used.
 */
namespace Dss.Transforms.TransformCoroBotSim {
    using Microsoft.Dss.Core.Attributes;
    using Microsoft.Dss.Core.Transforms;
    using NorvoVo.Robotics.Simulation.Services.CoroBotSim;
    using Microsoft.Dss.ServiceModel.Dssp;
    using dss = Microsoft.Dss.ServiceModel.Dssp;
    using Microsoft.Dss.Core;

    ///<summary>
    /// Automatically generated transforms for the NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy.
    ///</summary>
    public class Transforms: TransformBase {
        /// <summary>
        /// Copies only Name into a new CoroBotSimState. The as-cast turns a null or mismatched
        /// input into null, so reading Name then throws NullReferenceException.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Simulation_Services_CoroBotSim_Proxy_CoroBotSimState_TO_NorvoVo_Robotics_Simulation_Services_CoroBotSim_CoroBotSimState(object transformFrom) {
            CoroBotSimState coroBotSimState = new CoroBotSimState();
            NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy.CoroBotSimState proxy = transformFrom as NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy.CoroBotSimState;
            coroBotSimState.Name = proxy.Name;
            return coroBotSimState;
        }

        /// <summary>
        /// Does the reverse of the method above, with the same single-field copy and the same null
        /// handling, so a state sent through both methods keeps only Name.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Simulation_Services_CoroBotSim_CoroBotSimState_TO_NorvoVo_Robotics_Simulation_Services_CoroBotSim_Proxy_CoroBotSimState(object transformFrom) {
            NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy.CoroBotSimState proxy = new NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy.CoroBotSimState();
            CoroBotSimState coroBotSimState = transformFrom as CoroBotSimState;
            proxy.Name = coroBotSimState.Name;
            return proxy;
        }
                
        public static object Transform_NorvoVo_Robotics_Simulation_Services_CoroBotSim_Proxy_InsertRobotRequest_TO_NorvoVo_Robotics_Simulation_Services_CoroBotSim_InsertRobotRequest(object transformFrom) {
            InsertRobotRequest insertRobotRequest = new InsertRobotRequest();
            NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy.InsertRobotRequest proxy = transformFrom as NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy.InsertRobotRequest;
            // Position is converted by calling the Vector3 method directly rather than through a
            // TransformBase lookup, and the result is cast back because that method returns
            // object.
            insertRobotRequest.Position = (Microsoft.Robotics.PhysicalModel.Vector3) Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(proxy.Position);
            insertRobotRequest.Name = proxy.Name;
            return insertRobotRequest;
        }

        public static object Transform_NorvoVo_Robotics_Simulation_Services_CoroBotSim_InsertRobotRequest_TO_NorvoVo_Robotics_Simulation_Services_CoroBotSim_Proxy_InsertRobotRequest(object transformFrom) {
            NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy.InsertRobotRequest proxy = new NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy.InsertRobotRequest();
            InsertRobotRequest insertRobotRequest = transformFrom as InsertRobotRequest;
            // Converts the nested Position toward the Proxy type the same way, calling the sibling
            // Vector3 method directly and casting its object result.
            proxy.Position = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3) Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(insertRobotRequest.Position);
            proxy.Name = insertRobotRequest.Name;
            return proxy;
        }

        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(object transformFrom) {
            Microsoft.Robotics.PhysicalModel.Vector3 vector3 = new Microsoft.Robotics.PhysicalModel.Vector3();
            // Unlike the as-casts above, this direct cast throws InvalidCastException when given
            // another type instead of yielding null.
            Microsoft.Robotics.PhysicalModel.Proxy.Vector3 proxy = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)transformFrom;
            // X, Y and Z are copied as they are, so a proxy holding (1, 2, 3) comes out as (1, 2,
            // 3) with no scaling or change of units.
            vector3.X = proxy.X;
            vector3.Y = proxy.Y;
            vector3.Z = proxy.Z;
            return vector3;
        }

        public static object Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(object transformFrom) {
            Microsoft.Robotics.PhysicalModel.Proxy.Vector3 proxy = new Microsoft.Robotics.PhysicalModel.Proxy.Vector3();
            Microsoft.Robotics.PhysicalModel.Vector3 vector3 = (Microsoft.Robotics.PhysicalModel.Vector3)transformFrom;
            proxy.X = vector3.X;
            proxy.Y = vector3.Y;
            proxy.Z = vector3.Z;
            return proxy;
        }

        /// <summary>
        /// The static constructor runs the registrations before any static member of this class is
        /// first used, so callers need not call Register themselves.
        /// </summary>
        static Transforms() {
            Register();
        }

        public static void Register() {
            // Each AddProxyTransform entry is keyed by the Proxy type and converts toward the
            // service type. The matching AddSourceTransform entry is keyed by the service type and
            // converts the other way.
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy.CoroBotSimState), new Transform(Transform_NorvoVo_Robotics_Simulation_Services_CoroBotSim_Proxy_CoroBotSimState_TO_NorvoVo_Robotics_Simulation_Services_CoroBotSim_CoroBotSimState));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Simulation.Services.CoroBotSim.CoroBotSimState), new Transform(Transform_NorvoVo_Robotics_Simulation_Services_CoroBotSim_CoroBotSimState_TO_NorvoVo_Robotics_Simulation_Services_CoroBotSim_Proxy_CoroBotSimState));
            
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Simulation.Services.CoroBotSim.Proxy.InsertRobotRequest), new Transform(Transform_NorvoVo_Robotics_Simulation_Services_CoroBotSim_Proxy_InsertRobotRequest_TO_NorvoVo_Robotics_Simulation_Services_CoroBotSim_InsertRobotRequest));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Simulation.Services.CoroBotSim.InsertRobotRequest), new Transform(Transform_NorvoVo_Robotics_Simulation_Services_CoroBotSim_InsertRobotRequest_TO_NorvoVo_Robotics_Simulation_Services_CoroBotSim_Proxy_InsertRobotRequest));
            // Vector3 gets its own pair of entries so that a standalone Vector3 can be converted
            // through TransformBase, not only one nested inside an InsertRobotRequest.
            TransformBase.AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.Vector3), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3));
            TransformBase.AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.Vector3), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3));
        }
    }
}
