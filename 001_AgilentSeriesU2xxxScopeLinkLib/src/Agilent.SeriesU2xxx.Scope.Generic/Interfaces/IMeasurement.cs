namespace Agilent.SeriesU2xxx.Scope.Interfaces
{
    /// <summary>
    /// A measurement made on a channel's loaded waveform.
    /// </summary>
    public interface IMeasurement
    {
        double Value { get; }
    }
}
