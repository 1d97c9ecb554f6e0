/*
 * Prints the driver's identity, initializes it in simulation mode, configures Channel1, then reads
 * one waveform and a frequency measurement from it and prints the frequency and the first 50
 * points. Any exception from these steps is caught and its message printed. Afterwards the driver
 * is closed only if it reached the initialized state, so a failure before Initialize skips Close.
 */
using Agilent.AgilentU2701A.Interop;
using System;

namespace Example1
{
	static class Module1
	{
		[STAThread]
		public static void Main()
		{
			AgilentU2701A agDrvr = new AgilentU2701AClass();
			double curFreq = 0.0;
			short iWaveform;

			try
			{
				Console.WriteLine("Identifier       : " + agDrvr.Identity.Identifier);
				Console.WriteLine("Revision         : " + agDrvr.Identity.Revision);
				Console.WriteLine("Description      : " + agDrvr.Identity.Description);

				//'Initialize Driver to simulate
				agDrvr.Initialize("USB0::2391::10520::MY00000B12::0::INSTR", true, true, "Simulate=true");

				Console.WriteLine("InstrumentModel  : " + agDrvr.Identity.InstrumentModel);
				Console.WriteLine("FirmwareRevision : " + agDrvr.Identity.InstrumentFirmwareRevision);
				Console.WriteLine("Serial#          : " + agDrvr.System.SerialNumber);

				//'Configure Channel
				agDrvr.Channels["Channel1"].Enabled = true;
				agDrvr.Channels["Channel1"].Offset = 0.0;
				agDrvr.Channels["Channel1"].Range = 8.0;

				agDrvr.Acquisition.TimePerRecord = 0.01;

				agDrvr.Acquisition.StartTime = 0.0;

				//'Query for the Frequency Measurement
				double initialX = 0.0;
				double sampleInterval = 0.0;
				// Because the buffer is passed by ref, the driver may replace this array.
				double[] theWaveform = new double[1251];
				IAgilentU2701AMeasurement agDrvrU2701AMeasure = agDrvr.Measurements["Channel1"];
				agDrvrU2701AMeasure.ReadWaveform(1000, ref theWaveform, ref initialX, ref sampleInterval);
				agDrvrU2701AMeasure.ReadWaveformMeasurement(AgilentU2701AMeasurementEnum.AgilentU2701AMeasurementEnumFrequency, 1000, ref curFreq);

				Console.WriteLine("Frequency -> " + curFreq.ToString());

				Console.WriteLine("Waveform Points:");

				// Only the first 50 entries of the waveform buffer are printed.
				for (iWaveform = 0; iWaveform < 50; iWaveform++)
				{
					Console.WriteLine(theWaveform[iWaveform]);
				}

				ReadInstrumentError(agDrvr);
			}
			catch (Exception ex)
			{
				Console.WriteLine("");
				Console.WriteLine("Exception Error:");
				Console.WriteLine("  " + ex.Message);
			}

			// The catch does not rethrow, so this check also runs after a failure.
			if (agDrvr.Initialized)
			{
				Console.WriteLine("");
				Console.WriteLine("Closing initialized driver...");
				agDrvr.Close();
			}

			Console.WriteLine("");
			Console.Write("Done - Press Enter to Exit ");
			Console.ReadLine();
		}

		/// <summary>
		/// Accepts the general IVI driver interface, so only its Utility error query is used here.
		/// </summary>
		public static void ReadInstrumentError(Ivi.Driver.Interop.IIviDriver agDrvr)
		{
			//'Read Instrument Errors until none remain
			int errNum = 999;
			string errMsg = null;

			Console.WriteLine("");
			while (errNum != 0)
			{
				//'Query Instrument for Next Error
				agDrvr.Utility.ErrorQuery(ref errNum, ref errMsg);

				//'Display Error Info
				Console.WriteLine("ErrorQuery       : {0}, {1}", errNum, errMsg);
			}
		}
	}
}
