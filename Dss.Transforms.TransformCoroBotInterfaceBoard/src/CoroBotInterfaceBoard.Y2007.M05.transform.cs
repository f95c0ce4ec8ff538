/*
 * Converts CoroBotInterfaceBoard objects between the service-side types and their Proxy
 * counterparts, in both directions, so the DSS transform machinery can swap one representation for
 * the other. Each conversion method takes an untyped object and casts it with "as" to the expected
 * source type. It then builds a fresh target instance and copies the members across, putting array
 * contents into newly allocated arrays. The static constructor calls Register, which passes every
 * method to AddProxyTransform or AddSourceTransform from TransformBase, keyed by the type that
 * method converts from. Five types are covered: the board state and four message types, each with
 * a method for each direction.
 */
namespace Dss.Transforms.TransformCoroBotInterfaceBoard
{
    using System;
    using Microsoft.Dss.Core.Attributes;
    using Microsoft.Dss.Core.Transforms;

    ///<summary>
    ///  Declare transforms.
    ///</summary>
    public class Transforms : Microsoft.Dss.Core.Transforms.TransformBase
    {
        /// <summary>
        /// Transform to change source object "Proxy.CoroBotInterfaceBoardState" to  object "CoroBotInterfaceBoardState"
        /// </summary>
        /// <param name="transformFrom">Source object</param>
        /// <returns>Transform-result object</returns>
        public static
        object
        Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_CoroBotInterfaceBoardState_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_CoroBotInterfaceBoardState(
            object transformFrom)
        {
            // The target is created first so the array branches below can fill it; any array the
            // source leaves null is skipped, so the result keeps whatever the state constructor
            // assigns.
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.CoroBotInterfaceBoardState result = 
                new NorvoVo.Robotics.Services.CoroBotInterfaceBoard.CoroBotInterfaceBoardState();
            // If transformFrom is null or not a Proxy state, "as" yields null and the first member
            // access below throws NullReferenceException instead of returning a partial result.
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.CoroBotInterfaceBoardState source = 
                transformFrom as NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.CoroBotInterfaceBoardState;
            // Each array is checked on its own, so a source with only some arrays set still
            // converts; a null array is never dereferenced.
            if (null != source.AnalogInputs)
            {
                // GetLength(0) is the length of the first dimension, which for these
                // one-dimensional arrays equals Length; a source of 8 analog readings gives a new
                // int[8].
                result.AnalogInputs = new int[source.AnalogInputs.GetLength(0)];
                // CopyTo at index 0 fills the new array exactly; with 8 elements, indices 0 to 7
                // are copied, and later writes to the source array do not reach the result.
                source.AnalogInputs.CopyTo(result.AnalogInputs, 0);
            }
            // Digital inputs follow the same copy pattern as the analog inputs, using a bool array
            // sized to the source.
            if (null != source.DigitalInputs)
            {
                result.DigitalInputs = new bool[source.DigitalInputs.GetLength(0)];
                source.DigitalInputs.CopyTo(result.DigitalInputs, 0);
            }
            // Digital outputs are copied the same way, so all three arrays in the result are
            // independent of the source.
            if (null != source.DigitalOutputs)
            {
                result.DigitalOutputs = new bool[source.DigitalOutputs.GetLength(0)];
                source.DigitalOutputs.CopyTo(result.DigitalOutputs, 0);
            }

            // Returned as object to match the Transform delegate signature used in Register.
            return result;
        }

        /// <summary>
        /// Transform to change source object "CoroBotInterfaceBoardState" to  object "Proxy.CoroBotInterfaceBoardState"
        /// </summary>
        /// <param name="transformFrom">Source object</param>
        /// <returns>Transform-result object</returns>
        public static
        object
        Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_CoroBotInterfaceBoardState_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_CoroBotInterfaceBoardState(
            object transformFrom)
        {
            // Mirror of the Proxy-to-service state conversion: the same three arrays are copied in
            // the same order, and only the source and target types are swapped.
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.CoroBotInterfaceBoardState result = 
                new NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.CoroBotInterfaceBoardState();
            // A null or wrongly typed input ends in a NullReferenceException at the first array
            // check, exactly as in the other direction.
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.CoroBotInterfaceBoardState source = 
                transformFrom as NorvoVo.Robotics.Services.CoroBotInterfaceBoard.CoroBotInterfaceBoardState;
            // A null AnalogInputs is skipped, so the Proxy result keeps whatever its constructor
            // assigns.
            if (null != source.AnalogInputs)
            {
                // New storage is allocated so the Proxy state never shares an array with the
                // service state it was built from.
                result.AnalogInputs = new int[source.AnalogInputs.GetLength(0)];
                source.AnalogInputs.CopyTo(result.AnalogInputs, 0);
            }
            if (null != source.DigitalInputs)
            {
                result.DigitalInputs = new bool[source.DigitalInputs.GetLength(0)];
                source.DigitalInputs.CopyTo(result.DigitalInputs, 0);
            }
            // Digital outputs close the copy, giving the two state conversions the same set of
            // members in the same order.
            if (null != source.DigitalOutputs)
            {
                result.DigitalOutputs = new bool[source.DigitalOutputs.GetLength(0)];
                source.DigitalOutputs.CopyTo(result.DigitalOutputs, 0);
            }

            return result;
        }

        /// <summary>
        /// Transform to change source object "Proxy.SensorChangeMessage" to  object "SensorChangeMessage"
        /// </summary>
        /// <param name="transformFrom">Source object</param>
        /// <returns>Transform-result object</returns>
        public static
        object
        Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_SensorChangeMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_SensorChangeMessage(
            object transformFrom)
        {
            // Message conversions carry just two members, port and value, copied by assignment
            // with no null checks because nothing in them is dereferenced.
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.SensorChangeMessage result = 
                new NorvoVo.Robotics.Services.CoroBotInterfaceBoard.SensorChangeMessage();
            // A mismatched or null input makes source null, and reading SensorPort then throws
            // NullReferenceException.
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.SensorChangeMessage source = 
                transformFrom as NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.SensorChangeMessage;
            // Port and value are copied unchanged, so a reading on port 3 with value 512 arrives
            // as port 3 and value 512.
            result.SensorPort = source.SensorPort;
            result.SensorValue = source.SensorValue;

            return result;
        }

        /// <summary>
        /// Transform to change source object "SensorChangeMessage" to  object "Proxy.SensorChangeMessage"
        /// </summary>
        /// <param name="transformFrom">Source object</param>
        /// <returns>Transform-result object</returns>
        public static
        object
        Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_SensorChangeMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_SensorChangeMessage(
            object transformFrom)
        {
            // Reverse of the sensor conversion above, building a Proxy message from a service
            // message with the same two members.
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.SensorChangeMessage result = 
                new NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.SensorChangeMessage();
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.SensorChangeMessage source = 
                transformFrom as NorvoVo.Robotics.Services.CoroBotInterfaceBoard.SensorChangeMessage;
            // Only SensorPort and SensorValue are transferred; any other member of the target
            // keeps its constructor value.
            result.SensorPort = source.SensorPort;
            result.SensorValue = source.SensorValue;

            return result;
        }

        /// <summary>
        /// Transform to change source object "Proxy.InputChangeMessage" to  object "InputChangeMessage"
        /// </summary>
        /// <param name="transformFrom">Source object</param>
        /// <returns>Transform-result object</returns>
        public static
        object
        Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_InputChangeMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_InputChangeMessage(
            object transformFrom)
        {
            // Input-change messages follow the same two-member pattern as sensor messages, here
            // with InputPort and InputValue.
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.InputChangeMessage result = 
                new NorvoVo.Robotics.Services.CoroBotInterfaceBoard.InputChangeMessage();
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.InputChangeMessage source = 
                transformFrom as NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.InputChangeMessage;
            // The port and value pass through unchanged, and a null or mismatched input throws at
            // this first read.
            result.InputPort = source.InputPort;
            result.InputValue = source.InputValue;

            return result;
        }

        /// <summary>
        /// Transform to change source object "InputChangeMessage" to  object "Proxy.InputChangeMessage"
        /// </summary>
        /// <param name="transformFrom">Source object</param>
        /// <returns>Transform-result object</returns>
        public static
        object
        Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_InputChangeMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_InputChangeMessage(
            object transformFrom)
        {
            // Reverse direction of the input-change conversion, producing a Proxy message from a
            // service message.
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.InputChangeMessage result = 
                new NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.InputChangeMessage();
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.InputChangeMessage source = 
                transformFrom as NorvoVo.Robotics.Services.CoroBotInterfaceBoard.InputChangeMessage;
            result.InputPort = source.InputPort;
            result.InputValue = source.InputValue;

            return result;
        }

        /// <summary>
        /// Transform to change source object "Proxy.OutputChangeMessage" to  object "OutputChangeMessage"
        /// </summary>
        /// <param name="transformFrom">Source object</param>
        /// <returns>Transform-result object</returns>
        public static
        object
        Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_OutputChangeMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_OutputChangeMessage(
            object transformFrom)
        {
            // Output-change messages use OutputPort and OutputValue and follow the same shape as
            // the input and sensor conversions.
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.OutputChangeMessage result = 
                new NorvoVo.Robotics.Services.CoroBotInterfaceBoard.OutputChangeMessage();
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.OutputChangeMessage source = 
                transformFrom as NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.OutputChangeMessage;
            // Both members are assigned directly, so the result reports the same port and value as
            // the source.
            result.OutputPort = source.OutputPort;
            result.OutputValue = source.OutputValue;

            return result;
        }

        /// <summary>
        /// Transform to change source object "OutputChangeMessage" to  object "Proxy.OutputChangeMessage"
        /// </summary>
        /// <param name="transformFrom">Source object</param>
        /// <returns>Transform-result object</returns>
        public static
        object
        Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_OutputChangeMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_OutputChangeMessage(
            object transformFrom)
        {
            // Service-to-Proxy counterpart of the output-change conversion.
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.OutputChangeMessage result = 
                new NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.OutputChangeMessage();
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.OutputChangeMessage source = 
                transformFrom as NorvoVo.Robotics.Services.CoroBotInterfaceBoard.OutputChangeMessage;
            result.OutputPort = source.OutputPort;
            result.OutputValue = source.OutputValue;

            return result;
        }

        /// <summary>
        /// Transform to change source object "Proxy.SetOutputMessage" to  object "SetOutputMessage"
        /// </summary>
        /// <param name="transformFrom">Source object</param>
        /// <returns>Transform-result object</returns>
        public static
        object
        Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_SetOutputMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_SetOutputMessage(
            object transformFrom)
        {
            // SetOutputMessage has the same member names as OutputChangeMessage but is a separate
            // type, so it needs its own pair of methods and registrations.
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.SetOutputMessage result = 
                new NorvoVo.Robotics.Services.CoroBotInterfaceBoard.SetOutputMessage();
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.SetOutputMessage source = 
                transformFrom as NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.SetOutputMessage;
            // The port and value are copied as received, and nothing here checks whether the port
            // or value is in range.
            result.OutputPort = source.OutputPort;
            result.OutputValue = source.OutputValue;

            return result;
        }

        /// <summary>
        /// Transform to change source object "SetOutputMessage" to  object "Proxy.SetOutputMessage"
        /// </summary>
        /// <param name="transformFrom">Source object</param>
        /// <returns>Transform-result object</returns>
        public static
        object
        Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_SetOutputMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_SetOutputMessage(
            object transformFrom)
        {
            // Service-to-Proxy counterpart for SetOutputMessage, the last of the ten conversion
            // methods.
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.SetOutputMessage result = 
                new NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.SetOutputMessage();
            NorvoVo.Robotics.Services.CoroBotInterfaceBoard.SetOutputMessage source = 
                transformFrom as NorvoVo.Robotics.Services.CoroBotInterfaceBoard.SetOutputMessage;
            result.OutputPort = source.OutputPort;
            result.OutputValue = source.OutputValue;

            return result;
        }

        /// <summary>
        /// The static constructor runs once, before the type is first used, so any access to
        /// Transforms installs every conversion without a separate setup call.
        /// </summary>
        static Transforms()
        {
            // Register is also public, so callers can install the transforms explicitly; this call
            // covers code that only touches the class.
            Register();
        }

        /// <summary>
        /// Registers the proxy and source transforms.
        /// </summary>
        public static void Register()
        {
            // Each proxy-to-service method is registered under the Proxy type it reads, matching
            // the type its "as" cast expects.
            AddProxyTransform(typeof(NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.CoroBotInterfaceBoardState),
                new Microsoft.Dss.Core.Attributes.Transform(Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_CoroBotInterfaceBoardState_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_CoroBotInterfaceBoardState));
            // Each service-to-proxy method is registered under the service type it reads, so the
            // two directions of a pair are keyed by different types.
            AddSourceTransform(typeof(NorvoVo.Robotics.Services.CoroBotInterfaceBoard.CoroBotInterfaceBoardState),
                new Microsoft.Dss.Core.Attributes.Transform(Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_CoroBotInterfaceBoardState_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_CoroBotInterfaceBoardState));
            // Registrations run in pairs, a Proxy type and then its service type, for the sensor,
            // input-change, output-change and set-output messages in turn.
            AddProxyTransform(typeof(NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.SensorChangeMessage),
                new Microsoft.Dss.Core.Attributes.Transform(Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_SensorChangeMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_SensorChangeMessage));
            AddSourceTransform(typeof(NorvoVo.Robotics.Services.CoroBotInterfaceBoard.SensorChangeMessage),
                new Microsoft.Dss.Core.Attributes.Transform(Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_SensorChangeMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_SensorChangeMessage));
            AddProxyTransform(typeof(NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.InputChangeMessage),
                new Microsoft.Dss.Core.Attributes.Transform(Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_InputChangeMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_InputChangeMessage));
            AddSourceTransform(typeof(NorvoVo.Robotics.Services.CoroBotInterfaceBoard.InputChangeMessage),
                new Microsoft.Dss.Core.Attributes.Transform(Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_InputChangeMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_InputChangeMessage));
            AddProxyTransform(typeof(NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.OutputChangeMessage),
                new Microsoft.Dss.Core.Attributes.Transform(Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_OutputChangeMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_OutputChangeMessage));
            AddSourceTransform(typeof(NorvoVo.Robotics.Services.CoroBotInterfaceBoard.OutputChangeMessage),
                new Microsoft.Dss.Core.Attributes.Transform(Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_OutputChangeMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_OutputChangeMessage));
            // SetOutputMessage is registered in both directions like the rest; a type missing from
            // this list would have no transform available.
            AddProxyTransform(typeof(NorvoVo.Robotics.Services.CoroBotInterfaceBoard.Proxy.SetOutputMessage),
                new Microsoft.Dss.Core.Attributes.Transform(Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_SetOutputMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_SetOutputMessage));
            // This final source registration completes the ten entries, one for each conversion
            // method defined above.
            AddSourceTransform(typeof(NorvoVo.Robotics.Services.CoroBotInterfaceBoard.SetOutputMessage),
                new Microsoft.Dss.Core.Attributes.Transform(Transform_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_SetOutputMessage_TO_NorvoVo_Robotics_Services_CoroBotInterfaceBoard_Proxy_SetOutputMessage));
        }
    }
}
