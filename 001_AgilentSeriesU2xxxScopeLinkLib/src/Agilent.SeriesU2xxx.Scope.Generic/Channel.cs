using Agilent.SeriesU2xxx.Scope.Interfaces;

namespace Agilent.SeriesU2xxx.Scope.Generic
{
    /// <summary>
    /// An input channel of the scope, its settings under :CHANnel&lt;n&gt;.
    /// </summary>
    public class Channel : IChannel
    {
        private readonly Scope scope;
        private readonly int number;
        private readonly Parameter<bool> display;

        /// <summary>
        /// The input channel with this number (1 or 2); number 0 is the math channel, kept in the driver.
        /// </summary>
        public Channel(Scope scope, int number)
        {
            this.scope = scope;
            this.number = number;
            string prefix = number == 0 ? null : ":CHANnel" + number;
            display = new Parameter<bool>(scope.ScpiIO, Header(prefix, ":DISPlay"), false);
            Coupling = new Parameter<string>(scope.ScpiIO, Header(prefix, ":COUPling"), "DC");
            Probe = new Parameter<int>(scope.ScpiIO, Header(prefix, ":PROBe"), 1);
            VoltPerDiv = new Parameter<double>(scope.ScpiIO, Header(prefix, ":SCALe"), 1);
            VOffset = new Parameter<double>(scope.ScpiIO, Header(prefix, ":OFFSet"), 0);
            BWLimit = new Parameter<bool>(scope.ScpiIO, Header(prefix, ":BWLimit"), false);
        }

        public Parameter<string> Coupling { get; private set; }

        public Parameter<int> Probe { get; private set; }

        public Parameter<double> VoltPerDiv { get; private set; }

        public Parameter<double> VOffset { get; private set; }

        public Parameter<bool> BWLimit { get; private set; }

        /// <summary>
        /// Whether the channel is on.
        /// </summary>
        public bool State
        {
            get { return display.Value; }
        }

        /// <summary>
        /// The top of the screen: the offset plus 4 divisions.
        /// </summary>
        public double VerticalRangeMax
        {
            get { return VOffset.Value + 4 * VoltPerDiv.Value; }
        }

        /// <summary>
        /// The bottom of the screen: the offset less 4 divisions.
        /// </summary>
        public double VerticalRangeMin
        {
            get { return VOffset.Value - 4 * VoltPerDiv.Value; }
        }

        /// <summary>
        /// The waveform that the last load gave the channel.
        /// </summary>
        public Waveform Waveform { get; internal set; }

        public void activate()
        {
            display.Value = true;
        }

        public void deactivate()
        {
            display.Value = false;
        }

        public void setVoltPerDiv(double voltPerDiv)
        {
            VoltPerDiv.Value = voltPerDiv;
        }

        public void setVOffset(double offset)
        {
            VOffset.Value = offset;
        }

        public void setBWLimit(bool limit)
        {
            BWLimit.Value = limit;
        }

        /// <summary>
        /// Measures the loaded waveform; PHASE and DELAY against the other input channel (channel 1 for the math channel).
        /// </summary>
        public IMeasurement getMeasurement(string type)
        {
            return new Measurement(type, Waveform, scope.Channels[number == 1 ? 1 : 0].Waveform);
        }

        private static string Header(string prefix, string node)
        {
            return prefix == null ? null : prefix + node;
        }
    }
}
