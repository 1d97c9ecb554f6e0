using System;
using System.Globalization;

namespace Agilent.SeriesU2xxx.Scope.Generic
{
    /// <summary>
    /// The horizontal system, its settings under :TIMebase.
    /// </summary>
    public class TimeBase
    {
        public TimeBase(ScpiIO io)
        {
            TimePerDiv = new Parameter<double>(io, ":TIMebase:SCALe");
            Delay = new Parameter<double>(io, ":TIMebase:DELay");
        }

        public Parameter<double> TimePerDiv { get; private set; }

        public Parameter<double> Delay { get; private set; }

        public void setTimePerDiv(double timePerDiv)
        {
            TimePerDiv.Value = timePerDiv;
        }

        public void setDelay(double delay)
        {
            Delay.Value = delay;
        }
    }

    /// <summary>
    /// The acquisition system, under :ACQuire.
    /// </summary>
    public class Acquisition
    {
        private readonly ScpiIO io;

        public Acquisition(ScpiIO io)
        {
            this.io = io;
            Type = new Parameter<string>(io, ":ACQuire:TYPE");
            AverageCount = new Parameter<int>(io, ":ACQuire:COUNt");
        }

        public Parameter<string> Type { get; private set; }

        public Parameter<int> AverageCount { get; private set; }

        /// <summary>
        /// Samples per second, which follow from the record length and the time base.
        /// </summary>
        public double SampleRate
        {
            get { return double.Parse(io.Query(":ACQuire:SRATe?"), CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The record length.
        /// </summary>
        public int Points
        {
            get { return int.Parse(io.Query(":ACQuire:POINts?"), CultureInfo.InvariantCulture); }
        }

        public void setType(string type)
        {
            Type.Value = type;
        }
    }

    /// <summary>
    /// Interpolation, the trigger output and the LAN synchronization settings.
    /// </summary>
    public class Misc
    {
        public Misc(ScpiIO io)
        {
            Interpolation = new Parameter<bool>(io, ":ACQuire:INTerpolate");
            OutTriggerSource = new Parameter<string>(io, ":OUTPut:TRIGger:SOURce");
            ConfigSSI = new Parameter<string>(io, ":CONFigure:SSI");
            SystemCDES = new Parameter<int[]>(io, ":SYSTem:CDES");
        }

        public Parameter<bool> Interpolation { get; private set; }

        public Parameter<string> OutTriggerSource { get; private set; }

        public Parameter<string> ConfigSSI { get; private set; }

        /// <summary>
        /// The geographical address of the instrument for the LAN synchronization.
        /// </summary>
        public Parameter<int[]> SystemCDES { get; private set; }
    }

    /// <summary>
    /// The calibration and its date, time and label, under :CALibration.
    /// </summary>
    public class Calibration
    {
        private readonly ScpiIO io;

        public Calibration(ScpiIO io)
        {
            this.io = io;
        }

        /// <summary>
        /// The date of the last calibration, dd.mm.yy.
        /// </summary>
        public string Date
        {
            get { return io.Query(":CALibration:DATE?"); }
        }

        /// <summary>
        /// The time of the last calibration, hh:mm:ss.
        /// </summary>
        public string Time
        {
            get { return io.Query(":CALibration:TIME?"); }
        }

        /// <summary>
        /// The calibration label, d.dd.
        /// </summary>
        public string Label
        {
            get { return io.Query(":CALibration:LABel?"); }
        }

        public void calibrate()
        {
            io.Send(":CALibration:STARt");
        }
    }

    /// <summary>
    /// The instrument's system and status: errors, common commands and recall data.
    /// </summary>
    public class SYS
    {
        private readonly ScpiIO io;

        public SYS(ScpiIO io)
        {
            this.io = io;
        }

        /// <summary>
        /// The next error of the instrument's queue, such as -113,"Undefined header" or +0,"No error".
        /// </summary>
        public string error()
        {
            return io.Query(":SYSTem:ERRor?");
        }

        public int opc()
        {
            return int.Parse(io.Query("*OPC?"));
        }

        public void clear()
        {
            io.Send("*CLS");
        }

        public short readSTB()
        {
            return short.Parse(io.Query("*STB?"));
        }

        public int tst()
        {
            return int.Parse(io.Query("*TST?"));
        }

        /// <summary>
        /// Loads the whole recall block of a channel ("CHAN1" or "CHAN2"): header, samples and trailer.
        /// </summary>
        /// <returns>0, or -1 when it fails</returns>
        public int loadWaveformRecallData(ref byte[] data, string source, ref int length)
        {
            try
            {
                data = io.QueryBlock(":WAVeform:RECall? " + source);
                length = data.Length;
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
