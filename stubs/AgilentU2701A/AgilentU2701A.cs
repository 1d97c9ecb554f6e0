// Stand-in for the Agilent U2701A IVI-COM driver (Agilent.AgilentU2701A.Interop): only the members that
// Example1 calls, each done through the project's driver layer (Agilent.SeriesU2xxx.Scope.Generic.Scope)
// on the instrument at the resource address: the simulated U2701A here. The option string is not read.
using System;
using Agilent.SeriesU2xxx.Scope.Generic;
using Ivi.Driver.Interop;

namespace Agilent.AgilentU2701A.Interop
{
    /// <summary>
    /// The U2701A driver: an IVI driver with the U2701A's system, channels, acquisition and measurements.
    /// </summary>
    public interface AgilentU2701A : IIviDriver
    {
        AgilentU2701ASystem System { get; }

        AgilentU2701AChannels Channels { get; }

        AgilentU2701AAcquisition Acquisition { get; }

        AgilentU2701AMeasurements Measurements { get; }
    }

    /// <summary>
    /// The measurement functions (the one that Example1 uses).
    /// </summary>
    public enum AgilentU2701AMeasurementEnum
    {
        AgilentU2701AMeasurementEnumFrequency
    }

    /// <summary>
    /// The measurements of one channel, each on a new single acquisition.
    /// </summary>
    public interface IAgilentU2701AMeasurement
    {
        void ReadWaveform(int MaxTimeMilliseconds, ref double[] WaveformArray, ref double InitialX, ref double XIncrement);

        void ReadWaveformMeasurement(AgilentU2701AMeasurementEnum MeasFunction, int MaxTimeMilliseconds, ref double MeasurementValue);
    }

    /// <summary>
    /// The driver, created as the COM class.
    /// </summary>
    public class AgilentU2701AClass : AgilentU2701A, IIviDriverIdentity, IIviDriverUtility
    {
        private readonly Scope scope = new Scope();

        public AgilentU2701AClass()
        {
            System = new AgilentU2701ASystem(this);
            Channels = new AgilentU2701AChannels(scope);
            Acquisition = new AgilentU2701AAcquisition(scope);
            Measurements = new AgilentU2701AMeasurements(scope);
        }

        public IIviDriverIdentity Identity
        {
            get { return this; }
        }

        public IIviDriverUtility Utility
        {
            get { return this; }
        }

        public bool Initialized { get; private set; }

        public AgilentU2701ASystem System { get; private set; }

        public AgilentU2701AChannels Channels { get; private set; }

        public AgilentU2701AAcquisition Acquisition { get; private set; }

        public AgilentU2701AMeasurements Measurements { get; private set; }

        public string Identifier
        {
            get { return "AgilentU2701A"; }
        }

        public string Revision
        {
            get { return "1.0 (stand-in)"; }
        }

        public string Description
        {
            get { return "Stand-in for the IVI-COM driver of the Agilent U2701A USB oscilloscope"; }
        }

        public string InstrumentModel
        {
            get { return IdentityField(1); }
        }

        public string InstrumentFirmwareRevision
        {
            get { return IdentityField(3); }
        }

        /// <summary>
        /// A field of the instrument's *IDN? answer: maker, model, serial number, firmware revision.
        /// </summary>
        internal string IdentityField(int index)
        {
            return scope.Description.Split(',')[index];
        }

        /// <summary>
        /// IdQuery and OptionString are ignored in this stub; under the IVI standard a driver given
        /// a true IdQuery queries the instrument's identity and checks that it supports it, and the
        /// option string can set options such as simulation.
        /// </summary>
        public void Initialize(string ResourceName, bool IdQuery, bool Reset, string OptionString)
        {
            scope.DeviceAddress = ResourceName;
            scope.Connect();
            if (Reset)
            {
                scope.Reset();
            }
            Initialized = true;
        }

        public void Close()
        {
            scope.Disconnect();
            Initialized = false;
        }

        public void ErrorQuery(ref int ErrorCode, ref string ErrorMessage)
        {
            string error = scope.SYS.error();
            int comma = error.IndexOf(',');
            ErrorCode = int.Parse(error.Substring(0, comma));
            ErrorMessage = error.Substring(comma + 1).Trim('"');
        }

        /// <summary>
        /// The index of a channel name: Channel1 or Channel2.
        /// </summary>
        internal static int ChannelIndex(string name)
        {
            int index = Array.IndexOf(new string[] { "Channel1", "Channel2" }, name);
            if (index < 0)
            {
                throw new ArgumentException("Unknown channel name: " + name);
            }
            return index;
        }
    }

    public class AgilentU2701ASystem
    {
        private readonly AgilentU2701AClass driver;

        internal AgilentU2701ASystem(AgilentU2701AClass driver)
        {
            this.driver = driver;
        }

        public string SerialNumber
        {
            get { return driver.IdentityField(2); }
        }
    }

    public class AgilentU2701AChannels
    {
        private readonly Scope scope;

        internal AgilentU2701AChannels(Scope scope)
        {
            this.scope = scope;
        }

        public AgilentU2701AChannel this[string Name]
        {
            get { return new AgilentU2701AChannel(scope.Channels[AgilentU2701AClass.ChannelIndex(Name)]); }
        }
    }

    /// <summary>
    /// A channel's vertical settings: Range is the full scale of its 8 divisions.
    /// </summary>
    public class AgilentU2701AChannel
    {
        private readonly Channel channel;

        internal AgilentU2701AChannel(Channel channel)
        {
            this.channel = channel;
        }

        public bool Enabled
        {
            get
            {
                return channel.State;
            }
            set
            {
                if (value)
                {
                    channel.activate();
                }
                else
                {
                    channel.deactivate();
                }
            }
        }

        public double Offset
        {
            get { return channel.VOffset.Value; }
            set { channel.setVOffset(value); }
        }

        public double Range
        {
            get { return channel.VoltPerDiv.Value * 8; }
            set { channel.setVoltPerDiv(value / 8); }
        }
    }

    /// <summary>
    /// The horizontal settings: the time of the 10 divisions, and the time from the trigger to the first point.
    /// </summary>
    public class AgilentU2701AAcquisition
    {
        private readonly Scope scope;

        internal AgilentU2701AAcquisition(Scope scope)
        {
            this.scope = scope;
        }

        public double TimePerRecord
        {
            get { return scope.TimeBase.TimePerDiv.Value * 10; }
            set { scope.TimeBase.setTimePerDiv(value / 10); }
        }

        public double StartTime
        {
            get { return scope.TimeBase.Delay.Value - 5 * scope.TimeBase.TimePerDiv.Value; }
            set { scope.TimeBase.setDelay(value + 5 * scope.TimeBase.TimePerDiv.Value); }
        }
    }

    public class AgilentU2701AMeasurements
    {
        private readonly Scope scope;

        internal AgilentU2701AMeasurements(Scope scope)
        {
            this.scope = scope;
        }

        public IAgilentU2701AMeasurement this[string Name]
        {
            get { return new AgilentU2701AMeasurement(scope, AgilentU2701AClass.ChannelIndex(Name)); }
        }
    }

    internal class AgilentU2701AMeasurement : IAgilentU2701AMeasurement
    {
        private readonly Scope scope;
        private readonly int index;

        internal AgilentU2701AMeasurement(Scope scope, int index)
        {
            this.scope = scope;
            this.index = index;
        }

        public void ReadWaveform(int MaxTimeMilliseconds, ref double[] WaveformArray, ref double InitialX, ref double XIncrement)
        {
            Waveform waveform = Acquire(MaxTimeMilliseconds);
            WaveformArray = waveform.Data;
            InitialX = waveform.Preamble.XOrigin;
            XIncrement = waveform.Preamble.XIncrement;
        }

        public void ReadWaveformMeasurement(AgilentU2701AMeasurementEnum MeasFunction, int MaxTimeMilliseconds, ref double MeasurementValue)
        {
            Acquire(MaxTimeMilliseconds);
            string type = MeasFunction.ToString().Replace("AgilentU2701AMeasurementEnum", "").ToUpperInvariant();
            MeasurementValue = scope.Channels[index].getMeasurement(type).Value;
        }

        private Waveform Acquire(int maxTimeMilliseconds)
        {
            scope.Single();
            if (scope.loadWaveformSingle(maxTimeMilliseconds) != 0)
            {
                throw new TimeoutException("The acquisition did not complete in " + maxTimeMilliseconds + " ms");
            }
            return scope.Channels[index].Waveform;
        }
    }
}
