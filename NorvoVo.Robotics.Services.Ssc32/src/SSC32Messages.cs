using System;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;

using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Services.Constructor;
using Microsoft.Dss.ServiceModel.Dssp;
using W3C.Soap;
using xml = Microsoft.Dss.Core.XmlSerializer;

namespace NorvoVo.Robotics.Services.Ssc32
{
    /// <summary>
    /// Builds command text only. Invalid input yields null instead of an exception, so callers must
    /// check for null before sending.
    /// </summary>
    public class SSC32Helper
    {
        /// <summary>
        /// Generate an SSC32-standard query for specified channels in a PW state
        /// </summary>
        /// <param name="channels"></param>
        /// <returns></returns>
        public static string GenerateSSC32QueryPulseWidth(int[] channels)
        {
            StringBuilder sb = new StringBuilder();

            // check channels to be spec-valid
            if (channels.Length > SSC32State.NUM_CHANNELS)
            {
                return null;
            }

            // append each channel spec to the board
            for (int i = 0; i < channels.Length; i++)
            {
                // check for valid channel values
                if (channels[i] < 0 || channels[i] >= SSC32State.NUM_CHANNELS)
                    return null;

                // At most 16 queries go on one line. Inside a line the queries are separated by
                // spaces, and a carriage return starts the next group. For channels 0–19 the
                // result is "QP 0 QP 1 … QP 15\rQP 16 … QP 19\r". An empty array yields just "\r".
                if (i % 16 == 0)
                {
                    if (i != 0)
                    {
                        sb.Append('\r');
                    }
                }
                else
                {
                    sb.Append(' ');
                }
                sb.Append("QP " + channels[i]);
            }

            // don't forget the terminating carriage return
            sb.Append('\r');

            return sb.ToString();
        }

        /// <summary>
        /// Generates a SSC32-standard relative or absolute move correct for
        /// a specified set of channels and pulse-widths.  Samples:  pulseWidth ==0
        /// will disable PW to a pwm channel; pulseWidth == <500 || >2500 is invalid
        /// </summary>
        /// <param name="channels">channels to move</param>
        /// <param name="pulseWidths">Pulse-Width spec corresponding to each channel</param>
        /// <param name="speeds">Speed spec for each channel, may be null to skip servo speeds</param>
        /// <param name="time">Time spec for move, use -1 to skip this command</param>
        /// <returns>Valid SSC32 command stream, or null on error</returns>
        public static string GenerateSSC32ServoMove(
            int[] channels,
            int[] pulseWidths,
            int[] speeds,
            int time)
        {
            StringBuilder sb = new StringBuilder();

            // check channels to be spec-valid
            if (channels.Length > SSC32State.NUM_CHANNELS
                || pulseWidths.Length > SSC32State.NUM_CHANNELS)
            {
                return null;
            }
            if (speeds != null && speeds.Length > SSC32State.NUM_CHANNELS)
            {
                return null;
            }
            // Every array must be the same length. Speeds may be null, but channels and
            // pulseWidths must not be.
            if (channels.Length != pulseWidths.Length
                || (speeds != null && speeds.Length != channels.Length))
            {
                return null;
            }

            // append each channel spec to the board
            for (int i = 0; i < channels.Length; i++)
            {
                // check for valid peramiters
                if (channels[i] < 0 || channels[i] >= SSC32State.NUM_CHANNELS)
                {
                    return null;
                }
                // Unlike SetServoPulseValue, out-of-range widths reject the whole command instead
                // of being clamped. Zero passes, and 500 and 2500 are both accepted.
                if (pulseWidths[i] != 0 && (pulseWidths[i] < SSC32State.MIN_PULSE_WIDTH || pulseWidths[i] > SSC32State.MAX_PULSE_WIDTH))
                {
                    return null;
                }

                sb.Append('#');
                sb.Append(channels[i]);
                sb.Append(" P");
                sb.Append(pulseWidths[i]);
                // A negative speed drops the S clause for that channel only. The same T value is
                // repeated on every channel's line. Channels {0,5}, widths {1500,0}, no speeds,
                // time 1000 give "#0 P1500 T1000\r#5 P0 T1000\r".
                if (speeds != null && speeds[i] >= 0)
                {
                    sb.Append(" S");
                    sb.Append(speeds[i]);
                }
                if (time >= 0)
                {
                    sb.Append(" T");
                    sb.Append(time);
                }
                
                // carriage return per channel, required
                sb.Append('\r');
            }

            return sb.ToString();
        }


    }

    /// <summary>
    /// Serial port settings of the SSC32 board. Only CommPort is set by SSC32Comm; the port name follows
    /// from it ("COM" + CommPort) unless one is given.
    /// </summary>
    [DataContract]
    public class SerialPortConfig
    {
        private string _portName = null;

        [DataMember]
        public int CommPort { get; set; }

        [DataMember]
        public string PortName
        {
            get { return _portName ?? "COM" + CommPort; }
            set { _portName = value; }
        }

        [DataMember]
        public int BaudRate { get; set; } = 115200;

        [DataMember]
        public System.IO.Ports.Parity Parity { get; set; } = System.IO.Ports.Parity.None;

        [DataMember]
        public int DataBits { get; set; } = 8;

        [DataMember]
        public System.IO.Ports.StopBits StopBits { get; set; } = System.IO.Ports.StopBits.One;

        [DataMember]
        public int QueryTimeOut { get; set; } = 1000;
    }

    public sealed class Contract
    {
        public const string Identifier = "http://www.norvovo.com/2007/01/ssc32.html";
    }

    /// <summary>
    /// SSC32 Service Operations Port
    /// </summary>
    public class SSC32Operations : PortSet<DsspDefaultLookup, DsspDefaultDrop, Get, Microsoft.Dss.Core.DsspHttp.HttpGet, Microsoft.Dss.Core.DsspHttp.HttpPost, Replace, Subscribe, SendSSC32Command>
    {
    }

    /// <summary>
    /// Get Operation
    /// </summary>
    [DisplayName("Get")]
    [Description("Gets the SSC32 board's current state.")]
    public class Get : Microsoft.Dss.ServiceModel.Dssp.Get<Microsoft.Dss.ServiceModel.Dssp.GetRequestType, PortSet<SSC32State, Fault>>
    {
    }

    /// <summary>
    /// Sends a command to the SSC32 board.
    /// </summary>
    [DisplayName("SendCommand")]
    [Description("Sends a command to the SSC32 board.")]
    public class SendSSC32Command : Submit<SSC32Command, PortSet<SSC32ResponseType, Fault> >
    {
        public SendSSC32Command()
        {
        }

        public SendSSC32Command(SSC32Command cmd)
        {
            // Lets a command be wrapped in one step for posting to the service port.
            Body = cmd;
        }
    }

    /// <summary>
    /// SSC32 Replace Operation
    /// </summary>
    [DisplayName("Replace")]
    [Description("Is sent to subscribers when a change occurs.")]
    public class Replace : Microsoft.Dss.ServiceModel.Dssp.Replace<SSC32State, PortSet<Microsoft.Dss.ServiceModel.Dssp.DefaultReplaceResponseType, Fault>>
    {
    }

    /// <summary>
    /// SSC32 Subscribe Operation
    /// </summary>
    [DisplayName("Subscribe")]
    [Description("Allows a service to be notified of all changes.")]
    public class Subscribe : Microsoft.Dss.ServiceModel.Dssp.Subscribe<Microsoft.Dss.ServiceModel.Dssp.SubscribeRequestType, PortSet<Microsoft.Dss.ServiceModel.Dssp.SubscribeResponseType, Fault>>
    {
    }

    /// <summary>
    /// Caches the current state of the SSC32 board.
    /// </summary>
    [DataContract]
    public class SSC32State
    {
        #region SSC32 pulse width limits (microSecs)
        /// <summary>
        /// Minimum Pulse Width
        /// </summary>
        public const int MIN_PULSE_WIDTH = 500;
        /// <summary>
        /// Maximum Pulse Width
        /// </summary>
        public const int MAX_PULSE_WIDTH = 2500;
        #endregion

        /// <summary>
        /// This is static rather than const, and it sizes both the cache and every channel check
        /// below. The 32 ServoPulse properties index the cache directly with 0–31, so the array
        /// must hold at least 32 entries.
        /// </summary>
        internal static int NUM_CHANNELS = 32;

        // caches the values of the last commands issued for each servo.
        private int[] _servoPulseCache = new int[NUM_CHANNELS];

        /// <summary>
        /// -1 marks a channel whose pulse width is not yet known. A real pulse width is never
        /// negative, so -1 cannot be mistaken for one.
        /// </summary>
        public SSC32State()
        {
            // -1 invalidates the cache.
            for (int i = 0; i < _servoPulseCache.Length; i++)
                _servoPulseCache[i] = -1;
        }

        #region SSC32State DataMembers
        /// <summary>
        /// ServoPulse0
        /// </summary>
        [DataMember]
        public int ServoPulse0
        {
            // Each property maps to one fixed cache index. Values assigned through these setters,
            // including by a serializer, pass through the clamping in SetServoPulseValue.
            get { return _servoPulseCache[0]; }
            set { SetServoPulseValue(0, value); }
        }
        /// <summary>
        /// ServoPulse1
        /// </summary>
        [DataMember]
        public int ServoPulse1
        {
            get { return _servoPulseCache[1]; }
            set { SetServoPulseValue(1, value); }
        }
        /// <summary>
        /// ServoPulse2
        /// </summary>
        [DataMember]
        public int ServoPulse2
        {
            get { return _servoPulseCache[2]; }
            set { SetServoPulseValue(2, value); }
        }
        /// <summary>
        /// ServoPulse3
        /// </summary>
        [DataMember]
        public int ServoPulse3
        {
            get { return _servoPulseCache[3]; }
            set { SetServoPulseValue(3, value); }
        }
        /// <summary>
        /// ServoPulse4
        /// </summary>
        [DataMember]
        public int ServoPulse4
        {
            get { return _servoPulseCache[4]; }
            set { SetServoPulseValue(4, value); }
        }
        /// <summary>
        /// ServoPulse5
        /// </summary>
        [DataMember]
        public int ServoPulse5
        {
            get { return _servoPulseCache[5]; }
            set { SetServoPulseValue(5, value); }
        }
        /// <summary>
        /// ServoPulse6
        /// </summary>
        [DataMember]
        public int ServoPulse6
        {
            get { return _servoPulseCache[6]; }
            set { SetServoPulseValue(6, value); }
        }
        /// <summary>
        /// ServoPulse7
        /// </summary>
        [DataMember]
        public int ServoPulse7
        {
            get { return _servoPulseCache[7]; }
            set { SetServoPulseValue(7, value); }
        }
        /// <summary>
        /// ServoPulse8
        /// </summary>
        [DataMember]
        public int ServoPulse8
        {
            get { return _servoPulseCache[8]; }
            set { SetServoPulseValue(8, value); }
        }
        /// <summary>
        /// ServoPulse9
        /// </summary>
        [DataMember]
        public int ServoPulse9
        {
            get { return _servoPulseCache[9]; }
            set { SetServoPulseValue(9, value); }
        }
        /// <summary>
        /// ServoPulse10
        /// </summary>
        [DataMember]
        public int ServoPulse10
        {
            get { return _servoPulseCache[10]; }
            set { SetServoPulseValue(10, value); }
        }
        /// <summary>
        /// ServoPulse11
        /// </summary>
        [DataMember]
        public int ServoPulse11
        {
            get { return _servoPulseCache[11]; }
            set { SetServoPulseValue(11, value); }
        }
        /// <summary>
        /// ServoPulse12
        /// </summary>
        [DataMember]
        public int ServoPulse12
        {
            get { return _servoPulseCache[12]; }
            set { SetServoPulseValue(12, value); }
        }
        /// <summary>
        /// ServoPulse13
        /// </summary>
        [DataMember]
        public int ServoPulse13
        {
            get { return _servoPulseCache[13]; }
            set { SetServoPulseValue(13, value); }
        }
        /// <summary>
        /// ServoPulse14
        /// </summary>
        [DataMember]
        public int ServoPulse14
        {
            get { return _servoPulseCache[14]; }
            set { SetServoPulseValue(14, value); }
        }
        /// <summary>
        /// ServoPulse15
        /// </summary>
        [DataMember]
        public int ServoPulse15
        {
            get { return _servoPulseCache[15]; }
            set { SetServoPulseValue(15, value); }
        }
        /// <summary>
        /// ServoPulse16
        /// </summary>
        [DataMember]
        public int ServoPulse16
        {
            get { return _servoPulseCache[16]; }
            set { SetServoPulseValue(16, value); }
        }
        /// <summary>
        /// ServoPulse17
        /// </summary>
        [DataMember]
        public int ServoPulse17
        {
            get { return _servoPulseCache[17]; }
            set { SetServoPulseValue(17, value); }
        }
        /// <summary>
        /// ServoPulse18
        /// </summary>
        [DataMember]
        public int ServoPulse18
        {
            get { return _servoPulseCache[18]; }
            set { SetServoPulseValue(18, value); }
        }
        /// <summary>
        /// ServoPulse19
        /// </summary>
        [DataMember]
        public int ServoPulse19
        {
            get { return _servoPulseCache[19]; }
            set { SetServoPulseValue(19, value); }
        }
        /// <summary>
        /// ServoPulse20
        /// </summary>
        [DataMember]
        public int ServoPulse20
        {
            get { return _servoPulseCache[20]; }
            set { SetServoPulseValue(20, value); }
        }
        /// <summary>
        /// ServoPulse21
        /// </summary>
        [DataMember]
        public int ServoPulse21
        {
            get { return _servoPulseCache[21]; }
            set { SetServoPulseValue(21, value); }
        }
        /// <summary>
        /// ServoPulse22
        /// </summary>
        [DataMember]
        public int ServoPulse22
        {
            get { return _servoPulseCache[22]; }
            set { SetServoPulseValue(22, value); }
        }
        /// <summary>
        /// ServoPulse23
        /// </summary>
        [DataMember]
        public int ServoPulse23
        {
            get { return _servoPulseCache[23]; }
            set { SetServoPulseValue(23, value); }
        }
        /// <summary>
        /// ServoPulse24
        /// </summary>
        [DataMember]
        public int ServoPulse24
        {
            get { return _servoPulseCache[24]; }
            set { SetServoPulseValue(24, value); }
        }
        /// <summary>
        /// ServoPulse25
        /// </summary>
        [DataMember]
        public int ServoPulse25
        {
            get { return _servoPulseCache[25]; }
            set { SetServoPulseValue(25, value); }
        }
        /// <summary>
        /// ServoPulse26
        /// </summary>
        [DataMember]
        public int ServoPulse26
        {
            get { return _servoPulseCache[26]; }
            set { SetServoPulseValue(26, value); }
        }
        /// <summary>
        /// ServoPulse27
        /// </summary>
        [DataMember]
        public int ServoPulse27
        {
            get { return _servoPulseCache[27]; }
            set { SetServoPulseValue(27, value); }
        }
        /// <summary>
        /// ServoPulse28
        /// </summary>
        [DataMember]
        public int ServoPulse28
        {
            get { return _servoPulseCache[28]; }
            set { SetServoPulseValue(28, value); }
        }
        /// <summary>
        /// ServoPulse29
        /// </summary>
        [DataMember]
        public int ServoPulse29
        {
            get { return _servoPulseCache[29]; }
            set { SetServoPulseValue(29, value); }
        }
        /// <summary>
        /// ServoPulse30
        /// </summary>
        [DataMember]
        public int ServoPulse30
        {
            get { return _servoPulseCache[30]; }
            set { SetServoPulseValue(30, value); }
        }
        /// <summary>
        /// ServoPulse31
        /// </summary>
        [DataMember]
        public int ServoPulse31
        {
            get { return _servoPulseCache[31]; }
            set { SetServoPulseValue(31, value); }
        }
        #endregion

        /// <summary>
        /// Clamps instead of rejecting. 1–499 becomes 500 and anything over 2500 becomes 2500, so
        /// 300 is stored as 500 and 3000 as 2500. Zero is kept as the special value. Negative
        /// values, including the -1 "unknown" marker, are stored unchanged. An index outside 0–31
        /// throws rather than clamping.
        /// </summary>
        internal void SetServoPulseValue(int index, int value)
        {
            if (index < 0 || index >= NUM_CHANNELS)
                throw new ArgumentException("Servo index out of bounds");

            // pulse width can also be set to zero as a special NOP operation
            if (value > 0 && value < MIN_PULSE_WIDTH)
                value = MIN_PULSE_WIDTH;
            if (value > MAX_PULSE_WIDTH)
                value = MAX_PULSE_WIDTH;
            
            _servoPulseCache[index] = value;
        }

        /// <summary>
        /// Returns the live cache, not a copy. Writes through this array skip the clamping in
        /// SetServoPulseValue.
        /// </summary>
        internal int[] GetAllServoPulses()
        {
            return _servoPulseCache;
        }
    }

    // ################################################ SSC32 Command Classes ########################################

    /// <summary>
    /// Base class for SSC32 Commands.
    /// </summary>
    [DataContract]
    public class SSC32Command
    {
        private SSC32CommandID _commandType;

        /// <summary>
        /// Gets the commandtype.
        /// </summary>
        /// <value></value>
        [DataMember]
        public SSC32CommandID CommandType
        {
            get { return _commandType; }
        }

        /// <summary>
        /// CommandType keeps its default enum value, because only the other constructor assigns it.
        /// </summary>
        public SSC32Command()
        {
        }

        public SSC32Command(SSC32CommandID command)
        {
            _commandType = command;
        }
    };

    /// <summary>
    /// Base class for SSC32 Response command. Used to send back data from the 
    /// hardware
    /// </summary>
    [DataContract]
    public class SSC32ResponseType : SSC32Command
    {
        public SSC32ResponseType()
        {
        }

        public SSC32ResponseType(SSC32CommandID command) : base(command)
        {
        }
    };

    /// <summary>
    /// SSC32 Pulse Width command Response
    /// </summary>
    [DataContract]
    public class SSC32PulseWidthResponse : SSC32ResponseType
    {
        private int[] _pulseWidths;

        /// <summary>
        /// SSC32 Pulse Width Response
        /// </summary>
        public SSC32PulseWidthResponse() : base(SSC32CommandID.QueryPulseWidth){}

        /// <summary>
        /// SSC32 Pulse Width Response
        /// </summary>
        public SSC32PulseWidthResponse(int[] pulseWidths) : base(SSC32CommandID.QueryPulseWidth)
        {
            // Keeps the caller's array itself, so later changes to that array show up in the
            // response.
            _pulseWidths = pulseWidths;
        }

        /// <summary>
        /// Gets or sets the PulseWidths for the response.
        /// </summary>
        /// <value></value>
        [DataMember]
        public int[] PulseWidths
        {
            get { return _pulseWidths; }
            set { _pulseWidths = value; }
        }
    };

    /// <summary>
    /// SSC32 Query Pulse Widths command
    /// </summary>
    [DataContract]
    public class SSC32QueryPulseWidth : SSC32Command
    {
        private int[] _channels;

        /// <summary>
        /// SSC32 Query Pulse Widths
        /// </summary>
        public SSC32QueryPulseWidth() : base(SSC32CommandID.QueryPulseWidth) {}

        /// <summary>
        /// SSC32 Query Pulse Widths
        /// </summary>
        public SSC32QueryPulseWidth(int[] channels) : base(SSC32CommandID.QueryPulseWidth)
        {
            _channels = channels;
        }

        /// <summary>
        /// The channels to query the pulse widths of
        /// </summary>
        [DataMember]
        public int[] Channels
        {
            get { return _channels;}
            set { _channels = value;}
        }
    }

    /// <summary>
    /// Absolute position command of a group of servos.
    /// </summary>
    [DataContract]
    public class SSC32ServoMove : SSC32Command
    {
        private int[] _channels;
        private int[] _pulseWidths;
        private int[] _speeds;
        private int _time;

        /// <summary>
        /// Singular move command many overloads.
        /// </summary>
        public SSC32ServoMove(int channel, int pulseWidth) : base(SSC32CommandID.ServoMove)
        {
            // Null speeds and a time of -1 make GenerateSSC32ServoMove leave out the S and T
            // clauses.
            _channels = new int[] {channel};
            _pulseWidths = new int[]{pulseWidth};
            _speeds = null;
            _time = -1;
        }

        public SSC32ServoMove(int channel, int pulseWidth, int speed, int time) : base(SSC32CommandID.ServoMove)
        {
            _channels = new int[] {channel};
            _pulseWidths = new int[]{pulseWidth};
            // A negative speed is accepted here and later omitted from the command.
            _speeds = new int[]{speed};
            _time = time;
        }

        /// <summary>
        /// Move command many overloads.
        /// </summary>
        public SSC32ServoMove(int[] channels, int[] pulseWidths) : base(SSC32CommandID.ServoMove)
        {
            _channels = channels;
            _pulseWidths = pulseWidths;
            _speeds = null;
            _time = -1;
        }

        /// <summary>
        /// Move command many overloads.
        /// </summary>
        public SSC32ServoMove(int[] channels, int[] pulseWidths, int[] speeds, int time) : base(SSC32CommandID.ServoMove)
        {
            _channels = channels;
            _pulseWidths = pulseWidths;
            _speeds = speeds;
            _time = time;
        }

        /// <summary>
        /// Arrays stay null here and Time defaults to 0, not -1. A move built this way would
        /// therefore include " T0" unless Time is set.
        /// </summary>
        public SSC32ServoMove() : base(SSC32CommandID.ServoMove){}

        /// <summary>
        ///	The channels to move
        /// </summary>
        [DataMember]
        public int[] Channels
        {
            get {return _channels; }
            set {_channels=value; }
        }

        /// <summary>
        /// Pulse widths to move the relative channels to
        /// </summary>
        [DataMember]
        public int[] PulseWidths
        {
            get { return _pulseWidths; }
            set { _pulseWidths = value; }
        }

        /// <summary>
        ///	Speed for each of the channels to move
        /// </summary>
        [DataMember]
        public int[] Speeds
        {
            get { return _speeds; }
            set { _speeds = value; }
        }

        /// <summary>
        ///	Time infterval to move the servos over in milliseconds
        /// </summary>
        [DataMember]
        public int Time
        {
            get { return _time; }
            set { _time = value; }
        }
    }
}
