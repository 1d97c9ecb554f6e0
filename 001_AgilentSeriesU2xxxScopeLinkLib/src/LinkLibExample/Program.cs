/*
 * Calls the link library in the order it needs: Initialize first, whose false result ends the run
 * before any other call, then the identity, waveform and measurement reads, and Close last.
 */
using System;
using Agilent.SeriesU2xxx.Scope.LinkLib;

namespace LinkLibExample
{
    /// <summary>
    /// Does LabVIEW's part, which creates AgilentU2701ALinkLib as a COM object: connects to the scope,
    /// prints its identity, channel 1's waveform and FREQUENCY, and closes.
    /// </summary>
    static class Program
    {
        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "USB0::2391::10520::MY00000B12::0::INSTR";
            AgilentU2701ALinkLib scope = new AgilentU2701ALinkLib();
            if (!scope.Initialize(address))
            {
                Console.WriteLine("Cannot connect to " + address);
                return;
            }
            Console.WriteLine("Identity  : " + scope.Identity(address));

            double[] waveform = new double[0];
            double xIncrement = 0, xOrigin = 0;
            // The array and the time scale come back through ref; on a false result nothing is
            // printed and the array stays empty.
            if (scope.GetMeasurementReadWaveform(ref waveform, 0, 5000, ref xIncrement, ref xOrigin))
            {
                Console.WriteLine("Waveform  : {0} points from {1} s every {2} s, first ten:", waveform.Length, xOrigin, xIncrement);
                // Prints at most ten points, fewer when the waveform is shorter.
                for (int i = 0; i < 10 && i < waveform.Length; i++)
                {
                    Console.WriteLine(waveform[i]);
                }
            }
            Console.WriteLine("Frequency : " + scope.GetMeasurementReadWaveformMeasurement("FREQUENCY", 0, 5000));
            scope.Close();
        }
    }
}
