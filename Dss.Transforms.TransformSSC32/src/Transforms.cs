/*
 * Converts SSC-32 service message types to and from their proxy counterparts, with one static
 * method for each direction of each type. Each method is registered with the DSS transform base so
 * the runtime can look it up by the type of the object being converted. Each proxy-to-service
 * method is registered with AddProxyTransform under the proxy type, and each service-to-proxy
 * method is registered with AddSourceTransform under the service type. The static constructor
 * creates two shared proxy instances and then calls Register, so the table is filled the first
 * time the class is used. Data-carrying types are copied field by field, and int arrays are
 * duplicated into new arrays; the command, response-type and command-ID conversions take no data
 * from their input.
 */
namespace Dss.Transforms.TransformSSC32 
{ 
    using System;

    using Microsoft.Dss.Core.Attributes;
    using Microsoft.Dss.Core.Transforms;


    /// <summary>
    /// Every member is static. The only state is the two proxy objects, which are assigned once in
    /// the static constructor and returned by the service-to-proxy command and response-type
    /// transforms.
    /// </summary>
    public class Transforms : TransformBase
    {

        /// <summary>
        /// The one proxy command object returned for every service command converted to proxy form.
        /// Each caller gets the same reference, so a change one caller makes to it is seen by all
        /// later callers.
        /// </summary>
        static private NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32Command _instance_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32Command;

        /// <summary>
        /// The shared proxy response-type object. Like the command field above, it is the same
        /// reference on every conversion and is never replaced after the static constructor sets
        /// it.
        /// </summary>
        static private NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32ResponseType _instance_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32ResponseType;
        /// <summary>
        /// Builds a new service state from a proxy state by assigning all 32 servo pulse fields,
        /// ServoPulse0 through ServoPulse31, one to one, with no clamping or range check. The
        /// parameter is typed object because the Transform delegate this method is wrapped in takes
        /// object.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32State_TO_NorvoVo_Robotics_Services_Ssc32_SSC32State(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.SSC32State transformedValue = new NorvoVo.Robotics.Services.Ssc32.SSC32State();
            // If transformFrom is null or is not a proxy SSC32State, the as cast gives null and
            // the first field read below throws NullReferenceException instead of returning an
            // empty state.
            NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32State transformFrom_cast = transformFrom as NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32State;
            transformedValue.ServoPulse0 = transformFrom_cast.ServoPulse0;
            transformedValue.ServoPulse1 = transformFrom_cast.ServoPulse1;
            transformedValue.ServoPulse2 = transformFrom_cast.ServoPulse2;
            transformedValue.ServoPulse3 = transformFrom_cast.ServoPulse3;
            transformedValue.ServoPulse4 = transformFrom_cast.ServoPulse4;
            transformedValue.ServoPulse5 = transformFrom_cast.ServoPulse5;
            transformedValue.ServoPulse6 = transformFrom_cast.ServoPulse6;
            transformedValue.ServoPulse7 = transformFrom_cast.ServoPulse7;
            transformedValue.ServoPulse8 = transformFrom_cast.ServoPulse8;
            transformedValue.ServoPulse9 = transformFrom_cast.ServoPulse9;
            transformedValue.ServoPulse10 = transformFrom_cast.ServoPulse10;
            transformedValue.ServoPulse11 = transformFrom_cast.ServoPulse11;
            transformedValue.ServoPulse12 = transformFrom_cast.ServoPulse12;
            transformedValue.ServoPulse13 = transformFrom_cast.ServoPulse13;
            transformedValue.ServoPulse14 = transformFrom_cast.ServoPulse14;
            transformedValue.ServoPulse15 = transformFrom_cast.ServoPulse15;
            transformedValue.ServoPulse16 = transformFrom_cast.ServoPulse16;
            transformedValue.ServoPulse17 = transformFrom_cast.ServoPulse17;
            transformedValue.ServoPulse18 = transformFrom_cast.ServoPulse18;
            transformedValue.ServoPulse19 = transformFrom_cast.ServoPulse19;
            transformedValue.ServoPulse20 = transformFrom_cast.ServoPulse20;
            transformedValue.ServoPulse21 = transformFrom_cast.ServoPulse21;
            transformedValue.ServoPulse22 = transformFrom_cast.ServoPulse22;
            transformedValue.ServoPulse23 = transformFrom_cast.ServoPulse23;
            transformedValue.ServoPulse24 = transformFrom_cast.ServoPulse24;
            transformedValue.ServoPulse25 = transformFrom_cast.ServoPulse25;
            transformedValue.ServoPulse26 = transformFrom_cast.ServoPulse26;
            transformedValue.ServoPulse27 = transformFrom_cast.ServoPulse27;
            transformedValue.ServoPulse28 = transformFrom_cast.ServoPulse28;
            transformedValue.ServoPulse29 = transformFrom_cast.ServoPulse29;
            transformedValue.ServoPulse30 = transformFrom_cast.ServoPulse30;
            transformedValue.ServoPulse31 = transformFrom_cast.ServoPulse31;
            return transformedValue;
        }

        /// <summary>
        /// Does the same for the reverse direction: a new proxy state gets the same 32 pulse fields
        /// from a service state. Because both directions copy the identical field set, a state
        /// converted out and back keeps every ServoPulse value.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_SSC32State_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32State(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32State transformedValue = new NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32State();
            // Same null rule as the other direction: a null or wrong-typed input fails at the
            // first field read.
            NorvoVo.Robotics.Services.Ssc32.SSC32State transformFrom_cast = transformFrom as NorvoVo.Robotics.Services.Ssc32.SSC32State;
            transformedValue.ServoPulse0 = transformFrom_cast.ServoPulse0;
            transformedValue.ServoPulse1 = transformFrom_cast.ServoPulse1;
            transformedValue.ServoPulse2 = transformFrom_cast.ServoPulse2;
            transformedValue.ServoPulse3 = transformFrom_cast.ServoPulse3;
            transformedValue.ServoPulse4 = transformFrom_cast.ServoPulse4;
            transformedValue.ServoPulse5 = transformFrom_cast.ServoPulse5;
            transformedValue.ServoPulse6 = transformFrom_cast.ServoPulse6;
            transformedValue.ServoPulse7 = transformFrom_cast.ServoPulse7;
            transformedValue.ServoPulse8 = transformFrom_cast.ServoPulse8;
            transformedValue.ServoPulse9 = transformFrom_cast.ServoPulse9;
            transformedValue.ServoPulse10 = transformFrom_cast.ServoPulse10;
            transformedValue.ServoPulse11 = transformFrom_cast.ServoPulse11;
            transformedValue.ServoPulse12 = transformFrom_cast.ServoPulse12;
            transformedValue.ServoPulse13 = transformFrom_cast.ServoPulse13;
            transformedValue.ServoPulse14 = transformFrom_cast.ServoPulse14;
            transformedValue.ServoPulse15 = transformFrom_cast.ServoPulse15;
            transformedValue.ServoPulse16 = transformFrom_cast.ServoPulse16;
            transformedValue.ServoPulse17 = transformFrom_cast.ServoPulse17;
            transformedValue.ServoPulse18 = transformFrom_cast.ServoPulse18;
            transformedValue.ServoPulse19 = transformFrom_cast.ServoPulse19;
            transformedValue.ServoPulse20 = transformFrom_cast.ServoPulse20;
            transformedValue.ServoPulse21 = transformFrom_cast.ServoPulse21;
            transformedValue.ServoPulse22 = transformFrom_cast.ServoPulse22;
            transformedValue.ServoPulse23 = transformFrom_cast.ServoPulse23;
            transformedValue.ServoPulse24 = transformFrom_cast.ServoPulse24;
            transformedValue.ServoPulse25 = transformFrom_cast.ServoPulse25;
            transformedValue.ServoPulse26 = transformFrom_cast.ServoPulse26;
            transformedValue.ServoPulse27 = transformFrom_cast.ServoPulse27;
            transformedValue.ServoPulse28 = transformFrom_cast.ServoPulse28;
            transformedValue.ServoPulse29 = transformFrom_cast.ServoPulse29;
            transformedValue.ServoPulse30 = transformFrom_cast.ServoPulse30;
            transformedValue.ServoPulse31 = transformFrom_cast.ServoPulse31;
            return transformedValue;
        }

        /// <summary>
        /// Ignores its input and returns a fresh, default-constructed service command, so nothing a
        /// proxy command holds is carried over.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32Command_TO_NorvoVo_Robotics_Services_Ssc32_SSC32Command(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.SSC32Command transformedValue = new NorvoVo.Robotics.Services.Ssc32.SSC32Command();
            return transformedValue;
        }

        /// <summary>
        /// Returns the one shared proxy command from the static field whatever is passed in; the
        /// argument is never read. The static constructor runs before any static method can
        /// execute, so the field is already set and the result is not null.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_SSC32Command_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32Command(object ignore)
        {
            return _instance_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32Command;
        }

        /// <summary>
        /// Works like the command conversion: a new default service response type is returned and
        /// the input is not read, so even a null argument does not throw.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32ResponseType_TO_NorvoVo_Robotics_Services_Ssc32_SSC32ResponseType(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.SSC32ResponseType transformedValue = new NorvoVo.Robotics.Services.Ssc32.SSC32ResponseType();
            return transformedValue;
        }

        /// <summary>
        /// Hands back the shared proxy response-type object on every call, so two separate
        /// conversions yield the same reference and ReferenceEquals on them is true.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_SSC32ResponseType_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32ResponseType(object ignore)
        {
            return _instance_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32ResponseType;
        }

        /// <summary>
        /// Whatever proxy command ID comes in, the result is the service QueryPulseWidthIndex
        /// value; the argument is never inspected, so a null or wrong-typed input also yields
        /// QueryPulseWidthIndex.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32CommandID_TO_NorvoVo_Robotics_Services_Ssc32_SSC32CommandID(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.SSC32CommandID transformedValue = NorvoVo.Robotics.Services.Ssc32.SSC32CommandID.QueryPulseWidthIndex;
            return transformedValue;
        }

        /// <summary>
        /// The reverse direction gives the same constant result: any service command ID becomes the
        /// proxy QueryPulseWidthIndex, and a null input does not throw because the argument is
        /// never read.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_SSC32CommandID_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32CommandID(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32CommandID transformedValue = NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32CommandID.QueryPulseWidthIndex;
            return transformedValue;
        }

        /// <summary>
        /// Copies the pulse-width readings from a proxy response into a new service response. The
        /// array is duplicated rather than shared, so a later write to either array leaves the
        /// other unchanged.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32PulseWidthResponse_TO_NorvoVo_Robotics_Services_Ssc32_SSC32PulseWidthResponse(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.SSC32PulseWidthResponse transformedValue = new NorvoVo.Robotics.Services.Ssc32.SSC32PulseWidthResponse();
            NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32PulseWidthResponse transformFrom_cast = transformFrom as NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32PulseWidthResponse;
            // A null PulseWidths is skipped, leaving the target's array as the new object's
            // constructor set it. An empty array still passes the check and yields a new
            // zero-length array.
            if ((transformFrom_cast.PulseWidths != null))
            {
                // GetLength(0) on a one-dimensional array is its length. For readings {10, 20,
                // 30}, this allocates int[3], and CopyTo from index 0 fills all three slots in
                // order.
                transformedValue.PulseWidths = new int[transformFrom_cast.PulseWidths.GetLength(0)];
                ((Array)(transformFrom_cast.PulseWidths)).CopyTo(((Array)(transformedValue.PulseWidths)), 0);
            }
            return transformedValue;
        }

        /// <summary>
        /// Reverse of the method above, with the same null check and array duplication, producing a
        /// proxy response from a service response.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_SSC32PulseWidthResponse_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32PulseWidthResponse(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32PulseWidthResponse transformedValue = new NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32PulseWidthResponse();
            NorvoVo.Robotics.Services.Ssc32.SSC32PulseWidthResponse transformFrom_cast = transformFrom as NorvoVo.Robotics.Services.Ssc32.SSC32PulseWidthResponse;
            // A wrong-typed input makes transformFrom_cast null, so this first member read throws
            // before any copy is made.
            if ((transformFrom_cast.PulseWidths != null))
            {
                transformedValue.PulseWidths = new int[transformFrom_cast.PulseWidths.GetLength(0)];
                ((Array)(transformFrom_cast.PulseWidths)).CopyTo(((Array)(transformedValue.PulseWidths)), 0);
            }
            return transformedValue;
        }

        /// <summary>
        /// Copies the list of channels to query into a new service request. A null list is left
        /// unset, and a non-null list is cloned element by element.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32QueryPulseWidth_TO_NorvoVo_Robotics_Services_Ssc32_SSC32QueryPulseWidth(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.SSC32QueryPulseWidth transformedValue = new NorvoVo.Robotics.Services.Ssc32.SSC32QueryPulseWidth();
            NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32QueryPulseWidth transformFrom_cast = transformFrom as NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32QueryPulseWidth;
            if ((transformFrom_cast.Channels != null))
            {
                // For example, Channels {0, 7, 31} becomes a new int[3] holding 0, 7 and 31 in the
                // same order; the result holds no reference to the source array.
                transformedValue.Channels = new int[transformFrom_cast.Channels.GetLength(0)];
                ((Array)(transformFrom_cast.Channels)).CopyTo(((Array)(transformedValue.Channels)), 0);
            }
            return transformedValue;
        }

        /// <summary>
        /// Reverse of the method above, producing a proxy query request with its own copy of the
        /// channel list.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_SSC32QueryPulseWidth_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32QueryPulseWidth(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32QueryPulseWidth transformedValue = new NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32QueryPulseWidth();
            NorvoVo.Robotics.Services.Ssc32.SSC32QueryPulseWidth transformFrom_cast = transformFrom as NorvoVo.Robotics.Services.Ssc32.SSC32QueryPulseWidth;
            if ((transformFrom_cast.Channels != null))
            {
                transformedValue.Channels = new int[transformFrom_cast.Channels.GetLength(0)];
                ((Array)(transformFrom_cast.Channels)).CopyTo(((Array)(transformedValue.Channels)), 0);
            }
            return transformedValue;
        }

        /// <summary>
        /// Converts a proxy servo move by cloning its three int arrays, Channels, PulseWidths and
        /// Speeds, and then assigning Time. Each array is checked and copied on its own, and their
        /// lengths are never compared: two channels with a null Speeds yields a result with two
        /// channels and Speeds left as the constructor set it.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32ServoMove_TO_NorvoVo_Robotics_Services_Ssc32_SSC32ServoMove(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.SSC32ServoMove transformedValue = new NorvoVo.Robotics.Services.Ssc32.SSC32ServoMove();
            NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32ServoMove transformFrom_cast = transformFrom as NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32ServoMove;
            if ((transformFrom_cast.Channels != null))
            {
                transformedValue.Channels = new int[transformFrom_cast.Channels.GetLength(0)];
                ((Array)(transformFrom_cast.Channels)).CopyTo(((Array)(transformedValue.Channels)), 0);
            }
            // PulseWidths may differ in length from Channels, and whatever length it has is copied
            // unchanged.
            if ((transformFrom_cast.PulseWidths != null))
            {
                transformedValue.PulseWidths = new int[transformFrom_cast.PulseWidths.GetLength(0)];
                ((Array)(transformFrom_cast.PulseWidths)).CopyTo(((Array)(transformedValue.PulseWidths)), 0);
            }
            if ((transformFrom_cast.Speeds != null))
            {
                transformedValue.Speeds = new int[transformFrom_cast.Speeds.GetLength(0)];
                ((Array)(transformFrom_cast.Speeds)).CopyTo(((Array)(transformedValue.Speeds)), 0);
            }
            // Time is the only non-array field copied and is assigned directly, with no check
            // against the arrays.
            transformedValue.Time = transformFrom_cast.Time;
            return transformedValue;
        }

        /// <summary>
        /// Reverse of the servo move conversion: each of the same three arrays gets its own null
        /// check and a fresh copy, so the proxy move shares no array with the service move.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_SSC32ServoMove_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32ServoMove(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32ServoMove transformedValue = new NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32ServoMove();
            NorvoVo.Robotics.Services.Ssc32.SSC32ServoMove transformFrom_cast = transformFrom as NorvoVo.Robotics.Services.Ssc32.SSC32ServoMove;
            if ((transformFrom_cast.Channels != null))
            {
                transformedValue.Channels = new int[transformFrom_cast.Channels.GetLength(0)];
                ((Array)(transformFrom_cast.Channels)).CopyTo(((Array)(transformedValue.Channels)), 0);
            }
            if ((transformFrom_cast.PulseWidths != null))
            {
                transformedValue.PulseWidths = new int[transformFrom_cast.PulseWidths.GetLength(0)];
                ((Array)(transformFrom_cast.PulseWidths)).CopyTo(((Array)(transformedValue.PulseWidths)), 0);
            }
            if ((transformFrom_cast.Speeds != null))
            {
                transformedValue.Speeds = new int[transformFrom_cast.Speeds.GetLength(0)];
                ((Array)(transformFrom_cast.Speeds)).CopyTo(((Array)(transformedValue.Speeds)), 0);
            }
            // As in the other direction, Time is copied last and is not compared with the array
            // contents.
            transformedValue.Time = transformFrom_cast.Time;
            return transformedValue;
        }

        /// <summary>
        /// Copies the seven serial port settings from a proxy config to a new service config by
        /// direct assignment. No setting is validated, so whatever port name, baud rate, parity,
        /// data bits, stop bits or timeout the input holds passes through unchanged.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SerialPortConfig_TO_NorvoVo_Robotics_Services_Ssc32_SerialPortConfig(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.SerialPortConfig transformedValue = new NorvoVo.Robotics.Services.Ssc32.SerialPortConfig();
            NorvoVo.Robotics.Services.Ssc32.Proxy.SerialPortConfig transformFrom_cast = transformFrom as NorvoVo.Robotics.Services.Ssc32.Proxy.SerialPortConfig;
            transformedValue.CommPort = transformFrom_cast.CommPort;
            transformedValue.PortName = transformFrom_cast.PortName;
            transformedValue.BaudRate = transformFrom_cast.BaudRate;
            transformedValue.Parity = transformFrom_cast.Parity;
            transformedValue.DataBits = transformFrom_cast.DataBits;
            transformedValue.StopBits = transformFrom_cast.StopBits;
            transformedValue.QueryTimeOut = transformFrom_cast.QueryTimeOut;
            return transformedValue;
        }

        /// <summary>
        /// Reverse of the method above, assigning the same seven settings from a service config
        /// into a new proxy config.
        /// </summary>
        public static object Transform_NorvoVo_Robotics_Services_Ssc32_SerialPortConfig_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SerialPortConfig(object transformFrom)
        {
            NorvoVo.Robotics.Services.Ssc32.Proxy.SerialPortConfig transformedValue = new NorvoVo.Robotics.Services.Ssc32.Proxy.SerialPortConfig();
            NorvoVo.Robotics.Services.Ssc32.SerialPortConfig transformFrom_cast = transformFrom as NorvoVo.Robotics.Services.Ssc32.SerialPortConfig;
            transformedValue.CommPort = transformFrom_cast.CommPort;
            transformedValue.PortName = transformFrom_cast.PortName;
            transformedValue.BaudRate = transformFrom_cast.BaudRate;
            transformedValue.Parity = transformFrom_cast.Parity;
            transformedValue.DataBits = transformFrom_cast.DataBits;
            transformedValue.StopBits = transformFrom_cast.StopBits;
            transformedValue.QueryTimeOut = transformFrom_cast.QueryTimeOut;
            return transformedValue;
        }

        /// <summary>
        /// Runs once, before the first use of any static member. The two shared instances are
        /// created before Register is called, so once the transforms are registered, the command
        /// and response-type source transforms already have non-null objects to return.
        /// </summary>
        static Transforms()
        {
            _instance_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32Command = new NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32Command();
            _instance_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32ResponseType = new NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32ResponseType();
            Register();
        }

        /// <summary>
        /// Registers eight type pairs with two delegates each, sixteen calls in all.
        /// AddProxyTransform is keyed by the proxy type and given the proxy-to-service method, and
        /// AddSourceTransform is keyed by the service type and given the service-to-proxy method. A
        /// new message type needs a pair of methods above and a pair of lines here.
        /// </summary>
        public static void Register()
        {
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32State), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32State_TO_NorvoVo_Robotics_Services_Ssc32_SSC32State));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Services.Ssc32.SSC32State), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_SSC32State_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32State));
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32Command), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32Command_TO_NorvoVo_Robotics_Services_Ssc32_SSC32Command));
            // The delegate registered here returns the shared static proxy command instead of a
            // new object on each call.
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Services.Ssc32.SSC32Command), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_SSC32Command_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32Command));
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32ResponseType), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32ResponseType_TO_NorvoVo_Robotics_Services_Ssc32_SSC32ResponseType));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Services.Ssc32.SSC32ResponseType), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_SSC32ResponseType_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32ResponseType));
            // The command-ID pair registered here yields QueryPulseWidthIndex in both directions,
            // whatever value is converted.
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32CommandID), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32CommandID_TO_NorvoVo_Robotics_Services_Ssc32_SSC32CommandID));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Services.Ssc32.SSC32CommandID), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_SSC32CommandID_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32CommandID));
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32PulseWidthResponse), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32PulseWidthResponse_TO_NorvoVo_Robotics_Services_Ssc32_SSC32PulseWidthResponse));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Services.Ssc32.SSC32PulseWidthResponse), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_SSC32PulseWidthResponse_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32PulseWidthResponse));
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32QueryPulseWidth), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32QueryPulseWidth_TO_NorvoVo_Robotics_Services_Ssc32_SSC32QueryPulseWidth));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Services.Ssc32.SSC32QueryPulseWidth), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_SSC32QueryPulseWidth_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32QueryPulseWidth));
            // The servo move pair is the only registration whose methods copy three arrays plus a
            // scalar; the methods above handle each array's null case separately.
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.Ssc32.Proxy.SSC32ServoMove), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32ServoMove_TO_NorvoVo_Robotics_Services_Ssc32_SSC32ServoMove));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Services.Ssc32.SSC32ServoMove), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_SSC32ServoMove_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SSC32ServoMove));
            // The last pair registered; after this line, every type converted in this class can be
            // looked up in both directions.
            TransformBase.AddProxyTransform(typeof(NorvoVo.Robotics.Services.Ssc32.Proxy.SerialPortConfig), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_Proxy_SerialPortConfig_TO_NorvoVo_Robotics_Services_Ssc32_SerialPortConfig));
            TransformBase.AddSourceTransform(typeof(NorvoVo.Robotics.Services.Ssc32.SerialPortConfig), new Transform(Transform_NorvoVo_Robotics_Services_Ssc32_SerialPortConfig_TO_NorvoVo_Robotics_Services_Ssc32_Proxy_SerialPortConfig));
        }
    }
}
