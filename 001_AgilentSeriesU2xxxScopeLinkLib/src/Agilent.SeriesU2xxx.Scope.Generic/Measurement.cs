using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.SeriesU2xxx.Scope.Interfaces;

namespace Agilent.SeriesU2xxx.Scope.Generic
{
    /// <summary>
    /// A measurement computed from a loaded waveform. Levels are the statistical modes of the upper and lower
    /// halves (VTOP, VBASE); times are taken at the 50 % crossings, rise and fall times from 10 % to 90 %.
    /// One that can't be made on the data (no waveform, no edge, no period) throws.
    /// </summary>
    public class Measurement : IMeasurement
    {
        private readonly Waveform waveform;
        private readonly double[] y;
        private readonly double top;
        private readonly double bottom;

        public Measurement(string type, Waveform waveform, Waveform reference)
        {
            if (waveform == null)
            {
                throw new InvalidOperationException("No waveform is loaded");
            }
            this.waveform = waveform;
            y = waveform.Data;
            double middle = (y.Max() + y.Min()) / 2;
            top = Mode(y.Where(v => v >= middle), middle);
            bottom = Mode(y.Where(v => v <= middle), middle);
            Value = Compute(type, reference);
        }

        public double Value { get; private set; }

        private double Compute(string type, Waveform reference)
        {
            double amplitude = top - bottom, average = y.Average();
            switch (type)
            {
                case "VTOP": return top;
                case "VBASE": return bottom;
                case "VMAX": return y.Max();
                case "VMIN": return y.Min();
                case "VAMPLITUDE": return amplitude;
                case "VAVERAGE": return average;
                case "VRMS":
                case "VRMS_DC": return Rms(y);
                case "VRMS_AC":
                case "STD_DEV": return Rms(y.Select(v => v - average));
                case "VRMS_CYCLE":
                    List<double> cycles = Cycles();
                    return Rms(y.Where((v, i) => Time(i) >= cycles.First() && Time(i) <= cycles.Last()));
                case "VPP": return y.Max() - y.Min();
                case "OVERSHOOT": return (y.Max() - top) / NonZero(amplitude) * 100;
                case "PRESHOOT": return (bottom - y.Min()) / NonZero(amplitude) * 100;
                case "RISETIME": return Edge(true);
                case "FALLTIME": return Edge(false);
                case "PERIOD": return Period();
                case "FREQUENCY": return 1 / Period();
                case "POSITIVEPULSEWIDTH": return Width(true);
                case "NEGATIVEPULSEWIDTH": return Width(false);
                case "POSITIVEDUTYCYCLE": return Width(true) / Period() * 100;
                case "NEGATIVEDUTYCYCLE": return Width(false) / Period() * 100;
                case "XATMAX": return Time(Array.IndexOf(y, y.Max()));
                case "XATMIN": return Time(Array.IndexOf(y, y.Min()));
                case "POSITIVEEDGECOUNTER": return Crossings(Level(0.5), true).Count;
                case "NEGATIVEEDGECOUNTER": return Crossings(Level(0.5), false).Count;
                case "CREST": return Math.Max(Math.Abs(y.Max()), Math.Abs(y.Min())) / NonZero(Rms(y));
                case "PHASE": return -Delay(reference) / Period() * 360;
                case "DELAY": return Delay(reference);
                default: throw new ArgumentException("Unknown measurement: " + type);
            }
        }

        /// <summary>
        /// The most frequent value of a half of the waveform, the one farther from the middle on a tie.
        /// </summary>
        private static double Mode(IEnumerable<double> values, double middle)
        {
            return values.GroupBy(v => v).OrderByDescending(g => g.Count())
                .ThenByDescending(g => Math.Abs(g.Key - middle)).First().Key;
        }

        private static double Rms(IEnumerable<double> values)
        {
            return Math.Sqrt(values.Select(v => v * v).Average());
        }

        private static double NonZero(double value)
        {
            if (value == 0)
            {
                throw new InvalidOperationException("The waveform has no amplitude");
            }
            return value;
        }

        private double Level(double fraction)
        {
            return bottom + fraction * (top - bottom);
        }

        private double Time(double index)
        {
            return waveform.Preamble.XOrigin + index * waveform.Preamble.XIncrement;
        }

        /// <summary>
        /// The times, interpolated between points, where the waveform crosses a level upwards or downwards.
        /// </summary>
        private List<double> Crossings(double level, bool rising)
        {
            List<double> times = new List<double>();
            for (int i = 1; i < y.Length; i++)
            {
                if (rising ? y[i - 1] < level && y[i] >= level : y[i - 1] > level && y[i] <= level)
                {
                    times.Add(Time(i - 1 + (level - y[i - 1]) / (y[i] - y[i - 1])));
                }
            }
            return times;
        }

        /// <summary>
        /// The rising 50 % crossings, at least two: whole cycles lie between them.
        /// </summary>
        private List<double> Cycles()
        {
            List<double> rising = Crossings(Level(0.5), true);
            if (rising.Count < 2)
            {
                throw new InvalidOperationException("The waveform has no whole period");
            }
            return rising;
        }

        private double Period()
        {
            List<double> rising = Cycles();
            return (rising.Last() - rising.First()) / (rising.Count - 1);
        }

        /// <summary>
        /// The time of the first edge from 10 % to 90 % (rising) or from 90 % to 10 % (falling).
        /// </summary>
        private double Edge(bool rising)
        {
            double start = Crossings(Level(rising ? 0.1 : 0.9), rising).First();
            return Crossings(Level(rising ? 0.9 : 0.1), rising).First(t => t >= start) - start;
        }

        /// <summary>
        /// The width of the first positive (or negative) pulse, between 50 % crossings.
        /// </summary>
        private double Width(bool positive)
        {
            double start = Crossings(Level(0.5), positive).First();
            return Crossings(Level(0.5), !positive).First(t => t > start) - start;
        }

        /// <summary>
        /// The time from the reference's first rising 50 % crossing to this waveform's nearest one, within half a period.
        /// </summary>
        private double Delay(Waveform reference)
        {
            Measurement other = new Measurement("VTOP", reference, null);
            double delay = Crossings(Level(0.5), true).First() - other.Crossings(other.Level(0.5), true).First();
            double period = Period();
            return delay - period * Math.Round(delay / period);
        }
    }
}
