// Stand-in for the Phidgets .NET library (a device): the boards the device-state file lists (DeviceState.cs) are
// attached; their inputs are read from it, and the outputs the code sets are printed.
using System;
using System.Collections.Generic;

namespace Phidgets.Events
{
    public class ErrorEventArgs : EventArgs
    {
        public int Code { get; set; }
        public string Description { get; set; }
    }

    public class DetachEventArgs : EventArgs
    {
        public Phidget Device { get; set; }
    }

    public class SensorChangeEventArgs : EventArgs
    {
        public int Index { get; set; }
        public int Value { get; set; }
    }

    public class InputChangeEventArgs : EventArgs
    {
        public int Index { get; set; }
        public bool Value { get; set; }
    }

    public class OutputChangeEventArgs : EventArgs
    {
        public int Index { get; set; }
        public bool Value { get; set; }
    }

    public delegate void SensorChangeEventHandler(object sender, SensorChangeEventArgs e);
    public delegate void InputChangeEventHandler(object sender, InputChangeEventArgs e);
    public delegate void OutputChangeEventHandler(object sender, OutputChangeEventArgs e);
    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
    public delegate void DetachEventHandler(object sender, DetachEventArgs e);
}

namespace Phidgets
{
    public class PhidgetException : Exception
    {
        public PhidgetException(string description, int code) : base(description)
        {
            Description = description;
            Code = code;
        }

        public int Code { get; private set; }
        public string Description { get; private set; }
    }

    /// <summary>A board: opening takes the listed board with the serial number (-1: the first one not yet open);
    /// with none listed it stays unattached.</summary>
    public abstract class Phidget
    {
        private static readonly List<string> _opened = new List<string>();
        private string _key;

        /// <summary>
        /// This stub never raises Error or Detach; the Phidgets library raises Detach when an open
        /// board goes away.
        /// </summary>
        public event Events.ErrorEventHandler Error;
        public event Events.DetachEventHandler Detach;

        protected abstract string Kind { get; }

        public int SerialNumber { get; private set; }

        /// <summary>Attached while the device-state file lists the board.</summary>
        public bool Attached
        {
            get { return _key != null && DeviceState.Indexes(Kind).Contains(SerialNumber); }
        }

        /// <summary>
        /// With no matching board listed, open just returns and the object stays unattached for
        /// good, even if the board is listed later, unlike the Phidgets library, whose open keeps
        /// waiting and attaches the board once it appears.
        /// </summary>
        public void open(int serialNumber)
        {
            lock (_opened)
            {
                foreach (int serial in DeviceState.Indexes(Kind))
                {
                    string key = Kind + "." + serial;
                    if ((serialNumber == -1 || serialNumber == serial) && !_opened.Contains(key))
                    {
                        _opened.Add(key);
                        _key = key;
                        SerialNumber = serial;
                        Opened();
                        return;
                    }
                }
            }
        }

        protected virtual void Opened()
        {
        }

        public void close()
        {
            lock (_opened)
                _opened.Remove(_key);
            _key = null;
        }
    }

    /// <summary>One encoder board: its count is the file's value for "encoder.SERIAL", less the count at the last reset.</summary>
    public class Encoder : Phidget
    {
        private double _zero;

        public Encoder()
        {
            encoders = new EncoderCollection(this);
        }

        protected override string Kind
        {
            get { return "encoder"; }
        }

        public EncoderCollection encoders { get; private set; }

        public class EncoderCollection
        {
            private readonly Encoder _board;

            internal EncoderCollection(Encoder board)
            {
                _board = board;
            }

            /// <summary>
            /// The index is ignored here: every index reads and resets the board's one count,
            /// unlike the Phidgets library, where each encoder input of a board has its own
            /// position.
            /// </summary>
            public int this[int index]
            {
                get { return (int)(DeviceState.Get("encoder." + _board.SerialNumber, 0) - _board._zero); }
                set { _board._zero = DeviceState.Get("encoder." + _board.SerialNumber, 0) - value; }
            }
        }
    }

    /// <summary>
    /// An interface kit ("interfacekit.SERIAL" in the file): 8 analog sensors ("sensor.N", 0..1000) and 8 digital
    /// inputs ("input.N", 0 or 1), polled every 50 ms, changes raised as events; 8 outputs, printed when set.
    /// </summary>
    public class InterfaceKit : Phidget
    {
        public const int Count = 8;
        private readonly int[] _sensors = new int[Count];
        private readonly bool[] _inputs = new bool[Count];
        private readonly bool[] _outputs = new bool[Count];
        private System.Threading.Timer _poll;

        public event Events.SensorChangeEventHandler SensorChange;
        public event Events.InputChangeEventHandler InputChange;
        public event Events.OutputChangeEventHandler OutputChange;

        protected override string Kind
        {
            get { return "interfacekit"; }
        }

        public int[] sensors
        {
            get { return (int[])_sensors.Clone(); }
        }

        public bool[] inputs
        {
            get { return (bool[])_inputs.Clone(); }
        }

        public void SetOutput(int index, bool value)
        {
            _outputs[index] = value;
            Console.WriteLine("InterfaceKit output " + index + " = " + value);
            if (OutputChange != null)
                OutputChange(this, new Events.OutputChangeEventArgs { Index = index, Value = value });
        }

        protected override void Opened()
        {
            _poll = new System.Threading.Timer(delegate { Poll(); }, null, 0, 50);
        }

        private void Poll()
        {
            lock (_sensors)
            {
                if (!Attached)
                    return;
                for (int i = 0; i < Count; i++)
                {
                    int sensor = (int)DeviceState.Get("sensor." + i, 0);
                    if (sensor != _sensors[i])
                    {
                        _sensors[i] = sensor;
                        if (SensorChange != null)
                            SensorChange(this, new Events.SensorChangeEventArgs { Index = i, Value = sensor });
                    }
                    bool input = DeviceState.Get("input." + i, 0) != 0;
                    if (input != _inputs[i])
                    {
                        _inputs[i] = input;
                        if (InputChange != null)
                            InputChange(this, new Events.InputChangeEventArgs { Index = i, Value = input });
                    }
                }
            }
        }
    }
}
