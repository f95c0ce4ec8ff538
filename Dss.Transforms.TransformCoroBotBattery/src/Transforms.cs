/*
 * Converts battery state objects between the proxy type and the service's own type, copying the
 * sequence number and voltage in each direction. The static constructor registers both converters
 * with TransformBase, so they are in place once the class is first used.
 */
using NorvoVo.Robotics.Services.CoroBotBattery;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.Transforms;


namespace Dss.Transforms.TransformCoroBotBattery
{
    public class Transforms : TransformBase
    {
        #region collector methods

        public static object Transform_NorvoVo_Robotics_Services_CoroBotBattery_Proxy_CoroBotBatteryState_TO_NorvoVo_Robotics_Services_CoroBotBattery_CoroBotBatteryState(object transformFrom)
        {
            CoroBotBatteryState _to = new CoroBotBatteryState();
            // If transformFrom is not a proxy battery state, the as cast yields null and reading
            // _from.OutSequenceNumber then throws NullReferenceException.
            NorvoVo.Robotics.Services.CoroBotBattery.Proxy.CoroBotBatteryState _from = transformFrom as NorvoVo.Robotics.Services.CoroBotBattery.Proxy.CoroBotBatteryState;
            _to.OutSequenceNumber = _from.OutSequenceNumber;
            _to.Voltage = _from.Voltage;
            return _to;
        }

        public static object Transform_NorvoVo_Robotics_Services_CoroBotBattery_CoroBotBatteryState_TO_NorvoVo_Robotics_Services_CoroBotBattery_Proxy_CoroBotBatteryState(object transformFrom)
        {
            NorvoVo.Robotics.Services.CoroBotBattery.Proxy.CoroBotBatteryState _to = new NorvoVo.Robotics.Services.CoroBotBattery.Proxy.CoroBotBatteryState();
            // The same null-on-wrong-type behaviour applies here, with the service's battery state
            // as the expected input.
            CoroBotBatteryState _from = transformFrom as CoroBotBatteryState;
            _to.OutSequenceNumber = _from.OutSequenceNumber;
            _to.Voltage = _from.Voltage;
            return _to;
        }
        
        #endregion


        #region transform registry

        /// <summary>
        /// Runs once, before any static member of Transforms is first used.
        /// </summary>
        static Transforms()
        {
            Register();
        }

        public static void Register()
        {
            // Keys the proxy-to-service converter by the proxy type, and the reverse converter by
            // the service type.
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.CoroBotBattery.Proxy.CoroBotBatteryState),
                                            new Transform(Transform_NorvoVo_Robotics_Services_CoroBotBattery_Proxy_CoroBotBatteryState_TO_NorvoVo_Robotics_Services_CoroBotBattery_CoroBotBatteryState));
            TransformBase.AddSourceTransform(typeof(CoroBotBatteryState),
                                             new Transform(Transform_NorvoVo_Robotics_Services_CoroBotBattery_CoroBotBatteryState_TO_NorvoVo_Robotics_Services_CoroBotBattery_Proxy_CoroBotBatteryState));
        }

        #endregion

    }

}
