/*
 * Checks the simulated scope's measurements against values worked out by hand for the inputs each
 * test gives to Open, which starts a fresh session with new channel inputs and must come before
 * any other call. A test may then change range, offset, coupling, trigger or math settings and
 * read results through Measure or Fetch. A measurement that cannot be made is expected to answer
 * -9999.99 rather than throw.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules that the acquisition jobs rest on: measurements on known inputs, the screen's clipping,
    /// AC coupling, the math operators and a NORMAL sweep that never triggers.
    /// </summary>
    public class MeasurementRulesTests : ScopeSession
    {
        /// <summary>
        /// Channel defaults to 0, the first input.
        /// </summary>
        private double Measure(string type, int channel = 0)
        {
            return Scope.GetMeasurementFetchWaveformMeasurement(type, channel);
        }

        [Fact]
        public void SineLevelsTimesAndEdges()
        {
            // Open() sets no inputs, and the assertions below expect a 1 kHz sine of 1 V amplitude
            // on channel 0; range 4 keeps it well inside the screen.
            Open().SetRange(0, 4);
            Assert.Equal(1, Measure("VTOP"), 0.01);
            Assert.Equal(-1, Measure("VBASE"), 0.01);
            Assert.Equal(2, Measure("VAMPLITUDE"), 0.01);
            Assert.Equal(1, Measure("VMAX"), 0.01);
            Assert.Equal(-1, Measure("VMIN"), 0.01);
            Assert.Equal(0, Measure("VAVERAGE"), 0.01);
            Assert.Equal(Math.Sqrt(0.5), Measure("VRMS"), 0.01);
            Assert.Equal(Math.Sqrt(0.5), Measure("VRMS_CYCLE"), 0.01);
            // Crest is peak over RMS: 1 / sqrt(0.5) = sqrt(2).
            Assert.Equal(Math.Sqrt(2), Measure("CREST"), 0.1);
            Assert.Equal(1e-3, Measure("PERIOD"), 1e-6);
            Assert.Equal(1000, Measure("FREQUENCY"), 1.0);
            Assert.Equal(0.5e-3, Measure("POSITIVEPULSEWIDTH"), 1e-5);
            Assert.Equal(50, Measure("NEGATIVEDUTYCYCLE"), 1.0);
            // From -0.8 V to 0.8 V on a 1 kHz sine: 2 asin(0.8) / (2 pi 1000) s.
            Assert.Equal(2 * Math.Asin(0.8) / (2 * Math.PI * 1000), Measure("RISETIME"), 1e-5);
            Assert.Equal(2 * Math.Asin(0.8) / (2 * Math.PI * 1000), Measure("FALLTIME"), 1e-5);
            // Maxima fall 0.25 ms after each rising crossing, every 1 ms, so -1.75 ms is the
            // earliest one in the record and -2.25 ms the earliest minimum; the measurement is
            // expected to report the first occurrence.
            Assert.Equal(-1.75e-3, Measure("XATMAX"), 0.05e-3);
            Assert.Equal(-2.25e-3, Measure("XATMIN"), 0.05e-3);
            // 5 ms around a rising crossing: rising at -2, -1, 0, 1, 2 ms; falling at -1.5, -0.5, 0.5, 1.5 ms.
            Assert.Equal(5, Measure("POSITIVEEDGECOUNTER"));
            Assert.Equal(4, Measure("NEGATIVEEDGECOUNTER"));
        }

        [Fact]
        public void SquareWithDcLevelsRmsKindsAndPulses()
        {
            // The assertions read the fields as shape, frequency, amplitude, offset and phase: a 1
            // V square on 0.5 V DC swings from -0.5 to 1.5 V.
            Open("SQUARE,1000,1,0.5,0");
            Assert.Equal(1.5, Measure("VTOP"), 0.01);
            Assert.Equal(-0.5, Measure("VBASE"), 0.01);
            Assert.Equal(0.5, Measure("VAVERAGE"), 0.01);
            // Total RMS includes the DC: sqrt(0.5² + 1²) = sqrt(1.25), while the AC part alone and
            // the standard deviation are 1.
            Assert.Equal(Math.Sqrt(1.25), Measure("VRMS"), 0.01);
            Assert.Equal(Math.Sqrt(1.25), Measure("VRMS_DC"), 0.01);
            Assert.Equal(1, Measure("VRMS_AC"), 0.01);
            Assert.Equal(1, Measure("STD_DEV"), 0.01);
            Assert.Equal(0, Measure("OVERSHOOT"), 1e-6);
            Assert.Equal(0, Measure("PRESHOOT"), 1e-6);
            Assert.Equal(0.5e-3, Measure("NEGATIVEPULSEWIDTH"), 1e-5);
            Assert.Equal(50, Measure("POSITIVEDUTYCYCLE"), 1.0);
            // The square's edges are expected to be near-instant.
            Assert.True(Measure("RISETIME") < 5e-6);
        }

        [Fact]
        public void PhaseAndDelayAgainstTheOtherChannel()
        {
            // Channel 1 leads by 90 degrees, a quarter of the 1 ms period, so its delay is -0.25
            // ms; measured from channel 0 both signs flip.
            Open(null, "SINE,1000,1,0,90");
            Assert.Equal(90, Measure("PHASE", 1), 1.0);
            Assert.Equal(-0.25e-3, Measure("DELAY", 1), 1e-5);
            Assert.Equal(-90, Measure("PHASE", 0), 1.0);
            Assert.Equal(0.25e-3, Measure("DELAY", 0), 1e-5);
        }

        [Fact]
        public void MeasurementsThatCannotBeMadeAnswerTheErrorValue()
        {
            Open();
            // With no input set on channel 1, its VPP is 0 but frequency, overshoot and phase
            // cannot be found; channel 2 is not enabled here.
            Assert.Equal(-9999.99, Measure("FREQUENCY", 1));
            Assert.Equal(-9999.99, Measure("OVERSHOOT", 1));
            Assert.Equal(-9999.99, Measure("PHASE", 0));
            Assert.Equal(0, Measure("VPP", 1));
            Assert.Equal(-9999.99, Measure("VPP", 2));
            // A 0.5 ms record holds only half of the 1 ms period, so no period can be measured.
            Scope.SetAcquisitionTimePerRecord(0.0005);
            Assert.Equal(-9999.99, Measure("PERIOD", 0));
        }

        [Fact]
        public void SignalsBeyondTheScreenAreClipped()
        {
            Open().SetRange(0, 0.8);
            // With range 0.8 the top of the screen is 0.1 × 127 / 32 = 0.396875 V and the bottom
            // -0.4 V, so the 1 V sine is cut at both.
            Assert.Equal(0.1 * 127 / 32, Measure("VMAX"), 1e-6);
            Assert.Equal(-0.4, Measure("VMIN"), 1e-6);
            // The offset moves the clipping window up by the same 0.3 V.
            Scope.SetChannelOffset(0, 0.3);
            Assert.Equal(0.3 + 0.1 * 127 / 32, Measure("VMAX"), 1e-6);
        }

        [Fact]
        public void AcCouplingTakesAwayTheDc()
        {
            Open("SINE,1000,1,2,0");
            Assert.Equal(2, Measure("VAVERAGE"), 0.01);
            // AC coupling removes the 2 V offset but keeps the 2 V swing.
            Scope.SetChannelCoupling("AC", 0);
            Assert.Equal(0, Measure("VAVERAGE"), 0.01);
            Assert.Equal(2, Measure("VPP"), 0.1);
        }

        [Fact]
        public void EachMathOperatorPointByPoint()
        {
            // Channel 1 swings from 1.5 to 2.5 V and never reaches zero, so dividing by it stays
            // finite.
            Open(null, "SINE,1000,0.5,2,0");
            Scope.SetChannelEnable(2, true);
            double[] ch1 = Fetch(0), ch2 = Fetch(1);
            // Channel 2 is the math channel; SUBTRACT is expected to give channel 1 minus channel
            // 0, point by point.
            Scope.MathFunctionOperation("SUBTRACT", true);
            Assert.Equal(ch2.Zip(ch1, (a, b) => a - b), Fetch(2));
            Scope.MathFunctionOperation("MULTIPLY", false);
            Assert.Equal(ch1.Zip(ch2, (a, b) => a * b), Fetch(2));
            Scope.MathFunctionOperation("DEVIDE", false);
            Assert.Equal(ch1.Zip(ch2, (a, b) => a / b), Fetch(2));
        }

        [Fact]
        public void NormalSweepWithoutTriggerTimesOut()
        {
            var scope = Open();
            scope.SetTriggerContinuous("NORMAL");
            // A 2 V level is above the 1 V sine's peak, so a NORMAL sweep never triggers and the
            // read reports failure.
            scope.SetTriggerLevel(2);
            double[] waveform = null;
            double xIncrement = 0, xOrigin = 0;
            Assert.False(scope.GetMeasurementReadWaveform(ref waveform, 0, 100, ref xIncrement, ref xOrigin));
            Assert.Equal(-9999.99, scope.GetMeasurementReadWaveformMeasurement("VPP", 0, 100));
            scope.SetTriggerEdgeSlope("NEGATIVE");
            scope.SetTriggerLevel(-0.5);
            Assert.True(scope.GetMeasurementReadWaveform(ref waveform, 0, 100, ref xIncrement, ref xOrigin));
            // The trigger point is expected at sample 500, on a falling edge.
            Assert.Equal(-0.5, waveform[500], 0.05);
            Assert.True(waveform[499] > waveform[501]);
        }
    }
}
