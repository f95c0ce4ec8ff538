/*
 * Converts CoroBotMotorEncoders state and message objects between the proxy types and the
 * service's own types, in both directions, by building a new destination object and copying
 * members across one by one. The six converters all take and return object, so they fit the
 * Transform delegate that Register wraps them in. Each converter is paired with the input type it
 * expects: proxy-side converters go through AddProxyTransform and service-side ones through
 * AddSourceTransform. The static constructor runs Register before the class is first used, so
 * callers get the converters registered without calling anything. No converter keeps state between
 * calls.
 */
namespace Dss.Transforms.TransformCoroBotMotorEncoders
{
    using NorvoVo.Robotics.Services.CoroBotMotorEncoders;
    using Proxy = NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy;
    using Microsoft.Dss.Core.Transforms;
    using Microsoft.Dss.Core.Attributes;

    /// <summary>
    /// CoroBotMotorEncoders Transforms
    /// </summary>
    public class Transforms : TransformBase
    {
        #region  NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.CoroBotMotorEncodersState -> NorvoVo.Robotics.Services.CoroBotMotorEncoders.CoroBotMotorEncodersState

        /// <summary>
        /// Transformation from proxy to abstract
        /// </summary>
        /// <param name="transformFrom">Source type: NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.CoroBotMotorEncodersState</param>
        /// <returns>Destination type: NorvoVo.Robotics.Services.CoroBotMotorEncoders.CoroBotMotorEncodersState</returns>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotMotorEncoders_Proxy_CoroBotMotorEncodersState_TO_NorvoVo_Robotics_Services_CoroBotMotorEncoders_CoroBotMotorEncodersState(object transformFrom)
        {
            // The result is always a fresh object, so source and destination are separate
            // instances even though each listed member is set from the source.
            CoroBotMotorEncodersState state = new CoroBotMotorEncodersState();
            // The as cast yields null when transformFrom is null or not a proxy
            // CoroBotMotorEncodersState, and the first member read below then throws
            // NullReferenceException; callers must pass exactly the type this method is registered
            // for.
            Proxy.CoroBotMotorEncodersState source = transformFrom as Proxy.CoroBotMotorEncodersState;

            // Thirteen members are set here, and the reverse converter sets the same thirteen in
            // the same order. A member added to one state type but not listed in both converters
            // keeps whatever the new object's constructor gave it after a round trip.
            state.InSequenceNumber = source.InSequenceNumber;
            state.OutSequenceNumber = source.OutSequenceNumber;
            state.TicksPerRevolution = source.TicksPerRevolution;
            state.LeftValue = source.LeftValue;
            state.RightValue = source.RightValue;
            state.LeftChange = source.LeftChange;
            state.RightChange = source.RightChange;
            state.LeftAcceleration = source.LeftAcceleration;
            state.RightAcceleration = source.RightAcceleration;
            state.LeftDistance = source.LeftDistance;
            state.RightDistance = source.RightDistance;
            // UpdateInterval and SampleDepth are passed along unchanged, with no range check or
            // conversion in either direction, so whatever the sender held reaches the other side
            // as is.
            state.UpdateInterval = source.UpdateInterval;
            state.SampleDepth = source.SampleDepth;
            return state;
        }

        #endregion

        #region  NorvoVo.Robotics.Services.CoroBotMotorEncoders.CoroBotMotorEncodersState -> NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.CoroBotMotorEncodersState

        /// <summary>
        /// Transformation from abstract to proxy
        /// </summary>
        /// <param name="transformFrom">Source type: NorvoVo.Robotics.Services.CoroBotMotorEncoders.CoroBotMotorEncodersState</param>
        /// <returns>Destination type: NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.CoroBotMotorEncodersState</returns>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotMotorEncoders_CoroBotMotorEncodersState_TO_NorvoVo_Robotics_Services_CoroBotMotorEncoders_Proxy_CoroBotMotorEncodersState(object transformFrom)
        {
            // Mirrors the converter above by building a new proxy state from a service-side state,
            // so the two methods must stay in step when members change.
            Proxy.CoroBotMotorEncodersState state = new Proxy.CoroBotMotorEncodersState();
            // As in the other direction, a null or wrongly typed input becomes a null source and
            // fails on the next line.
            CoroBotMotorEncodersState source = transformFrom as CoroBotMotorEncodersState;

            state.InSequenceNumber = source.InSequenceNumber;
            state.OutSequenceNumber = source.OutSequenceNumber;
            state.TicksPerRevolution = source.TicksPerRevolution;
            state.LeftValue = source.LeftValue;
            state.RightValue = source.RightValue;
            state.LeftChange = source.LeftChange;
            state.RightChange = source.RightChange;
            state.LeftAcceleration = source.LeftAcceleration;
            state.RightAcceleration = source.RightAcceleration;
            state.LeftDistance = source.LeftDistance;
            state.RightDistance = source.RightDistance;
            state.UpdateInterval = source.UpdateInterval;
            state.SampleDepth = source.SampleDepth;
            return state;
        }

        #endregion

        #region  NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.ResetEncodersMessage -> NorvoVo.Robotics.Services.CoroBotMotorEncoders.ResetEncodersMessage

        /// <summary>
        /// Transformation from proxy to abstract
        /// </summary>
        /// <param name="transformFrom">Source type: NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.ResetEncodersMessage</param>
        /// <returns>Destination type: NorvoVo.Robotics.Services.CoroBotMotorEncoders.ResetEncodersMessage</returns>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotMotorEncoders_Proxy_ResetEncodersMessage_TO_NorvoVo_Robotics_Services_CoroBotMotorEncoders_ResetEncodersMessage(object transformFrom)
        {
            // This fully qualified name and the bare ResetEncodersMessage in the reverse converter
            // both refer to the service-side type; the proxy type is written through the Proxy
            // alias.
            NorvoVo.Robotics.Services.CoroBotMotorEncoders.ResetEncodersMessage message = new NorvoVo.Robotics.Services.CoroBotMotorEncoders.ResetEncodersMessage();
            Proxy.ResetEncodersMessage source = transformFrom as Proxy.ResetEncodersMessage;

            // InSequenceNumber is the only member copied for this message, in either direction, so
            // the reset request carries nothing but its sequence number across.
            message.InSequenceNumber = source.InSequenceNumber;
            return message;
        }

        #endregion

        #region  NorvoVo.Robotics.Services.CoroBotMotorEncoders.ResetEncodersMessage -> NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.ResetEncodersMessage

        /// <summary>
        /// Transformation from abstract to proxy
        /// </summary>
        /// <param name="transformFrom">Source type: NorvoVo.Robotics.Services.CoroBotMotorEncoders.ResetEncodersMessage</param>
        /// <returns>Destination type: NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.ResetEncodersMessage</returns>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotMotorEncoders_ResetEncodersMessage_TO_NorvoVo_Robotics_Services_CoroBotMotorEncoders_Proxy_ResetEncodersMessage(object transformFrom)
        {
            // Performs the same single-member copy as the converter above, run from the
            // service-side message to the proxy one.
            Proxy.ResetEncodersMessage message = new Proxy.ResetEncodersMessage();
            ResetEncodersMessage source = transformFrom as ResetEncodersMessage;

            message.InSequenceNumber = source.InSequenceNumber;
            return message;
        }

        #endregion

        #region  NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.SetIntervalMessage -> NorvoVo.Robotics.Services.CoroBotMotorEncoders.SetIntervalMessage

        /// <summary>
        /// Transformation from proxy to abstract
        /// </summary>
        /// <param name="transformFrom">Source type: NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.SetIntervalMessage</param>
        /// <returns>Destination type: NorvoVo.Robotics.Services.CoroBotMotorEncoders.SetIntervalMessage</returns>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotMotorEncoders_Proxy_SetIntervalMessage_TO_NorvoVo_Robotics_Services_CoroBotMotorEncoders_SetIntervalMessage(object transformFrom)
        {
            // Builds the service-side SetIntervalMessage from the proxy one. A wrong or null input
            // fails at the first member read, as with the state converters.
            NorvoVo.Robotics.Services.CoroBotMotorEncoders.SetIntervalMessage message = new NorvoVo.Robotics.Services.CoroBotMotorEncoders.SetIntervalMessage();
            Proxy.SetIntervalMessage source = transformFrom as Proxy.SetIntervalMessage;

            message.InSequenceNumber = source.InSequenceNumber;
            // NewInterval is copied unchanged, with no check that the value is positive. For
            // example, a proxy message with NewInterval 50 yields a service-side message with
            // NewInterval 50.
            message.NewInterval = source.NewInterval;
            return message;
        }

        #endregion

        #region  NorvoVo.Robotics.Services.CoroBotMotorEncoders.SetIntervalMessage -> NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.SetIntervalMessage

        /// <summary>
        /// Transformation from abstract to proxy
        /// </summary>
        /// <param name="transformFrom">Source type: NorvoVo.Robotics.Services.CoroBotMotorEncoders.SetIntervalMessage</param>
        /// <returns>Destination type: NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.SetIntervalMessage</returns>
        public static object Transform_NorvoVo_Robotics_Services_CoroBotMotorEncoders_SetIntervalMessage_TO_NorvoVo_Robotics_Services_CoroBotMotorEncoders_Proxy_SetIntervalMessage(object transformFrom)
        {
            // Reverses the converter above: the same two members, InSequenceNumber and
            // NewInterval, go from the service-side message to a new proxy message.
            Proxy.SetIntervalMessage message = new Proxy.SetIntervalMessage();
            SetIntervalMessage source = transformFrom as SetIntervalMessage;

            message.InSequenceNumber = source.InSequenceNumber;
            message.NewInterval = source.NewInterval;
            return message;
        }

        #endregion


        /// <summary>
        /// Running Register from the static constructor means the transforms are added the first
        /// time this class is touched. Calling Register again by hand would add every pair a second
        /// time, and nothing here guards against that.
        /// </summary>
        static Transforms()
        {
            // The runtime runs a static constructor at most once per type and before any static
            // member is used. Because of that, the first call to any converter already finds the
            // six pairs in place.
            Register();
        }

        /// <summary>
        /// Register
        /// </summary>
        public static void Register()
        {
            // Each proxy type is registered with AddProxyTransform and the converter that turns it
            // into the service-side type, and each service-side type with AddSourceTransform and
            // the converter going the other way. The key type always matches the type the
            // converter casts its input to, which is what keeps the as casts from yielding null.
            AddProxyTransform(typeof(global::NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.CoroBotMotorEncodersState), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotMotorEncoders_Proxy_CoroBotMotorEncodersState_TO_NorvoVo_Robotics_Services_CoroBotMotorEncoders_CoroBotMotorEncodersState));
            AddSourceTransform(typeof(global::NorvoVo.Robotics.Services.CoroBotMotorEncoders.CoroBotMotorEncodersState), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotMotorEncoders_CoroBotMotorEncodersState_TO_NorvoVo_Robotics_Services_CoroBotMotorEncoders_Proxy_CoroBotMotorEncodersState));
            // The message pairs follow the same pattern, ResetEncodersMessage here and
            // SetIntervalMessage in the next two calls, giving three proxy and three source
            // registrations in all.
            AddProxyTransform(typeof(global::NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.ResetEncodersMessage), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotMotorEncoders_Proxy_ResetEncodersMessage_TO_NorvoVo_Robotics_Services_CoroBotMotorEncoders_ResetEncodersMessage));
            AddSourceTransform(typeof(global::NorvoVo.Robotics.Services.CoroBotMotorEncoders.ResetEncodersMessage), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotMotorEncoders_ResetEncodersMessage_TO_NorvoVo_Robotics_Services_CoroBotMotorEncoders_Proxy_ResetEncodersMessage));
            AddProxyTransform(typeof(global::NorvoVo.Robotics.Services.CoroBotMotorEncoders.Proxy.SetIntervalMessage), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotMotorEncoders_Proxy_SetIntervalMessage_TO_NorvoVo_Robotics_Services_CoroBotMotorEncoders_SetIntervalMessage));
            AddSourceTransform(typeof(global::NorvoVo.Robotics.Services.CoroBotMotorEncoders.SetIntervalMessage), new Transform(Transform_NorvoVo_Robotics_Services_CoroBotMotorEncoders_SetIntervalMessage_TO_NorvoVo_Robotics_Services_CoroBotMotorEncoders_Proxy_SetIntervalMessage));
        }
    }
}
