/*
 * Converts DrawSquareState between the service type and its proxy type by copying CurrentAction
 * into a new instance, and hands both converters to TransformBase keyed by their input type.
 */
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.Transforms;
using Dss.Transforms.TransformDrawSquare;
using Proxy = Sample.DrawSquare.Proxy;
using Sample.DrawSquare;

namespace Dss.Transforms.TransformDrawSquare
{
    public class Transforms : TransformBase
    {
        public static object Transform_Sample_DrawSquare_DrawSquareState_TO_Sample_DrawSquare_Proxy_DrawSquareState(object transformFrom)
        {
            Proxy.DrawSquareState ret = new Proxy.DrawSquareState();
            // A null or differently typed input leaves serviceState null, so the next line throws
            // NullReferenceException.
            DrawSquareState serviceState = transformFrom as DrawSquareState;
            // Only CurrentAction is carried across.
            ret.CurrentAction = serviceState.CurrentAction;
            return ret;
        }

        public static object Transform_Sample_DrawSquare_Proxy_DrawSquareState_TO_Sample_DrawSquare_DrawSquareState(object transformFrom)
        {
            DrawSquareState ret = new DrawSquareState();
            Proxy.DrawSquareState proxyState = transformFrom as Proxy.DrawSquareState;
            ret.CurrentAction = proxyState.CurrentAction;
            return ret;
        }

        /// <summary>
        /// Runs Register once, before the class is first used.
        /// </summary>
        static Transforms()
        {
            Register();
        }

        public static void Register()
        {
            // Keyed by the proxy type, so it maps proxy instances back to service state.
            AddProxyTransform(typeof(Proxy.DrawSquareState), new Transform(Transform_Sample_DrawSquare_Proxy_DrawSquareState_TO_Sample_DrawSquare_DrawSquareState));
            AddSourceTransform(typeof(DrawSquareState), new Transform(Transform_Sample_DrawSquare_DrawSquareState_TO_Sample_DrawSquare_Proxy_DrawSquareState));
        }
    }
}
