/*
 * Checks what the LinkLib acquires from the simulated U2701A. Each test opens a fresh session, so
 * it starts from the power-on settings: 1000 points, 0.5 ms a division, CH1 carrying a 1 kHz, 1 V
 * sine and CH2 empty unless Open is given signal text. The results follow from the simulator's
 * arithmetic: ten divisions of time per record and 32 codes per division around code 128.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The LinkLib's acquisition: sample rate and record length, waveforms, measurements, run and abort, auto setup,
    /// trigger status, the full raw waveform and the math channel.
    /// </summary>
    public class LinkLibAcquisitionTests : ScopeSession
    {
        [Fact]
        public void SampleRateAndRecordLength()
        {
            var scope = Open();
            Assert.Equal(1000, scope.GetAcquisitionRecordLength());
            scope.SetAcquisitionTimePerRecord(0.01);
            // 1000 points over a 0.01 s record gives 1000 / 0.01 = 100000 samples a second.
            Assert.Equal(100000, scope.GetAcquisitionSampleRate(0));
        }

        [Fact]
        public void FetchWaveform()
        {
            var scope = Open();
            double[] waveform = null;
            double xIncrement = 0, xOrigin = 0;
            Assert.True(scope.GetMeasurementFetchWaveform(ref waveform, 0, ref xIncrement, ref xOrigin));
            Assert.Equal(1000, waveform.Length);
            // Ten divisions of 5e-4 s over 1000 points give 5e-6 s; the origin is five divisions
            // before the trigger, -2.5e-3 s.
            Assert.Equal(5e-6, xIncrement, 12);
            Assert.Equal(-2.5e-3, xOrigin, 12);
            // Triggered on the rising zero crossing of the 1 kHz, 1 V sine: at 0 s, and its peak 0.25 ms later.
            Assert.Equal(0, waveform[500], 2);
            Assert.Equal(1, waveform[550], 2);
            // Index 3 lies past CH1, CH2 and math, so the fetch reports false.
            Assert.False(scope.GetMeasurementFetchWaveform(ref waveform, 3, ref xIncrement, ref xOrigin));
        }

        [Fact]
        public void ReadWaveformAcquiresOnceAndStops()
        {
            var scope = Open();
            scope.SetAcquisitionTimePerRecord(0.01);
            double[] waveform = null;
            double xIncrement = 0, xOrigin = 0;
            Assert.True(scope.GetMeasurementReadWaveform(ref waveform, 0, 1000, ref xIncrement, ref xOrigin));
            // A 0.01 s record of 1000 points gives 1e-5 s a point.
            Assert.Equal(1e-5, xIncrement, 12);
            Assert.Equal(1, waveform.Max(), 0.01);
            // The single acquisition triggered and completed, which stops the instrument, so the
            // status reads False.
            Assert.Equal("False", scope.GetMeasurementsStatus());
        }

        [Fact]
        public void FetchMeasurement()
        {
            var scope = Open();
            // A 1 V amplitude sine swings from -1 to 1 V, 2 V peak to peak.
            Assert.Equal(2, scope.GetMeasurementFetchWaveformMeasurement("VPP", 0), 0.1);
            Assert.Equal(-9999.99, scope.GetMeasurementFetchWaveformMeasurement("SLEWRATE", 0));
        }

        [Fact]
        public void ReadMeasurement()
        {
            var scope = Open("SINE,2000,1,0,0");
            Assert.Equal(2000, scope.GetMeasurementReadWaveformMeasurement("FREQUENCY", 0, 1000), 1.0);
        }

        [Fact]
        public void RunAbortAndRunStatus()
        {
            var scope = Open();
            Assert.Equal("True", scope.GetMeasurementsStatus());
            Assert.True(scope.SetMeasurementsAbort());
            Assert.Equal("False", scope.GetMeasurementsStatus());
            scope.SetTriggerContinuous("NORMAL");
            scope.SetTriggerLevel(2);
            // The single run now waits: sweep NORMAL with a 2 V level finds no crossing on a 1 V
            // sine, so nothing is acquired and the status stays True.
            Assert.True(scope.SetMeasurmentsRun());
            Assert.Equal("True", scope.GetMeasurementsStatus());
            scope.SetTriggerLevel(0.5);
            // At 0.5 V the waiting acquisition triggers and completes, which stops it.
            Assert.Equal("False", scope.GetMeasurementsStatus());
        }

        [Fact]
        public void AutoSetupSizesTheSignalAndDisablesAnEmptyChannel()
        {
            var scope = Open("SINE,5000,3,1,0");
            scope.SetChannelEnable(1, true);
            Assert.True(scope.SetMeasurementsAutoSetup());
            Assert.Equal(1, scope.GetChannelEnable(0));
            Assert.Equal(0, scope.GetChannelEnable(1));
            // For a 3 V amplitude, 1 V a division is the first step whose 127/32 divisions (3.97
            // V) cover it, and eight divisions make 8 V. The offset and the trigger level both
            // take the 1 V dc, and 0.2 / 5000 Hz = 4e-5 s a division gives 4e-4 s per record.
            Assert.Equal(8, scope.GetRange(0));
            Assert.Equal(1, scope.GetChannelOffset(0));
            Assert.Equal(0.0004, scope.GetAcquisitionTimePerRecord(), 1e-12);
            Assert.Equal(1, scope.GetTriggerLevel());
            // AC coupled: sized to the sine around 0 V that the channel sees.
            scope.Close();
            scope = Open("SINE,1000,0.5,2,0");
            scope.SetChannelCoupling("AC", 0);
            Assert.True(scope.SetMeasurementsAutoSetup());
            // AC coupling removes the 2 V dc, so the offset and the level are 0 and the 0.5 V sine
            // spans 1 V peak to peak.
            Assert.Equal(0, scope.GetChannelOffset(0));
            Assert.Equal(0, scope.GetTriggerLevel());
            Assert.Equal(1, scope.GetMeasurementFetchWaveformMeasurement("VPP", 0), 0.05);
            Assert.True(scope.GetTriggerStatus());
        }

        [Fact]
        public void TriggerStatusFollowsTheLevel()
        {
            var scope = Open();
            Assert.True(scope.GetTriggerStatus());
            // Sweep NORMAL above the signal: the single acquisition's wait runs out untriggered.
            scope.SetTriggerModifier("NORM");
            scope.SetTriggerLevel(2);
            Assert.True(scope.SetMeasurmentsRun());
            // A 2 V level above the 1 V peak has no crossing, so the flag stays false, even after
            // sweep AUTO acquires untriggered.
            Assert.False(scope.GetTriggerStatus());
            scope.SetTriggerModifier("AUTO");
            Assert.False(scope.GetTriggerStatus());
            // Sweep NORMAL above the signal since power-on: the power-on record, untriggered.
            scope.Close();
            scope = Open();
            scope.SetTriggerModifier("NORM");
            scope.SetTriggerLevel(2);
            Assert.False(scope.GetTriggerStatus());
            // Its peak is still 1 V, because a NORMAL sweep without a trigger leaves the earlier
            // record in place.
            Assert.Equal(1, Fetch(0).Max(), 0.01);
        }

        [Fact]
        public void FullRawWaveform()
        {
            var scope = Open();
            byte[] data = null;
            int length = 0;
            Assert.True(scope.GetFullWaveform(ref data, 0, ref length));
            Assert.Equal(1000, length);
            Assert.Equal(1000, data.Length);
            // Zero volts maps to code 128. The peak 0.25 ms later at 1 V a division is 1 / (1/32)
            // = 32 codes higher.
            Assert.Equal(128, data[500]);
            Assert.Equal(128 + 32, data[550]);
            Assert.True(scope.GetFullWaveform(ref data, 1, ref length));
            // CH2 has no signal, so every sample reads 0 V, code 128.
            Assert.All(data, code => Assert.Equal(128, code));
        }

        [Fact]
        public void MathChannelWaveformAndMeasurement()
        {
            var scope = Open(null, "SINE,1000,0.5,2,0");
            Assert.True(scope.SetChannelEnable(2, true));
            double[] ch1 = Fetch(0), ch2 = Fetch(1);
            // Index 2 is the math channel, and here its waveform is the point-by-point sum of CH1
            // and CH2.
            Assert.Equal(ch1.Zip(ch2, (a, b) => a + b), Fetch(2));
            Assert.Equal(2, scope.GetMeasurementFetchWaveformMeasurement("VAVERAGE", 2), 0.01);
            // The sum averages the 2 V dc of the CH2 sine. Its 3 V peak to peak is CH2's 1 V plus
            // the 2 V of the 1 V sine on CH1, which peaks at the same moment.
            Assert.Equal(3, scope.GetMeasurementFetchWaveformMeasurement("VPP", 2), 0.1);
        }
    }
}
