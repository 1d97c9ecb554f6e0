using System;
using Agilent.SeriesU2xxx.Scope.LinkLib;
using Xunit;

// The simulated inputs are read from the environment when the device opens: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A test that drives the LinkLib as LabVIEW does, on a simulated U2701A with the inputs it gives.
    /// </summary>
    public abstract class ScopeSession : IDisposable
    {
        protected const string Address = "USB0::2391::10520::MY00000B12::0::INSTR";

        protected AgilentU2701ALinkLib Scope { get; private set; }

        protected AgilentU2701ALinkLib Open(string ch1 = null, string ch2 = null)
        {
            // These must be set before Initialize, because the inputs are read when the device
            // opens. Null removes the variable, so the default input applies.
            Environment.SetEnvironmentVariable("U2701A_CH1", ch1);
            Environment.SetEnvironmentVariable("U2701A_CH2", ch2);
            Scope = new AgilentU2701ALinkLib();
            Assert.True(Scope.Initialize(Address));
            return Scope;
        }

        protected double[] Fetch(int channel)
        {
            double[] waveform = null;
            double xIncrement = 0, xOrigin = 0;
            Assert.True(Scope.GetMeasurementFetchWaveform(ref waveform, channel, ref xIncrement, ref xOrigin));
            return waveform;
        }

        public void Dispose()
        {
            // Scope stays null when a test never calls Open.
            if (Scope != null)
            {
                Scope.Close();
            }
            // Clearing these lets the next test start from the default inputs.
            Environment.SetEnvironmentVariable("U2701A_CH1", null);
            Environment.SetEnvironmentVariable("U2701A_CH2", null);
        }
    }
}
