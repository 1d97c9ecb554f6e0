using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Agilent.SeriesU2xxx.Scope.Generic
{
    /// <summary>
    /// An Agilent U2701A oscilloscope at a VISA address: its channels, settings, acquisitions and status.
    /// </summary>
    public class Scope
    {
        /// <summary>
        /// Both channels and every subsystem share this one ScpiIO, so they all talk over the
        /// session that Connect opens.
        /// </summary>
        public Scope()
        {
            ScpiIO = new ScpiIO();
            // Channel numbers start at 1; Channels[n - 1] holds channel n.
            Channels = new Channel[] { new Channel(this, 1), new Channel(this, 2) };
            MathChannel = new MathChannel(this);
            Trigger = new Trigger(ScpiIO);
            TimeBase = new TimeBase(ScpiIO);
            Acquisition = new Acquisition(ScpiIO);
            Misc = new Misc(ScpiIO);
            SYS = new SYS(ScpiIO);
            Calibration = new Calibration(ScpiIO);
        }

        public string DeviceAddress { get; set; }

        public ScpiIO ScpiIO { get; private set; }

        public Channel[] Channels { get; private set; }

        public MathChannel MathChannel { get; private set; }

        public Trigger Trigger { get; private set; }

        public TimeBase TimeBase { get; private set; }

        public Acquisition Acquisition { get; private set; }

        public Misc Misc { get; private set; }

        public SYS SYS { get; private set; }

        public Calibration Calibration { get; private set; }

        /// <summary>
        /// The volts per division steps of the U2701A.
        /// </summary>
        public double[] VoltPerDivisionList
        {
            // A new array on each read, so a caller that changes it changes no other caller's
            // list.
            get { return new double[] { 0.002, 0.005, 0.01, 0.02, 0.05, 0.1, 0.2, 0.5, 1, 2, 5 }; }
        }

        /// <summary>
        /// The instrument's identity, as *IDN? answers it.
        /// </summary>
        public string Description
        {
            get { return ScpiIO.Query("*IDN?"); }
        }

        /// <summary>
        /// Whether the instrument is acquiring (running, or waiting for a single acquisition).
        /// </summary>
        public bool IsRunning
        {
            // Any answer but STOP counts as running, so SING, waiting for a single acquisition,
            // does too.
            get { return ScpiIO.Query(":RSTate?") != "STOP"; }
        }

        /// <summary>
        /// Opens the VISA session on DeviceAddress; throws when it can't.
        /// </summary>
        public void Connect()
        {
            ScpiIO.Open(DeviceAddress);
        }

        public void Disconnect()
        {
            ScpiIO.Close();
        }

        public void Reset()
        {
            ScpiIO.Send("*RST");
        }

        public void Single()
        {
            ScpiIO.Send(":SINGle");
        }

        public void Stop()
        {
            ScpiIO.Send(":STOP");
        }

        public void AutoScale()
        {
            ScpiIO.Send(":AUToscale");
        }

        public int loadWaveformSingle()
        {
            return loadWaveformSingle(5000);
        }

        /// <summary>
        /// Waits, polling, until the instrument's acquisition is complete, then loads both channels' waveforms,
        /// computes the math waveform and reads whether the acquisition was triggered.
        /// </summary>
        /// <returns>0, or -1 when the time runs out</returns>
        public int loadWaveformSingle(int timeoutMs)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The poll runs only while the answer is SING; RUN or STOP loads at once.
            while (ScpiIO.Query(":RSTate?") == "SING")
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                {
                    _ = Trigger.State.ValueHW; // nothing was loaded: the copy follows the instrument's state
                    return -1;
                }
                Thread.Sleep(10);
            }
            for (int n = 1; n <= Channels.Length; n++)
            {
                // The source is set first so that the preamble and the data that follow describe
                // the same channel.
                ScpiIO.Send(":WAVeform:SOURce CHANnel" + n);
                // Invariant culture, so the numbers parse with a '.' decimal point whatever the
                // machine's culture.
                double[] preamble = ScpiIO.Query(":WAVeform:PREamble?").Split(',')
                    .Select(field => double.Parse(field, CultureInfo.InvariantCulture)).ToArray();
                // Volts are (code − preamble[9]) × preamble[7] + preamble[8]: code 160 with
                // reference 128, increment 0.03125 and origin 0 gives 1 V.
                double[] data = ScpiIO.QueryBlock(":WAVeform:DATA?")
                    .Select(code => (code - preamble[9]) * preamble[7] + preamble[8]).ToArray();
                Channels[n - 1].Waveform = new Waveform(data, preamble[4], preamble[5]);
            }
            // Runs only after both channels hold this acquisition's waveforms.
            MathChannel.Compute();
            _ = Trigger.State.ValueHW; // keeps the copy that Trigger.State.Value answers
            return 0;
        }
    }
}
