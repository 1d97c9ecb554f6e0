using System;
using Agilent.SeriesU2xxx.Scope.Interfaces;

namespace Agilent.SeriesU2xxx.Scope.Generic
{
    /// <summary>
    /// The math channel: its settings are kept in the driver, its waveform is computed from two sources.
    /// </summary>
    public class MathChannel : Channel
    {
        private IChannel source1;
        private IChannel source2;
        private char operation;

        public MathChannel(Scope scope) : base(scope, 0)
        {
        }

        /// <summary>
        /// Sets the sources and the operator (+ - * /) of the math waveform: source1 operator source2.
        /// </summary>
        public void changeOperation(IChannel src1, IChannel src2, char op)
        {
            if ("+-*/".IndexOf(op) < 0)
            {
                throw new ArgumentException("Invalid math operation: " + op);
            }
            source1 = src1;
            source2 = src2;
            operation = op;
        }

        /// <summary>
        /// Computes the math waveform point by point from the sources' loaded waveforms.
        /// </summary>
        internal void Compute()
        {
            if (source1 == null)
            {
                return;
            }
            double[] a = source1.Waveform.Data, b = source2.Waveform.Data;
            double[] data = new double[Math.Min(a.Length, b.Length)];
            for (int i = 0; i < data.Length; i++)
            {
                switch (operation)
                {
                    case '+': data[i] = a[i] + b[i]; break;
                    case '-': data[i] = a[i] - b[i]; break;
                    case '*': data[i] = a[i] * b[i]; break;
                    default: data[i] = a[i] / b[i]; break;
                }
            }
            Waveform = new Waveform(data, source1.Waveform.Preamble.XIncrement, source1.Waveform.Preamble.XOrigin);
        }
    }
}
