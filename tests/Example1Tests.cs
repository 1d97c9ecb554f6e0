/*
 * Runs the Example1 program under mono as a child process, with CH1 fed a 2500 Hz, 1 V sine. It
 * collects everything the program prints and checks the identity lines, the measured frequency,
 * fifty waveform points, the error query and the closing message.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Example1, run under Mono as its users run it, on the simulated U2701A.
    /// </summary>
    public class Example1Tests
    {
        [Fact]
        public void EasyMeasurementPrintsTheInstrumentTheFrequencyAndTheWaveform()
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Example1.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["U2701A_CH1"] = "SINE,2500,1,0,0";
            using (Process example = Process.Start(start))
            {
                // Closing standard input first makes any console read in the example end at once
                // instead of waiting for a key.
                example.StandardInput.Close();
                // Reading all output before WaitForExit keeps the child from stalling on a full
                // output pipe.
                string output = example.StandardOutput.ReadToEnd();
                example.WaitForExit();

                Assert.Contains("InstrumentModel  : U2701A", output);
                Assert.Contains("FirmwareRevision : 2.21.0.9", output);
                Assert.Contains("Serial#          : MY00000B12", output);
                Assert.Equal(2500, double.Parse(Regex.Match(output, @"Frequency -> (\S+)").Groups[1].Value), 1.0);
                string[] lines = output.Split('\n').Select(line => line.Trim()).ToArray();
                int first = Array.IndexOf(lines, "Waveform Points:") + 1;
                // Here one period spans 40 points, which for a 400 µs period means 10 µs per
                // point. Each value is rounded to 1/32 V, one 8-bit code at 1 V a division, so
                // sin·32 is rounded before the division.
                Assert.Equal(Enumerable.Range(0, 50).Select(i => Math.Round(Math.Sin(2 * Math.PI * i / 40) * 32) / 32),
                    lines.Skip(first).Take(50).Select(double.Parse));
                Assert.Contains("ErrorQuery       : 0, No error", output);
                Assert.Contains("Closing initialized driver...", output);
            }
        }
    }
}
