/*
 * Exposes the scope's trigger settings as Parameter objects, each bound to one SCPI header on the
 * shared ScpiIO. A setter writes through Value, so the command goes out at once and the driver's
 * copy counts as current for the present epoch. A later read of Value queries the instrument again
 * only after a connection, reset, preset or auto scale has raised the epoch. Nothing here checks a
 * value before sending it.
 */
namespace Agilent.SeriesU2xxx.Scope.Generic
{
    /// <summary>
    /// The trigger system, its settings under :TRIGger.
    /// </summary>
    public class Trigger
    {
        /// <summary>
        /// No defaults are passed, so each copy starts as default(T), but it is never returned
        /// unread: readAt starts at -1, which no epoch equals, so the first Value read queries the
        /// instrument, and that throws when it is not connected.
        /// </summary>
        public Trigger(ScpiIO io)
        {
            Sweep = new Parameter<string>(io, ":TRIGger:SWEep");
            Coupling = new Parameter<string>(io, ":TRIGger:COUPling");
            HoldOff = new Parameter<double>(io, ":TRIGger:HOLDoff");
            Level = new Parameter<double>(io, ":TRIGger:LEVel");
            Source = new Parameter<string>(io, ":TRIGger:SOURce");
            Mode = new Parameter<string>(io, ":TRIGger:MODE");
            Slope = new Parameter<string>(io, ":TRIGger:EDGE:SLOPe");
            Glitch_Qualifier = new Parameter<string>(io, ":TRIGger:GLITch:QUALifier");
            Glitch_Polarity = new Parameter<string>(io, ":TRIGger:GLITch:POLarity");
            Glitch_GreaterThan = new Parameter<double>(io, ":TRIGger:GLITch:GREaterthan");
            Glitch_LessThan = new Parameter<double>(io, ":TRIGger:GLITch:LESSthan");
            Range = new Parameter<double[]>(io, ":TRIGger:GLITch:RANGe");
            TV_Mode = new Parameter<string>(io, ":TRIGger:TV:MODE");
            TV_Line = new Parameter<int>(io, ":TRIGger:TV:LINE");
            TV_Standard = new Parameter<string>(io, ":TRIGger:TV:STANdard");
            // True only for an answer of "1" or "ON"; within one epoch Value returns the first
            // answer again, while ValueHW queries each time.
            State = new Parameter<bool>(io, ":TER");
        }

        public Parameter<string> Sweep { get; private set; }

        public Parameter<string> Coupling { get; private set; }

        public Parameter<double> HoldOff { get; private set; }

        public Parameter<double> Level { get; private set; }

        public Parameter<string> Source { get; private set; }

        public Parameter<string> Mode { get; private set; }

        public Parameter<string> Slope { get; private set; }

        public Parameter<string> Glitch_Qualifier { get; private set; }

        public Parameter<string> Glitch_Polarity { get; private set; }

        public Parameter<double> Glitch_GreaterThan { get; private set; }

        public Parameter<double> Glitch_LessThan { get; private set; }

        /// <summary>
        /// The width range of the glitch trigger: upper and lower bound.
        /// </summary>
        public Parameter<double[]> Range { get; private set; }

        public Parameter<string> TV_Mode { get; private set; }

        public Parameter<int> TV_Line { get; private set; }

        public Parameter<string> TV_Standard { get; private set; }

        /// <summary>
        /// Whether the last loaded acquisition was triggered.
        /// </summary>
        public Parameter<bool> State { get; private set; }

        public void setSweep(string sweep)
        {
            Sweep.Value = sweep;
        }

        public void setCoupling(string coupling)
        {
            Coupling.Value = coupling;
        }

        public void setHoldOff(double holdOff)
        {
            HoldOff.Value = holdOff;
        }

        public void setLevel(double level)
        {
            Level.Value = level;
        }

        public void setSource(string source)
        {
            Source.Value = source;
        }

        public void setMode(string mode)
        {
            Mode.Value = mode;
        }

        public void setGlitch_Qualifier(string qualifier)
        {
            Glitch_Qualifier.Value = qualifier;
        }

        public void setGlitch_Polarity(string polarity)
        {
            Glitch_Polarity.Value = polarity;
        }

        /// <summary>
        /// Sent as one list in this order, each number in round-trip invariant form:
        /// setGlitch_Range(2e-6, 1e-7) sends ":TRIGger:GLITch:RANGe 2E-06,1E-07"; reading Range
        /// splits the answer on commas.
        /// </summary>
        public void setGlitch_Range(double upper, double lower)
        {
            Range.Value = new double[] { upper, lower };
        }

        public void setTV_Mode(string mode)
        {
            TV_Mode.Value = mode;
        }

        public void setTV_Line(int line)
        {
            TV_Line.Value = line;
        }

        public void setTV_Standard(string standard)
        {
            TV_Standard.Value = standard;
        }
    }
}
