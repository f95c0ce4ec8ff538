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

        public event Events.ErrorEventHandler Error;
        public event Events.DetachEventHandler Detach;

        protected abstract string Kind { get; }

        public int SerialNumber { get; private set; }

        /// <summary>Attached while the device-state file lists the board.</summary>
        public bool Attached
        {
            get { return _key != null && DeviceState.Indexes(Kind).Contains(SerialNumber); }
        }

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
                        return;
                    }
                }
            }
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

            public int this[int index]
            {
                get { return (int)(DeviceState.Get("encoder." + _board.SerialNumber, 0) - _board._zero); }
                set { _board._zero = DeviceState.Get("encoder." + _board.SerialNumber, 0) - value; }
            }
        }
    }
}
