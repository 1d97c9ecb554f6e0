// Stand-in for the device: a simulated Agilent U2701A USB oscilloscope that answers SCPI.
// Each VISA session opens a new one, in its power-on state, with its input signals read from
// the environment: U2701A_CH1 and U2701A_CH2, each "SHAPE,frequency Hz,amplitude V,dc V,phase deg"
// with SHAPE SINE or SQUARE. CH1 is SINE,1000,1,0,0 unless set; CH2 has no signal unless set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Visa
{
    /// <summary>
    /// The simulated U2701A: settings kept per SCPI header, an error queue, and acquisitions of its two inputs.
    /// </summary>
    public class SimulatedU2701A
    {
        private const int CodesPerDivision = 32;
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private static readonly double[] VoltSteps = { 0.002, 0.005, 0.01, 0.02, 0.05, 0.1, 0.2, 0.5, 1, 2, 5 };
        private static readonly string[] PowerOnSettings =
        {
            ":CHAN1:DISP 1", ":CHAN2:DISP 0", ":TRIG:SWE AUTO", ":TRIG:COUP DC", ":TRIG:HOLD 4E-08", ":TRIG:LEV 0",
            ":TRIG:SOUR CHAN1", ":TRIG:MODE EDGE", ":TRIG:EDGE:SLOP POS", ":TRIG:GLIT:QUAL GRE", ":TRIG:GLIT:POL POS",
            ":TRIG:GLIT:GRE 1.6E-08", ":TRIG:GLIT:LESS 1.6E-08", ":TRIG:GLIT:RANG 9,8E-09", ":TRIG:TV:MODE FIE1",
            ":TRIG:TV:LINE 1", ":TRIG:TV:STAN NTSC", ":TIM:SCAL 5E-04", ":TIM:DEL 0", ":ACQ:TYPE NORM", ":ACQ:COUN 8",
            ":ACQ:POIN 1000", ":ACQ:INT 1", ":OUTP:TRIG:SOUR NONE", ":CONF:SSI NONE", ":WAV:SOUR CHAN1"
        };

        private readonly string serial;
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        private readonly Queue<string> errors = new Queue<string>();
        private readonly Signal[] signals = new Signal[2];
        private readonly byte[][] records = new byte[2][];
        private readonly string[] preambles = new string[2];
        private string runState;
        private bool triggered;

        /// <summary>
        /// Powers on the simulated U2701A with the serial number that its address names.
        /// </summary>
        public SimulatedU2701A(string serial)
        {
            this.serial = serial;
            Output = new Queue<byte[]>();
            signals[0] = Signal.Parse(Environment.GetEnvironmentVariable("U2701A_CH1") ?? "SINE,1000,1,0,0");
            signals[1] = Signal.Parse(Environment.GetEnvironmentVariable("U2701A_CH2"));
            settings["CAL:DATE"] = "01.01.10";
            settings["CAL:TIME"] = "00:00:00";
            settings["CAL:LAB"] = "1.00";
            settings["SYST:CDES"] = "1,2";
            PowerOn();
        }

        /// <summary>
        /// The responses that wait to be read.
        /// </summary>
        public Queue<byte[]> Output { get; private set; }

        /// <summary>
        /// Takes one SCPI command or query, such as ":TRIGger:LEVel 0.5" or ":TRIG:LEV?".
        /// </summary>
        public void Write(string command)
        {
            // IEEE 488.2 has the device also queue error -410, Query INTERRUPTED, in this case;
            // this stub queues nothing.
            Output.Clear(); // a new message discards a response that was not read
            command = command.Trim();
            int space = command.IndexOf(' ');
            string header = space < 0 ? command : command.Substring(0, space);
            string value = space < 0 ? null : command.Substring(space + 1).Trim();
            if (header.EndsWith("?"))
            {
                Answer(Key(header.TrimEnd('?')), value);
            }
            else
            {
                Execute(Key(header), value);
            }
        }

        /// <summary>
        /// The short form of one header node: its first four letters, three when the fourth is a vowel, and its number.
        /// </summary>
        private static string Short(string node)
        {
            node = node.ToUpperInvariant();
            if (node.StartsWith("*"))
            {
                return node;
            }
            string letters = node.TrimEnd("0123456789".ToCharArray());
            string number = node.Substring(letters.Length);
            if (letters.Length > 4)
            {
                letters = letters.Substring(0, "AEIOU".IndexOf(letters[3]) >= 0 ? 3 : 4);
            }
            return letters + number;
        }

        private static string Key(string header)
        {
            return string.Join(":", header.TrimStart(':').Split(':').Select(Short));
        }

        private void Execute(string key, string value)
        {
            switch (key)
            {
                case "*RST":
                case "PRES":
                    PowerOn();
                    return;
                // Only the error queue is emptied here, while IEEE 488.2 has *CLS clear the event
                // registers too.
                case "*CLS":
                    errors.Clear();
                    return;
                case "RUN":
                case "STOP":
                    runState = key;
                    return;
                case "SING":
                    runState = Acquire() ? "STOP" : "SING";
                    return;
                case "AUT":
                    AutoScale();
                    return;
                case "CAL:STAR":
                    settings["CAL:DATE"] = DateTime.Now.ToString("dd.MM.yy", Inv);
                    settings["CAL:TIME"] = DateTime.Now.ToString("HH:mm:ss", Inv);
                    return;
            }
            if (value == null)
            {
                Fail(-113, "Undefined header");
                return;
            }
            settings[key] = value;
        }

        private void Answer(string key, string argument)
        {
            string answer;
            switch (key)
            {
                case "*IDN":
                    answer = "Agilent Technologies,U2701A," + serial + ",2.21.0.9";
                    break;
                case "*OPC":
                    answer = "1";
                    break;
                // Answers 0 at once, while IEEE 488.2 has *TST? run the self-test first.
                case "*TST":
                    answer = "0";
                    break;
                case "*STB":
                    answer = errors.Count > 0 ? "4" : "0";
                    break;
                case "SYST:ERR":
                    answer = errors.Count > 0 ? errors.Dequeue() : "+0,\"No error\"";
                    break;
                case "RST":
                    Refresh();
                    answer = runState;
                    break;
                case "TER":
                    answer = triggered ? "1" : "0";
                    break;
                case "ACQ:SRAT":
                    answer = (Number("ACQ:POIN") / (10 * Number("TIM:SCAL"))).ToString("R", Inv);
                    break;
                case "WAV:PRE":
                case "WAV:DATA":
                case "WAV:REC":
                    if (key != "WAV:DATA")
                    {
                        Refresh(); // the data that follows a preamble is that acquisition's
                    }
                    int channel = Short(argument ?? settings["WAV:SOUR"]) == "CHAN2" ? 1 : 0;
                    if (records[channel] == null)
                    {
                        Fail(-230, "Data corrupt or stale");
                        return;
                    }
                    if (key == "WAV:PRE")
                    {
                        answer = preambles[channel];
                        break;
                    }
                    Output.Enqueue(Block(key == "WAV:DATA" ? records[channel]
                        : new byte[2060].Concat(records[channel]).Concat(new byte[2048]).ToArray()));
                    return;
                default:
                    if (!settings.TryGetValue(key, out answer))
                    {
                        if (key != "*SRE" && !key.StartsWith("STAT:"))
                        {
                            Fail(-113, "Undefined header");
                            return;
                        }
                        answer = "0"; // a status register reads 0 until it is written
                    }
                    answer = answer.ToUpperInvariant();
                    break;
            }
            Output.Enqueue(Encoding.ASCII.GetBytes(answer + "\n"));
        }

        private static byte[] Block(byte[] data)
        {
            string length = data.Length.ToString(Inv);
            return Encoding.ASCII.GetBytes("#" + length.Length + length).Concat(data).ToArray();
        }

        private void Fail(int code, string message)
        {
            errors.Enqueue(code + ",\"" + message + "\"");
        }

        private void PowerOn()
        {
            foreach (string command in PowerOnSettings)
            {
                Write(command);
            }
            for (int n = 1; n <= 2; n++)
            {
                Write(":CHAN" + n + ":COUP DC");
                Write(":CHAN" + n + ":PROB 1");
                Write(":CHAN" + n + ":SCAL 1");
                Write(":CHAN" + n + ":OFFS 0");
                Write(":CHAN" + n + ":BWL 0");
            }
            runState = "RUN";
            Acquire(); // in sweep AUTO, so a record is held from power-on
        }

        private double Number(string key)
        {
            return double.Parse(settings[key], Inv);
        }

        /// <summary>
        /// The input of a channel at a time: its signal, less its dc when the channel is AC coupled.
        /// </summary>
        private double Input(int channel, double time)
        {
            Signal signal = signals[channel];
            if (signal == null)
            {
                return 0;
            }
            return signal.At(time) - (signal.Dc - Dc(channel));
        }

        /// <summary>
        /// The dc that a channel sees of its signal: none when it is AC coupled.
        /// </summary>
        private double Dc(int channel)
        {
            bool ac = settings["CHAN" + (channel + 1) + ":COUP"].ToUpperInvariant() == "AC";
            return ac ? 0 : signals[channel].Dc;
        }

        /// <summary>
        /// Finds the first time in a period (and a step) of the trigger source where its input crosses the level on the slope.
        /// </summary>
        private bool FindTrigger(out double time)
        {
            time = 0;
            string source = Short(settings["TRIG:SOUR"]);
            int channel = source == "CHAN1" ? 0 : source == "CHAN2" ? 1 : -1;
            if (channel < 0 || signals[channel] == null)
            {
                return false;
            }
            double level = Number("TRIG:LEV");
            double period = 1 / signals[channel].Frequency;
            double step = period / 1000;
            int slope = Short(settings["TRIG:EDGE:SLOP"]) == "NEG" ? -1 : 1;
            for (int i = 0; i <= 1000; i++)
            {
                double before = i * step, after = before + step;
                if (slope * (Input(channel, before) - level) < 0 && slope * (Input(channel, after) - level) >= 0)
                {
                    for (int j = 0; j < 50; j++)
                    {
                        double middle = (before + after) / 2;
                        if (slope * (Input(channel, middle) - level) < 0)
                        {
                            before = middle;
                        }
                        else
                        {
                            after = middle;
                        }
                    }
                    time = after;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// While running, acquires anew; a single acquisition that completes stops the instrument.
        /// </summary>
        private void Refresh()
        {
            if (runState != "STOP" && Acquire() && runState == "SING")
            {
                runState = "STOP";
            }
        }

        /// <summary>
        /// Acquires a record of both inputs over 10 divisions around the trigger point plus the delay,
        /// digitized to 8-bit codes over the 8 divisions around each channel's offset.
        /// With sweep NORMAL and no trigger nothing is acquired.
        /// </summary>
        private bool Acquire()
        {
            double trigger;
            triggered = FindTrigger(out trigger);
            if (!triggered && Short(settings["TRIG:SWE"]) == "NORM")
            {
                return false;
            }
            int points = (int)Number("ACQ:POIN");
            double xIncrement = 10 * Number("TIM:SCAL") / points;
            double xOrigin = Number("TIM:DEL") - 5 * Number("TIM:SCAL");
            for (int channel = 0; channel < 2; channel++)
            {
                double offset = Number("CHAN" + (channel + 1) + ":OFFS");
                double yIncrement = Number("CHAN" + (channel + 1) + ":SCAL") / CodesPerDivision;
                records[channel] = new byte[points];
                for (int k = 0; k < points; k++)
                {
                    double code = Math.Round((Input(channel, trigger + xOrigin + k * xIncrement) - offset) / yIncrement) + 128;
                    records[channel][k] = (byte)Math.Max(0, Math.Min(255, code));
                }
                preambles[channel] = string.Format(Inv, "0,0,{0},1,{1:R},{2:R},0,{3:R},{4:R},128",
                    points, xIncrement, xOrigin, yIncrement, offset);
            }
            return true;
        }

        /// <summary>
        /// Turns on each channel that has a signal and sizes it to the screen; the time base shows about
        /// two periods of the first such channel, which becomes the trigger source at its dc.
        /// </summary>
        private void AutoScale()
        {
            bool first = true;
            for (int channel = 0; channel < 2; channel++)
            {
                Signal signal = signals[channel];
                string prefix = ":CHAN" + (channel + 1);
                if (signal == null)
                {
                    Write(prefix + ":DISP 0");
                    continue;
                }
                double scale = VoltSteps.FirstOrDefault(step => signal.Amplitude <= step * 127 / CodesPerDivision);
                Write(prefix + ":DISP 1");
                Write(prefix + ":SCAL " + (scale > 0 ? scale : VoltSteps.Last()).ToString("R", Inv));
                Write(prefix + ":OFFS " + Dc(channel).ToString("R", Inv));
                if (first)
                {
                    Write(":TIM:SCAL " + (0.2 / signal.Frequency).ToString("R", Inv));
                    Write(":TRIG:SOUR CHAN" + (channel + 1));
                    Write(":TRIG:LEV " + Dc(channel).ToString("R", Inv));
                    first = false;
                }
            }
        }

        /// <summary>
        /// One input signal: a sine or square wave of a frequency, amplitude, dc and phase.
        /// </summary>
        private class Signal
        {
            public string Shape;
            public double Frequency, Amplitude, Dc, Phase;

            public static Signal Parse(string text)
            {
                if (string.IsNullOrEmpty(text))
                {
                    return null;
                }
                string[] fields = text.Split(',');
                return new Signal
                {
                    Shape = fields[0].Trim().ToUpperInvariant(),
                    Frequency = double.Parse(fields[1], Inv),
                    Amplitude = double.Parse(fields[2], Inv),
                    Dc = double.Parse(fields[3], Inv),
                    Phase = double.Parse(fields[4], Inv)
                };
            }

            public double At(double time)
            {
                double sine = Math.Sin(2 * Math.PI * Frequency * time + Phase * Math.PI / 180);
                return Dc + Amplitude * (Shape == "SQUARE" ? (sine >= 0 ? 1 : -1) : sine);
            }
        }
    }
}
