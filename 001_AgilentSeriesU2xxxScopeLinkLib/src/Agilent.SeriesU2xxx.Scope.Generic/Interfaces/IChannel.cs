using Agilent.SeriesU2xxx.Scope.Generic;

namespace Agilent.SeriesU2xxx.Scope.Interfaces
{
    /// <summary>
    /// A channel whose loaded waveform can be a source of the math channel.
    /// </summary>
    public interface IChannel
    {
        Waveform Waveform { get; }
    }
}
