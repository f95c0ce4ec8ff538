// Stand-in for the SSC-32 servo controller board (a device): run behind a pseudo-terminal by socat, it reads the
// board's serial commands on standard input, answers pulse-width queries ("QP <ch>", one byte per channel, the
// width / 10) on standard output from the last positions it was sent (1500 at start), and prints each command
// it receives ("#<ch> P<pw> [S<speed>] [T<time>]" moves) on standard error.
using System;
using System.IO;
using System.Text;

namespace Ssc32Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int[] pulses = new int[32];
            for (int i = 0; i < pulses.Length; i++)
                pulses[i] = 1500;
            Stream input = Console.OpenStandardInput();
            Stream output = Console.OpenStandardOutput();
            StringBuilder line = new StringBuilder();
            byte[] buffer = new byte[256];
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                for (int i = 0; i < read; i++)
                {
                    char c = (char)buffer[i];
                    if (c != '\r' && c != '\n')
                    {
                        line.Append(c);
                        continue;
                    }
                    if (line.Length == 0)
                        continue;
                    string command = line.ToString();
                    line.Length = 0;
                    Console.Error.WriteLine("SSC-32 received: " + command);
                    byte[] reply = Execute(command, pulses);
                    output.Write(reply, 0, reply.Length);
                    output.Flush();
                }
            }
            return 0;
        }

        /// <summary>Runs one command line; returns the reply bytes (one per queried channel).</summary>
        public static byte[] Execute(string command, int[] pulses)
        {
            MemoryStream reply = new MemoryStream();
            string[] tokens = command.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int channel = -1;
            for (int i = 0; i < tokens.Length; i++)
            {
                string token = tokens[i];
                int value;
                if (token == "QP" && i + 1 < tokens.Length && int.TryParse(tokens[i + 1], out value) && value >= 0 && value < pulses.Length)
                {
                    reply.WriteByte((byte)(pulses[value] / 10));
                    i++;
                }
                else if (token.StartsWith("#") && int.TryParse(token.Substring(1), out value))
                {
                    channel = value;
                }
                else if (token.StartsWith("P") && channel >= 0 && channel < pulses.Length && int.TryParse(token.Substring(1), out value))
                {
                    pulses[channel] = value;
                }
            }
            return reply.ToArray();
        }
    }
}
