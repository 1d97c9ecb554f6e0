namespace Agilent.SeriesU2xxx.Scope.Generic
{
    /// <summary>
    /// A loaded waveform: its points in volts and where they stand in time.
    /// </summary>
    public class Waveform
    {
        public Waveform(double[] data, double xIncrement, double xOrigin)
        {
            Data = data;
            Preamble = new Preamble { XIncrement = xIncrement, XOrigin = xOrigin };
        }

        public double[] Data { get; private set; }

        public Preamble Preamble { get; private set; }
    }

    /// <summary>
    /// The time scale of a waveform: the time between points and the time of the first point.
    /// </summary>
    public class Preamble
    {
        public double XIncrement { get; set; }

        public double XOrigin { get; set; }
    }
}
