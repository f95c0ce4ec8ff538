using System;
using System.IO.Ports;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.DsspHttp;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.Services.Constructor;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using W3C.Soap;

namespace NorvoVo.Robotics.Services.Ssc32
{
    /// <summary>
    /// A serial communication proxy.
    /// </summary>
    class SSC32Comm
    {
        SerialPort _sPort = null;

        public SSC32Comm()
        {
            SerialPortConfig config = new SerialPortConfig();
            config.CommPort = SSC32Service.COMM_PORT;
            InitPort(config);
        }

        /// <summary>
        /// Without an explicit ClosePort call, the port is released only when the garbage collector
        /// finalizes this object.
        /// </summary>
        ~SSC32Comm()
        {
            ClosePort();
        }

        /// <summary>
        /// Streams a string out the serial port synchrously.
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        internal string StreamCommand(string command)
        {
            try
            {
                _sPort.Write(command);
            }
            catch (Exception e)
            {
                // Errors come back as text. A null return means the write succeeded.
                return "Failure sending command to serial port: " + e.Message;
            }
            return null;
        }

        /// <summary>
        /// Sends a query command and reads the reply off the serial port
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        internal byte[] StreamQuery(string query, int responseSize)
        {
            // response should be read syncrhonously.
            int totalBytes = 0;
            byte[] response = new byte[responseSize];

            // dump the serial port.
            try
            {
                // Stale bytes are drained first so the reply read below does not start with
                // leftover data. Errors while draining are ignored.
                byte[] dump = new byte[128];
                while (_sPort.BytesToRead > 0)
                    _sPort.Read(dump, 0, _sPort.BytesToRead < 128 ? _sPort.BytesToRead : 128);

            }
            catch { }


            try
            {
                _sPort.Write(query);

                // Gives up when the whole reply has not come within the port's read timeout, and a
                // partial reply then returns null.
                DateTime deadline = DateTime.Now.AddMilliseconds(_sPort.ReadTimeout);
                while (totalBytes < responseSize)
                {
                    // read each number of characters actually supplied by the board
                    if (_sPort.BytesToRead > 0)
                    {
                        // Read can return fewer bytes than requested, so the offset advances by
                        // the count actually read.
                        totalBytes += _sPort.Read(response, totalBytes, responseSize - totalBytes);
                    }
                    else if (DateTime.Now > deadline)
                    {
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(1);
                    }
                }

                if (totalBytes < responseSize)
                    return null;

                return response;
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal void InitPort(SerialPortConfig config)
        {
            // Any previous port is released before replacing it, so reinitialising does not leave
            // the old port open.
            ClosePort();
            try
            {
                _sPort = new SerialPort();
                _sPort.PortName = config.PortName;
                _sPort.BaudRate = config.BaudRate;
                _sPort.WriteTimeout = config.QueryTimeOut;
                _sPort.ReadTimeout = config.QueryTimeOut;
                // If opening fails the error is swallowed. The port object then stays unopened,
                // and writes fail inside the try blocks of the stream methods.
                _sPort.Open();
            }
            catch (Exception)
            {
            }
        }

        internal void ClosePort()
        {
            if (_sPort == null)
                return;

            try
            {
                _sPort.Close();
                _sPort.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}
