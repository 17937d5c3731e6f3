/*
 * Stand-in for the laser power/energy sensor (not part of the program). It answers every command
 * that the program's code in src/ sends, from its own state on a pseudo-terminal, so the
 * program's serial code talks to it unchanged. What it reports is computed from the options it
 * was started with: a train of laser pulses of Power W lasting PulseLength s every PulsePeriod
 * s, a housing temperature, a cover that takes CoverTime s to move, selectable lists, and a flash
 * memory for the firmware upgrade whose image is written to FlashFile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace SensorStandIn
{
    /// <summary>
    /// SensorOptions.Parse reads option and value pairs, throws on an unknown option and ignores a
    /// trailing option that has no value. Sensor answers from those options on a Pty once Start has
    /// run. The Serve thread collects bytes from a '$' up to a CR, except that after "WX" it takes
    /// the next 130 bytes raw. It drops frames while Silent is set or inside the DropAt window.
    /// Answer records each command and brings the pulse results and the cover up to the clock. It
    /// then replies from the application table or, after "DL 777", from the boot table, until "RS"
    /// copies the flash into FlashImage and FlashFile. An unknown command gets "?NOT SUPPORTED".
    /// </summary>
    public class SensorOptions
    {
        public string Link = "/dev/ttyUSB0";
        public double Power = 2.5, PulseLength = 1.0, PulsePeriod = 6.0, FirstPulse = 2.0;
        public double RiseTime = 0.02, Slope = 0.0;
        public double Temperature = 35.0, TemperatureLimit = 60.0;
        public uint Serial = 12345;
        public string Type = "SENSOR-1", Manufacturer = "Stand-in Sensors";
        public double Firmware = 1.60;
        public bool Pro = true, Cover = true;
        public double CoverTime = 0.6;
        public string Measures = "both";            // both | energy | power
        public int FieldbusClass = 21, FieldbusState = 2;
        public int ExposureLimit = 4;               // 4 or 10 s, reported by PL
        public string Ranges = "AUTO,30W,3W,300mW", Wavelengths = "1064,532,355", Thresholds = "LOW,MEDIUM,HIGH";
        public string FlashFile = "";
        public bool FlashLocked;                    // ES then leaves the old application in place
        public double DropAt = -1, DropFor = 0;

        public static SensorOptions Parse(string[] args)
        {
            SensorOptions o = new SensorOptions();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string v = args[i + 1];
                switch (args[i])
                {
                    case "--link": o.Link = v; break;
                    case "--power": o.Power = D(v); break;
                    case "--pulse-length": o.PulseLength = D(v); break;
                    case "--pulse-period": o.PulsePeriod = D(v); break;
                    case "--first-pulse": o.FirstPulse = D(v); break;
                    case "--rise-time": o.RiseTime = D(v); break;
                    case "--slope": o.Slope = D(v); break;
                    case "--temperature": o.Temperature = D(v); break;
                    case "--temperature-limit": o.TemperatureLimit = D(v); break;
                    case "--serial": o.Serial = uint.Parse(v); break;
                    case "--type": o.Type = v; break;
                    case "--manufacturer": o.Manufacturer = v; break;
                    case "--firmware": o.Firmware = D(v); break;
                    case "--pro": o.Pro = v == "1"; break;
                    case "--cover": o.Cover = v == "1"; break;
                    case "--cover-time": o.CoverTime = D(v); break;
                    case "--measures": o.Measures = v; break;
                    case "--fieldbus-class": o.FieldbusClass = int.Parse(v); break;
                    case "--fieldbus-state": o.FieldbusState = int.Parse(v); break;
                    case "--exposure-limit": o.ExposureLimit = int.Parse(v); break;
                    case "--ranges": o.Ranges = v; break;
                    case "--wavelengths": o.Wavelengths = v; break;
                    case "--thresholds": o.Thresholds = v; break;
                    case "--flash-file": o.FlashFile = v; break;
                    case "--flash-locked": o.FlashLocked = v == "1"; break;
                    case "--drop-at": o.DropAt = D(v); break;
                    case "--drop-for": o.DropFor = D(v); break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            return o;
        }

        static double D(string v) { return double.Parse(v, CultureInfo.InvariantCulture); }
    }

    public class Sensor
    {
        public const int BufferSize = 8000, FlashStart = 0x0A0000;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public readonly SensorOptions Opt;
        readonly Stopwatch clock = new Stopwatch();
        Pty pty;
        Thread server;
        volatile bool running;

        // Device state, read by the tests.
        public bool BootMode;
        public int Range, Wavelength = 1, Threshold = 1;   // range in device numbering (AUTO = -1)
        public int CoverPosition;                          // 1 closed, 2 open
        public bool Silent;                                // answers nothing while set
        readonly List<string> received = new List<string>();
        public List<string> Received { get { lock (received) return new List<string>(received); } }
        public byte[] FlashImage = new byte[0];

        int coverTarget;
        double coverMoveEnd;
        bool fieldbusChangeReported;
        int pulsesDone;
        bool energyReady, holdNext, held;
        double[] lastResult = new double[6];
        int[] samples = new int[BufferSize];
        double[] heldResult = new double[12];
        List<byte> flash = Enumerable.Range(0, 256).Select(i => (byte)i).ToList();   // the old application
        int writeAddress = FlashStart;

        public Sensor(SensorOptions options)
        {
            Opt = options;
            Range = RangeNames().Contains("AUTO") ? -1 : 0;
            CoverPosition = 1;
        }

        public string[] RangeNames() { return Opt.Ranges.Split(','); }

        public double Now { get { return clock.Elapsed.TotalSeconds; } }

        public void Start()
        {
            pty = new Pty(Opt.Link);
            clock.Start();
            running = true;
            server = new Thread(Serve) { IsBackground = true };
            server.Start();
        }

        public void Stop()
        {
            running = false;
            if (server != null) server.Join(2000);
            if (pty != null) pty.Dispose();
        }

        void Serve()
        {
            byte[] buf = new byte[4096];
            List<byte> frame = null;
            int binaryLeft = -1;
            while (running)
            {
                int n = pty.Read(buf, 50);
                for (int i = 0; i < n; i++)
                {
                    byte b = buf[i];
                    if (frame == null)
                    {
                        if (b == '$') frame = new List<byte>();
                        continue;
                    }
                    if (binaryLeft > 0) { frame.Add(b); binaryLeft--; continue; }
                    if (b != '\r')
                    {
                        frame.Add(b);
                        // "WX" carries 64 raw words and their sum: 130 bytes that may hold a CR.
                        if (frame.Count == 2 && frame[0] == 'W' && frame[1] == 'X') binaryLeft = 130;
                        continue;
                    }
                    byte[] command = frame.ToArray();
                    frame = null;
                    binaryLeft = -1;
                    bool dropping = Silent || (Opt.DropAt >= 0 && Now >= Opt.DropAt && Now < Opt.DropAt + Opt.DropFor);
                    if (dropping) continue;
                    string reply = Answer(command);
                    if (reply != null) pty.Write(Encoding.GetEncoding(28591).GetBytes(reply));
                }
            }
        }

        /// <summary>The reply to one command frame (without '$' and CR), CR included.</summary>
        public string Answer(byte[] frame)
        {
            string cmd = Encoding.GetEncoding(28591).GetString(frame);
            lock (received) received.Add(frame.Length > 2 && cmd.StartsWith("WX") ? "WX" : cmd);
            Update();
            if (cmd.StartsWith("WX")) return WriteBinary(frame);
            string[] w = cmd.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string name = w.Length > 0 ? w[0] : "";
            string reply = BootMode ? BootAnswer(name, w, cmd) : AppAnswer(name, w);
            return (reply ?? "?NOT SUPPORTED") + "\r";
        }

        string AppAnswer(string name, string[] w)
        {
            switch (name)
            {
                case "HP": return "*";
                case "VE": return "*HL" + Opt.Firmware.ToString("0.00", Inv);
                case "HI": return "*HI " + Opt.Serial + " " + Opt.Type;
                case "MC": return "*" + Opt.Manufacturer;
                case "PE": return Opt.Pro ? "*1" : "*0";
                case "PL": return Opt.ExposureLimit == 4 ? "*1" : "*2";
                case "SP": return "*" + E(InPulse() ? Opt.Power : 0.0);
                case "ER": return InPulse() ? "*0" : "*1";
                case "ES": return InPulse() ? "*INT" : "*IDLE";
                case "EF": return energyReady ? "*1" : "*0";
                case "SE": energyReady = false; return "*" + E(lastResult[1]);
                case "SC": return ScAnswer(w);
                case "RT": return "*" + Opt.Temperature.ToString("0.0", Inv) + " " + Opt.TemperatureLimit.ToString("0.0", Inv);
                case "NN": return "*PROTOCOL " + Opt.FieldbusClass + " READY";
                case "NA":
                    if (Opt.FieldbusState == 3 && !fieldbusChangeReported) { fieldbusChangeReported = true; return "*3"; }
                    return Opt.FieldbusState == 0 ? "*0" : "*2";
                case "CC": return CoverAnswer(w);
                case "AR": return "*RANGE " + Range + " " + string.Join(" ", RangeNames());
                case "WN": return Select(w, RangeNames().Length, RangeNames().Contains("AUTO") ? -1 : 0, ref Range);
                case "AW": return "*WAVELENGTH DISCRETE " + Wavelength + " " + Opt.Wavelengths.Replace(',', ' ');
                case "WI": return Select(w, Opt.Wavelengths.Split(',').Length, 1, ref Wavelength);
                case "ET":
                    if (w.Length == 1) return "*" + Threshold + " " + Opt.Thresholds.Replace(',', ' ');
                    return Select(w, Opt.Thresholds.Split(',').Length, 1, ref Threshold);
                case "GR": return GrAnswer(w);
                case "DL": if (w.Length > 1 && w[1] == "777") { BootMode = true; return "*"; } return "?";
            }
            return null;
        }

        string BootAnswer(string name, string[] w, string cmd)
        {
            switch (name)
            {
                case "HP": return "*";
                case "VE": return "*HD1.00";
                case "II": return "*II " + Opt.Serial + " " + Opt.Type;
                case "AA": return "*" + FlashStart.ToString("X8");
                case "ES": if (!Opt.FlashLocked) flash.Clear(); writeAddress = FlashStart; return "*";
                case "RF":
                    return "*" + string.Join(" ", Enumerable.Range(0, 8).Select(i => Word(FlashStart + 2 * i).ToString("X4")));
                case "FA": writeAddress = Convert.ToInt32(w[1], 16); return "*";
                case "WF": return WriteHex(cmd.Substring(2));
                case "RS":
                    BootMode = false;
                    FlashImage = flash.ToArray();
                    if (Opt.FlashFile != "") File.WriteAllBytes(Opt.FlashFile, FlashImage);
                    return "*";
            }
            return null;
        }

        static string Select(string[] w, int count, int first, ref int value)
        {
            int n;
            if (w.Length < 2 || !int.TryParse(w[1], out n) || n < first || n >= first + count) return "?BAD VALUE";
            value = n;
            return "*";
        }

        static string E(double v) { return v.ToString("0.0000E0", Inv); }

        bool InPulse()
        {
            double t = Now - Opt.FirstPulse;
            if (t < 0 || Opt.PulsePeriod <= 0) return false;
            return t % Opt.PulsePeriod < Opt.PulseLength;
        }

        /// <summary>Brings the pulse results and the cover up to the current time.</summary>
        void Update()
        {
            double t = Now - Opt.FirstPulse - Opt.PulseLength;
            int done = (t < 0 || Opt.PulsePeriod <= 0) ? 0 : (int)Math.Floor(t / Opt.PulsePeriod) + 1;
            if (done > pulsesDone)
            {
                pulsesDone = done;
                if (Opt.Measures != "power") energyReady = true;
                Measure();
            }
            if (coverTarget != 0 && Now >= coverMoveEnd) { CoverPosition = coverTarget; coverTarget = 0; }
        }

        /// <summary>
        /// One pulse of Power W for PulseLength s, as seen by the sensor's fast channel: a linear
        /// rise over RiseTime and a linear slope of Slope % across the pulse, sampled 8000 times
        /// over the exposure limit. Pro-mode power is the mean of the 50 ms that end 10 ms before
        /// the pulse's last sample.
        /// </summary>
        void Measure()
        {
            double p = Opt.Power, T = Opt.PulseLength, dt = (double)Opt.ExposureLimit / BufferSize;
            int n = Math.Min(BufferSize, (int)Math.Round(T / dt));
            double[] pw = new double[BufferSize];
            for (int i = 0; i < n; i++)
            {
                double tau = (i + 0.5) * dt;
                pw[i] = p * Math.Min(1.0, tau / Opt.RiseTime) * (1 + Opt.Slope / 100.0 * (tau / T - 0.5));
            }
            double ratio = Math.Max(pw.Max(), 1e-12) / 30000.0;
            int[] raw = pw.Select(v => (int)Math.Round(v / ratio)).ToArray();
            double freq = 1 / dt;
            int to = n - 1 - (int)Math.Round(0.01 * freq), from = Math.Max(0, to - (int)Math.Round(0.05 * freq));
            double pro = to > from ? Enumerable.Range(from, to - from).Average(i => raw[i]) * ratio : 0;
            int i10 = Array.FindIndex(raw, s => s * ratio >= 0.1 * p);
            int i90 = Array.FindIndex(raw, s => s * ratio >= 0.9 * p);
            int riseEnd = Math.Min(n - 1, (int)Math.Ceiling(Opt.RiseTime / dt));
            double slope = pro > 0 ? 100.0 * (raw[n - 1] - raw[riseEnd]) * ratio / pro : 0;
            double rise = (i10 >= 0 && i90 >= 0) ? (i90 - i10) * dt : 0;
            lastResult = new[] { p, p * T, T, pro, slope, rise };
            if (held) return;
            samples = raw;
            heldResult = new[] { p, p * T, T, pro, slope, rise, pro / ratio, p * T / ratio, ratio, 0, n - 1, 0 };
            if (holdNext) { held = true; holdNext = false; }
        }

        string ScAnswer(string[] w)
        {
            if (Opt.Measures == "energy") return "?NOT SUPPORTED";
            if (Opt.Measures == "power") return "?NOT MEASURING ENERGY";
            double[] r = w.Length == 3 ? heldResult : lastResult;
            int fields = w.Length == 1 ? 3 : (w.Length == 2 ? 6 : 12);
            if (w.Length > 1 && !Opt.Pro) return "?NOT SUPPORTED";
            return "*" + string.Join(" ", r.Take(fields).Select((v, i) => i >= 10 ? ((int)v).ToString(Inv) : E(v)));
        }

        string GrAnswer(string[] w)
        {
            if (!Opt.Pro || w.Length < 2) return "?NOT SUPPORTED";
            bool empty = pulsesDone == 0;
            switch (w[1])
            {
                case "1": holdNext = true; held = false; return "*HOLD NEXT PULSE DATA";
                case "3": holdNext = false; held = false; return "*UNHOLD DATA";
                case "6":
                    return "*20:" + string.Join(",", Enumerable.Range(0, 10).Select(i => (empty ? 0 : samples[i]).ToString("X4")));
                case "7":
                    StringBuilder sb = new StringBuilder("start\n");
                    foreach (int s in samples) sb.Append(empty ? 0 : s).Append("\r\n");
                    return sb.Append("*").ToString();
            }
            return "?";
        }

        string CoverAnswer(string[] w)
        {
            if (!Opt.Cover) return "?NOT SUPPORTED";
            if (w.Length == 1) return coverTarget != 0 ? "*3" : "*" + CoverPosition;
            if (w[1] != "1" && w[1] != "2") return "?BAD VALUE";
            coverTarget = int.Parse(w[1]);
            coverMoveEnd = Now + Opt.CoverTime;
            return "*";
        }

        int Word(int address)
        {
            int off = address - FlashStart;
            return off + 1 < flash.Count ? flash[off] | (flash[off + 1] << 8) : 0xFFFF;
        }

        string WriteBinary(byte[] frame)
        {
            if (frame.Length != 132) return "?LENGTH\r";
            int[] words = Enumerable.Range(0, 65).Select(i => (frame[2 + 2 * i] << 8) | frame[3 + 2 * i]).ToArray();
            return WriteWords(words.Take(64).ToArray(), words[64]) + "\r";
        }

        string WriteHex(string text)
        {
            if (text.Length != 36) return "?LENGTH";
            int[] words = Enumerable.Range(0, 9).Select(i => Convert.ToInt32(text.Substring(4 * i, 4), 16)).ToArray();
            return WriteWords(words.Take(8).ToArray(), words[8]);
        }

        /// <summary>Writes the words at the write address when their 16-bit sum matches.</summary>
        string WriteWords(int[] words, int sum)
        {
            if ((words.Sum() & 0xFFFF) != sum) return "?CHECKSUM";
            int off = writeAddress - FlashStart;
            while (flash.Count < off + 2 * words.Length) flash.Add(0xFF);
            for (int i = 0; i < words.Length; i++)
            {
                flash[off + 2 * i] = (byte)(words[i] & 0xFF);
                flash[off + 2 * i + 1] = (byte)(words[i] >> 8);
            }
            writeAddress += 2 * words.Length;
            return "*";
        }
    }
}
