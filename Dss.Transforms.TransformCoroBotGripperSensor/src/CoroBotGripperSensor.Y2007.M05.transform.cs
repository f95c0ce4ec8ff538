/*
 * Converts gripper sensor state between the service's own type and its proxy type, in both
 * directions, by copying GripperForce and OutSequenceNumber into a new object. The static
 * constructor calls Register, so both converters are handed to TransformBase before any member of
 * the class is first used. Register is public, so it can also be called directly.
 */
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.Encoding;
using Microsoft.Dss.Core.Transforms;
namespace Dss.Transforms.TransformCoroBotGripperSensor
{
    public class Transforms : TransformBase
    {
        public static object Transform_NorvoVo_Robotics_Services_CoroBotGripperSensor_Proxy_CoroBotGripperSensorState_TO_NorvoVo_Robotics_Services_CoroBotGripperSensor_CoroBotGripperSensorState(object transformFrom)
        {
            NorvoVo.Robotics.Services.CoroBotGripperSensor.CoroBotGripperSensorState currentData = new NorvoVo.Robotics.Services.CoroBotGripperSensor.CoroBotGripperSensorState();
            // The input must be the proxy state type. The as cast gives null for any other type or
            // for null, and reading GripperForce then throws NullReferenceException.
            NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy.CoroBotGripperSensorState transformFromState = transformFrom as NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy.CoroBotGripperSensorState; 
            currentData.GripperForce = transformFromState.GripperForce;
            currentData.OutSequenceNumber = transformFromState.OutSequenceNumber;
			return currentData; 
        }
        /// <summary>
        /// This mirrors the converter above and builds proxy state from service state. A field
        /// copied in one direction but not the other is lost on a round trip.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotGripperSensor_CoroBotGripperSensorState_TO_NorvoVo_Robotics_Services_CoroBotGripperSensor_Proxy_CoroBotGripperSensorState(object transformFrom)
        {
            NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy.CoroBotGripperSensorState currentData = new NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy.CoroBotGripperSensorState();
            NorvoVo.Robotics.Services.CoroBotGripperSensor.CoroBotGripperSensorState transformFromState = transformFrom as NorvoVo.Robotics.Services.CoroBotGripperSensor.CoroBotGripperSensorState;            
            currentData.GripperForce = transformFromState.GripperForce;
            currentData.OutSequenceNumber = transformFromState.OutSequenceNumber;
            return currentData;
        }
        static Transforms()
        {
            Register();
        }
        public static void Register()
        {
            // The proxy type is keyed to the converter that produces service state, and the
            // service type is keyed to the one that produces proxy state.
            AddProxyTransform(typeof(NorvoVo.Robotics.Services.CoroBotGripperSensor.Proxy.CoroBotGripperSensorState), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotGripperSensor_Proxy_CoroBotGripperSensorState_TO_NorvoVo_Robotics_Services_CoroBotGripperSensor_CoroBotGripperSensorState));
            AddSourceTransform(typeof(NorvoVo.Robotics.Services.CoroBotGripperSensor.CoroBotGripperSensorState), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotGripperSensor_CoroBotGripperSensorState_TO_NorvoVo_Robotics_Services_CoroBotGripperSensor_Proxy_CoroBotGripperSensorState));
        }
	}
}
