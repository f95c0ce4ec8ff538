// Part of the device stand-ins: the device-state file, named by the COROBOT_DEVICES environment variable, holds
// the inputs of the stand-in boards ("name = value" lines, '#' comments), e.g. "encoder.10001 = 600" (the count of
// the encoder board with serial number 10001), "sensor.0 = 700" (interface kit analog input 0, 0..1000),
// "input.2 = 1" (digital input 2), "joystick.x = 500". It is read again at most every 50 ms.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Phidgets
{
    public static class DeviceState
    {
        private static readonly object _lock = new object();
        private static List<KeyValuePair<string, string>> _values = new List<KeyValuePair<string, string>>();
        private static DateTime _readTime = DateTime.MinValue;

        /// <summary>The file's entries in order, as they are now.</summary>
        public static List<KeyValuePair<string, string>> Values
        {
            get
            {
                lock (_lock)
                {
                    if ((DateTime.UtcNow - _readTime).TotalMilliseconds >= 50)
                    {
                        string path = Environment.GetEnvironmentVariable("COROBOT_DEVICES");
                        List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();
                        if (path != null && File.Exists(path))
                        {
                            foreach (string line in File.ReadAllLines(path))
                            {
                                string text = line.Split('#')[0];
                                int equals = text.IndexOf('=');
                                if (equals > 0)
                                    values.Add(new KeyValuePair<string, string>(text.Substring(0, equals).Trim(), text.Substring(equals + 1).Trim()));
                            }
                        }
                        _values = values;
                        _readTime = DateTime.UtcNow;
                    }
                    return _values;
                }
            }
        }

        public static double Get(string name, double otherwise)
        {
            foreach (KeyValuePair<string, string> entry in Values)
            {
                double value;
                if (entry.Key == name && double.TryParse(entry.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    return value;
            }
            return otherwise;
        }

        /// <summary>The numbers after "prefix." of the entries that start with it, in file order.</summary>
        public static List<int> Indexes(string prefix)
        {
            List<int> indexes = new List<int>();
            foreach (KeyValuePair<string, string> entry in Values)
            {
                int index;
                if (entry.Key.StartsWith(prefix + ".") && int.TryParse(entry.Key.Substring(prefix.Length + 1), out index))
                    indexes.Add(index);
            }
            return indexes;
        }
    }
}
