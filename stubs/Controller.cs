// Stand-in for the rotor controller, a device: a plain model of the commands the setup program
// sends, answered on the far end of a pseudo-terminal (stubs/controller links it).
// Usage: Controller.exe PORT [--name NAME] [--offset N]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Threading;

namespace RT21_Setup.Stubs
{
    static class Controller
    {
        const int StopToStop = 400;   // degrees between the CCW and CW physical stops
        const int StepDegrees = 6;    // turned each 100 ms
        static readonly object rotor = new object();
        static int reading = 180, ccwStop = -20, target;
        static bool turning;
        static readonly List<string> settings = new List<string>();

        static void Main(string[] args)
        {
            string name = "RT21";
            int offset = 0;
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--name") name = args[i + 1];
                if (args[i] == "--offset") offset = int.Parse(args[i + 1]);
            }
            SerialPort port = new SerialPort(args[0]);
            port.Open();
            new Thread(Turn) { IsBackground = true }.Start();
            Console.WriteLine("controller {0}, offset {1}, on {2}", name, offset, args[0]);

            bool boot = false;
            int records = 0, dataBytes = 0;
            string line = "";
            while (true)
            {
                char c = (char)port.ReadByte();
                if (c != (boot ? '\n' : ';'))
                {
                    line += c;
                    continue;
                }
                string cmd = line.TrimEnd('\r');
                line = "";
                Console.WriteLine("> " + cmd);
                if (boot)
                {
                    byte[] record = ParseRecord(cmd);
                    if (record == null) continue;
                    if (record[3] == 1)
                    {
                        boot = false;
                        Console.WriteLine("boot: {0} records, {1} data bytes", records, dataBytes);
                    }
                    else
                    {
                        records++;
                        dataBytes += record[0];
                        port.Write(new byte[] { 6 }, 0, 1);
                    }
                    continue;
                }
                lock (rotor)
                {
                    int heading = ((reading % 360) + 360) % 360;
                    if (cmd == "BI1") port.Write(heading.ToString("0.0", CultureInfo.InvariantCulture) + ";");
                    else if (cmd == "AI1") port.Write(heading + ";");
                    else if (cmd == "R01") port.Write(name + "," + offset + ";");
                    else if (cmd.StartsWith("AW1"))
                    {
                        int newReading = int.Parse(cmd.Substring(3));
                        ccwStop += newReading - reading;
                        reading = newReading;
                    }
                    else if (cmd.StartsWith("AP1"))
                    {
                        target = int.Parse(cmd.Substring(3));
                        if (target < offset) target += 360;
                        turning = true;
                    }
                    else if (cmd == "") turning = false;
                    else if (cmd.StartsWith("WG")) settings.Add(cmd.Substring(2));
                    else if (cmd == "B21") boot = true;
                }
            }
        }

        /// <summary>
        /// An Intel HEX record's bytes when its checksum is right; null for a bad one or for ":".
        /// </summary>
        static byte[] ParseRecord(string text)
        {
            if (text.Length < 11 || text.Length % 2 == 0 || text[0] != ':') return null;
            byte[] record = new byte[(text.Length - 1) / 2];
            int sum = 0;
            for (int i = 0; i < record.Length; i++)
            {
                if (!byte.TryParse(text.Substring(1 + 2 * i, 2), NumberStyles.HexNumber, null, out record[i])) return null;
                sum += record[i];
            }
            return (sum & 0xFF) == 0 ? record : null;
        }

        /// <summary>
        /// Turns toward the target in steps; a physical stop ends the turn as a limit switch does.
        /// </summary>
        static void Turn()
        {
            while (true)
            {
                Thread.Sleep(100);
                lock (rotor)
                {
                    if (!turning) continue;
                    int step = Math.Min(StepDegrees, Math.Abs(target - reading)) * Math.Sign(target - reading);
                    int next = Math.Max(ccwStop, Math.Min(ccwStop + StopToStop, reading + step));
                    if (next == reading) turning = false;
                    reading = next;
                }
            }
        }
    }
}
