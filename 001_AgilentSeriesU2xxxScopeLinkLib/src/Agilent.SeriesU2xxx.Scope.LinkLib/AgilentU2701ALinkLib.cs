using System;
using Agilent.SeriesU2xxx.Scope.Generic;
using System.EnterpriseServices;
using System.Threading;
using System.Runtime.InteropServices;
using Agilent.SeriesU2xxx.Scope.Interfaces;

// suppress the warnings for members without XML comments
#pragma warning disable 1591
namespace Agilent.SeriesU2xxx.Scope.LinkLib
{
    /// <summary>
    /// This calss designed for Labview connectivity.
    /// </summary>
    [Guid("2BD6429A-09B8-42e8-A5F3-F9F30ECAC1A1")]
	[ClassInterface(ClassInterfaceType.None)]
	public class AgilentU2701ALinkLib: ServicedComponent, IAgilentU2701ALinkLib
	{
        /// <summary>
        /// Creates scope instance.
        /// </summary>
        private Generic.Scope AgSc = new Generic.Scope();
        /// <summary>
        /// COM clients find this class by the fixed Guid. With ClassInterfaceType.None they reach
        /// it only through the IAgilentU2701ALinkLib members, so changing the Guid or that
        /// interface breaks existing registrations. AgSc and every cached field below belong to one
        /// instance, and no method takes a lock.
        /// </summary>
        private double[,] OffsetLimit = new double[3,2]{{-5,5},{-5,5},{-5,5}};
        /// <summary>
        /// Cached enable state per channel index, read by GetChannelEnable instead of the scope.
        /// Entries 0 and 1 are refreshed by Reset, Preset and AutoSetup; entry 2 changes only
        /// through SetChannelEnable. Commands sent through SetRegister or
        /// SetConfigureServiceRequest do not touch it.
        /// </summary>
        private bool[] ChannelEnabled = new bool[3];
        /// <summary>
        /// Set by every call that starts a single acquisition; nothing in this class sets it back
        /// to false. Once it is true, SetAcquisitionTimePerRecord loads a waveform after every
        /// timebase change.
        /// </summary>
        private bool SingleReset;
        /// <summary>
        /// Cached upper width bound in seconds. SetTriggerWidthCondition re-applies it when the
        /// qualifier becomes RANGE or OUTRANGE. It must stay greater than or equal to
        /// TriggerWidthLowerValue, or that re-apply throws.
        /// </summary>
        private double TriggerWidthHigherValue = 9;
        /// <summary>
        /// Cached lower width bound in seconds. With the upper default of 9 s, the initial window
        /// runs from 8E-9 s to 9 s.
        /// </summary>
        private double TriggerWidthLowerValue = 8E-9;
        /// <summary>
        /// WIDTH has no mode of its own on the scope: it is written as GLITCH, and this flag alone
        /// tells GetTriggerType to report WIDTH. It lives only in this instance, and Reset and
        /// Preset do not clear it.
        /// </summary>
        private bool TriggerWidthGlitchTF = false; //to indicate whether TriggerType is Glitch or Width
        /// <summary>
        /// Last glitch limit in seconds, initially 1.6E-8 s. SetTriggerGlitchCondition writes it
        /// into whichever limit register the new qualifier selects. While the qualifier is RANGE or
        /// OUTRANGE, this field is the only place the limit is kept.
        /// </summary>
        private double TriggerGlitchGreaterLessThanValue = 1.6E-8;

        //***************************************************************

        /// <summary>
        /// function initaiize the scope.
        /// </summary>
        /// <param name="VisaAddress">VISA Address of the Scope
        /// <returns>error</returns>
        public bool Initialize(string VisaAddress)
        {
            try
            {
                // The address must be set before Connect. Any exception, including one from a bad
                // address, becomes false and its detail is discarded.
                AgSc.DeviceAddress = VisaAddress;
                AgSc.Connect();
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// function return the scope name.
        /// </summary>
        /// <param name="VisaAddress"></param>
        /// <returns>Scope Name</returns>
        public string Identity(string VisaAddress)
        {
            try
            {
                // On any failure the literal "Error" is returned instead of an exception.
                return AgSc.Description.ToString();
            }
            catch (Exception e)
            {
                return "Error";
            }
        }

        /// <summary>
        /// Function to reset the scope to the factory configuration.
        /// </summary>
        /// <returns></returns>
        public bool Reset()
        {
            try
            {
                AgSc.Reset();
                // After the scope reset, index 0 is switched on explicitly and recorded as
                // enabled, while index 1 is read back from the scope. The math flag and
                // OffsetLimit keep their old values.
                AgSc.Channels[0].activate();
                ChannelEnabled[0] = true;
                ChannelEnabled[1] = AgSc.Channels[1].State;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }

        }

        /// <summary>
        /// Function to Disconnect the scope.
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            try
            {
                AgSc.Disconnect();
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Function to set the coupling for specified input channel.
        /// </summary>
        /// <param name="Channel">Specified channel
        /// 0 - CHANNEL1
        /// 1 - CHANNEL2
        /// 2 - MATH</param>
        /// <param name="Coupling">DC - DC Coupling to the specified channel
        /// AC - AC Coupling to the specified channel</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetChannelCoupling(string Coupling, int Channel)
        {
            try
            {
                // The match is case-sensitive, so only upper-case AC or DC is accepted; the
                // readback is upper-cased before comparing.
                if (Coupling == "AC" | Coupling == "DC")
                {
                    if (Channel == 0 | Channel == 1 | Channel == 2)
                    {
                        if (Channel == 2)
                        {
                            // Math coupling is written and read through Value, the physical
                            // channels through ValueHW.
                            AgSc.MathChannel.Coupling.Value = Coupling;
                            if (AgSc.MathChannel.Coupling.Value.ToUpper() == Coupling)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            AgSc.Channels[Channel].Coupling.ValueHW = Coupling;
                            if (AgSc.Channels[Channel].Coupling.ValueHW.ToUpper() == Coupling)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                        throw new Exception("COM Services:Invalid Channel");
                }
                else
                    throw new Exception("COM Services:Invalid Coupling");
            }
            catch (Exception e)
            {
                // Every exception is rethrown with "COM Services:" in front. The invalid channel
                // and coupling messages above already carry that prefix, so they arrive with it
                // twice.
                throw new Exception("COM Services:" + e.Message);
            }
        }
        
        /// <summary>
        /// Function to get the coupling for specified input channel.
        /// </summary>
        /// <param name="Channel">Specified channel
        /// 0 - CHANNEL1
        /// 1 - CHANNEL2
        /// 2 - MATH</param>
        /// <returns>string
        /// AC - AC Coupling to the specified channel
        /// DC - DC Coupling to the specified channel</returns>
        public string GetChannelCoupling(int Channel)
        {
            try
            {
                string Coupling = "";
                // An invalid channel returns null here instead of throwing, unlike the setter.
                if (Channel == 0 | Channel == 1 | Channel == 2)
                {
                    if (Channel == 2)
                    {
                        Coupling = AgSc.MathChannel.Coupling.Value.ToUpper();
                    }
                    else
                    {
                        Coupling = AgSc.Channels[Channel].Coupling.ValueHW.ToUpper();
                    }
                    // Any reply other than AC or DC also gives null.
                    if (Coupling == "AC" | Coupling == "DC")
                    {
                        return Coupling;
                    }
                    else
                    {
                        return null;
                    }
                }
                    
                else
                    return null;
            }
            catch (Exception e)
            {
                throw new Exception("COM Services:" + e.Message);
            }
        }

        /// <summary>
        /// Funtion to Enable or Disable the specifie Channel.
        /// </summary>
        /// <param name="Channel">Specified channel
        /// 0 - CHANNEL1
        /// 1 - CHANNEL2
        /// 2 - MATH</param>
        /// <param name="Enable">True - Enable
        /// False - Disable</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetChannelEnable(int Channel, bool Enable)
        {
            try
            {
                if (Channel == 0 | Channel == 1 | Channel == 2)
                {
                    if (Enable == true)
                    {
                        if (Channel == 2)
                        {
                            AgSc.MathChannel.activate();
                            // Success is judged by the State readback. The cached flag changes
                            // only when the readback agrees, so on false the cache keeps its old
                            // value.
                            if (AgSc.MathChannel.State == Enable)
                            {
                                ChannelEnabled[Channel] = true;
                                // Enabling math always resets its operation to index 0 plus index
                                // 1, not reversed, replacing any earlier operation. If that call
                                // throws, the cached flag is already true.
                                MathFunctionOperation("ADD", false);
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            AgSc.Channels[Channel].activate();
                            if (AgSc.Channels[Channel].State == Enable)
                            {
                                ChannelEnabled[Channel] = true;
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        if (Channel == 2)
                        {
                            AgSc.MathChannel.deactivate();
                            if (AgSc.MathChannel.State == false)
                            {
                                ChannelEnabled[Channel] = false;
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            AgSc.Channels[Channel].deactivate();
                            if (AgSc.Channels[Channel].State == false)
                            {
                                ChannelEnabled[Channel] = false;
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    throw new Exception("COM Services:Invalid Channel");
                }
            }
            catch (Exception e)
            {
                throw new Exception("COM Services:" + e.Message);
            }

        }

        /// <summary>
        /// Funtion to check whether input channel Enabled or Disabled
        /// </summary>
        /// <param name="Channel">Specified channel
        /// 0 - CHANNEL1
        /// 1 - CHANNEL2
        /// 2 - MATH</param>
        /// <returns>bool
        /// 1 - Enbaled
        /// 0 - Disabled</returns>
        public int GetChannelEnable(int Channel)
        {
            try
            {
                if (Channel == 0 | Channel == 1 | Channel == 2)
                {
                    // Reports the cached flag, not a fresh read from the scope.
                    return ChannelEnabled[Channel] ? 1 : 0;
                }
                else
                {
                    // An out-of-range channel returns 3, distinct from the 0 and 1 answers,
                    // instead of throwing.
                    return 3;
                }
            }
            catch (Exception e)
            {
                throw new Exception("COM Services:" + e.Message);
            }
        }

        /// <summary>
        /// Function to set Probe Attenuation ratio.
        /// </summary>
        /// <param name="PAttenuation">1 - 1X Attenuation
        /// 10 - 10X Attenuation</param>
        /// <param name="channel">Specified channel
        /// 0 - CHANNEL1
        /// 1 - CHANNEL2
        /// 2 - MATH</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetProbeAttenuation(int PAttenuation, int Channel)
        {
            try
            {
                if (Channel == 0 | Channel == 1 | Channel == 2)
                {
                    if (Channel == 2)
                    {
                        // No range check on the factor here; success means the scope reports the
                        // same integer back. SetRange reads this factor when checking its window.
                        AgSc.MathChannel.Probe.Value = PAttenuation;
                        if (AgSc.MathChannel.Probe.Value == PAttenuation)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        AgSc.Channels[Channel].Probe.Value = PAttenuation;
                        if (AgSc.Channels[Channel].Probe.Value == PAttenuation)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    throw new Exception("COM Services:Invalid Channel");
                }
            }
            catch (Exception e)
            {
                throw new Exception("COM Services:" + e.Message);
            }

        }

        /// <summary>
        /// Function to get Probe Attenuation ratio.
        /// </summary>
        /// <param name="Channel">Specified channel
        /// 0 - CHANNEL1
        /// 1 - CHANNEL2
        /// 2 - MATH</param>
        /// <returns>Integer - 1X/10X probe</returns>
        public int GetProbeAttenuation(int Channel)
        {
            try
            {
                if (Channel == 0 | Channel == 1 | Channel == 2)
                {
                    if (Channel == 2)
                    {
                        return AgSc.MathChannel.Probe.Value;
                    }
                    else
                    {
                        return AgSc.Channels[Channel].Probe.Value;
                    }
                }
                else
                {
                    // An invalid channel returns -9999 instead of throwing.
                    return -9999;
                }

            }
            catch (Exception e)
            {
                throw new Exception("COM Services:" + e.Message);
            }
        }

        /// <summary>
        /// Function to set Vertical Range for specified input channel.
        /// </summary>
        /// <param name="Channel">Specified channel
        /// 0 - CHANNEL1
        /// 1 - CHANNEL2
        /// 2 - MATH</param>
        /// <param name="Range">Range can take any value.
        /// Function round-off the value to the nearest possible value.</param>
        /// <returns>True - Success
        /// False - Fail</returns>
        public bool SetRange(int Channel, double Range)
        {
            try
            {
                if (Channel == 0 | Channel == 1 | Channel == 2)
                {
                    // Range is the full vertical span over eight divisions, matching GetRange,
                    // which multiplies by 8. Example: a Range of 4 V gives 0.5 V/div.
                    double VoltPerDiv = Range/8;
                    double[] VoltPerDivisionList = AgSc.VoltPerDivisionList;
                    int array_length = VoltPerDivisionList.Length;
                    double VoltPerDivide = 0;
                    // Rounds to ten decimal places by formatting and parsing back; this pattern
                    // recurs throughout the class. Example: 0.0123456789012 becomes 0.0123456789.
                    // The format pads the integer part to at least five digits but never cuts
                    // longer ones. Both steps use the current culture, so the round trip stays
                    // consistent.
                    VoltPerDiv = Convert.ToDouble(VoltPerDiv.ToString("00000.0000000000"));
                    if (Channel == 2)
                    {
                        int Probe = AgSc.MathChannel.Probe.Value;
                        // The accepted window is the driver's volts-per-division list scaled by
                        // the probe factor. Element 0 is taken as the smallest entry and the last
                        // element as the largest. Example: with a probe factor of 10, both bounds
                        // are ten times the list values. Set the probe before the range, because
                        // this check reads the probe from the scope.
                        if (VoltPerDiv >= VoltPerDivisionList[0] * Probe && VoltPerDiv <= VoltPerDivisionList[array_length - 1] * Probe)
                        {
                            AgSc.MathChannel.setVoltPerDiv(VoltPerDiv);
                            // The offset window is kept at plus or minus four divisions, half the
                            // vertical span on each side. Example: 0.5 V/div allows -2 V to 2 V.
                            // For math the requested value is used, because no readback is taken
                            // on this branch.
                            OffsetLimit[Channel, 1] = VoltPerDiv * 4;
                            OffsetLimit[Channel, 0] = VoltPerDiv * -4;
                            return true;

                        }
                        else
                        {
                            // Out of the window: returns false and leaves both the scope and
                            // OffsetLimit unchanged.
                            return false;
                        }
                    }
                    else
                    {
                        int Probe = AgSc.Channels[Channel].Probe.Value;
                        if (VoltPerDiv >= VoltPerDivisionList[0] * Probe && VoltPerDiv <= VoltPerDivisionList[array_length - 1] * Probe)
                        {
                            AgSc.Channels[Channel].setVoltPerDiv(VoltPerDiv);
                            // For a physical channel the window is computed from the value the
                            // scope reports back. Any snapping the scope applies to the request
                            // therefore carries into SetChannelOffset's limits.
                            VoltPerDivide = AgSc.Channels[Channel].VoltPerDiv.Value;
                            OffsetLimit[Channel, 1] = VoltPerDivide * 4;
                            OffsetLimit[Channel, 0] = VoltPerDivide * -4;
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }

                }
                else
                {
                    throw new Exception("COM Service:Invalid Channel");
                }

            }
            catch (Exception e)
            {
                throw new Exception("COM Services:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get Vertical Range for specified input channel.
        /// </summary>
        /// <param name="Channel">Specified channel
        /// 0 - CHANNEL1
        /// 1 - CHANNEL2
        /// 2 - MATH</param>
        /// <returns>double
        /// Vertical Range in Volt</returns>
        public double GetRange(int Channel)
        {
            try
            {
                if (Channel == 0 | Channel == 1 | Channel == 2)
                {
                    double range = 0;
                    if (Channel == 2)
                    {
                        range = AgSc.MathChannel.VoltPerDiv.Value;
                        // A zero volts-per-division reading is reported as -9999.99 rather than a
                        // range of 0.
                        if (range != 0)
                        {
                            // Example: 0.5 V/div gives 4 V.
                            range *= 8;
                            return range;
                        }
                        else
                            return -9999.99;
                    }
                    else
                    {
                        range = AgSc.Channels[Channel].VoltPerDiv.Value;
                        if (range != 0)
                        {
                            range *= 8;
                            return range;
                        }
                        else
                            return -9999.99;
                    }
                }
                else
                {
                    throw new Exception("COM Services:Invalid Channel");
                }
            }
            catch (Exception e)
            {
                throw new Exception("COM Services:" + e.Message);
            }

        }
 
        /// <summary>
        /// Function to select whether the sweep mode for the trigger system is triggered.
        /// </summary>
        /// <param name="Continuous">AUTO - Free run mode. The trigger is forced if an edge is not found 
        /// at Level within 50 ms.
        /// NORMAL - Trigger mode. The scope does not aquire a waveform until A) the triggering requirements are met and B) a trigger occurs. 
        /// When no trigger is present, the scope will not acquire a waveform and the presentation of the waveforms on the display will not be updated.
        /// SINGLE - Acquires a single waveform, then immediately stops (changes RUN/STOP to the STOP state).
        /// </param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerContinuous(string Sweep)
        {
            try
            {
                // Only AUTO and NORMAL are accepted, in upper case; anything else returns false
                // without a scope write.
                if (Sweep == "AUTO" | Sweep == "NORMAL")
                {
                    AgSc.Trigger.Sweep.ValueHW = Sweep;
                    // The readback is compared without upper-casing, so the scope has to echo the
                    // exact string.
                    if (AgSc.Trigger.Sweep.ValueHW == Sweep)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                // Every exception becomes false here.
                return false;
            }

        }

        /// <summary>
        /// Function to get whether the sweep mode for the trigger system is triggered.
        /// </summary>
        /// <returns>AUTO - Free run mode. The trigger is forced if an edge is not found 
        /// at Level within 50 ms.
        /// NORMAL - Trigger mode. The scope does not aquire a waveform until A) the triggering requirements is met and B) a trigger occurs. 
        /// When no trigger is present, the scope will not acquire a waveform and the presentation of the waveforms on the display will not be updated.
        /// SINGLE - Acquires a single waveform, then immediately stops (changes RUN/STOP to the STOP state).
        /// </returns>
        public string GetTriggerContinuous()
        {
            try
            {
                return AgSc.Trigger.Sweep.ValueHW.ToUpper();
            }
            catch (Exception e)
            {
                return null;
            }
        }
        
        /// <summary>
        /// Function to set the input coupling for the trigger source for the Edge trigger conditions.
        /// </summary>
        /// <param name="Coupling">AC - AC Coupling to the trigger channel
        /// DC - AC Coupling to the trigger channel
        /// LFReject - Low Frequency Reject
        /// HFReject - High Frequency Reject</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerCoupling(string Coupling)
        {
            try
            {
                // The short names LFR and HFR are the accepted forms. The scope reports LFREJECT
                // and HFREJECT, which are mapped back before comparing.
                if (Coupling == "AC" | Coupling == "DC" | Coupling == "LFR" | Coupling == "HFR")
                {
                    AgSc.Trigger.setCoupling(Coupling);
                    string Coup = AgSc.Trigger.Coupling.ValueHW.ToUpper();
                    if (Coup == "LFREJECT") Coup = "LFR";
                    if (Coup == "HFREJECT") Coup = "HFR";
                    if (Coup == Coupling)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                    throw new Exception("COM Service:Invalid Coupling");
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get the input coupling for the trigger source for the Edge trigger conditions.
        /// </summary>
        /// <returns>AC - AC Coupling to the trigger channel
        /// DC - DC Coupling to the trigger channel
        /// LFReject - Low Frequency Reject
        /// HFReject - High Frequency Reject</returns>
        public string GetTriggerCoupling()
        {
            try
            {
                // Uses the same mapping as the setter, so both methods speak the same names.
                string Coup = AgSc.Trigger.Coupling.ValueHW.ToUpper();
                if (Coup == "LFREJECT") Coup = "LFR";
                if (Coup == "HFREJECT") Coup = "HFR";
                return Coup;
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to set trigger holdoff time.
        /// </summary>
        /// <param name="Holdoff">Holdoff value in seconds.
        /// It has to be greater than or equal to zero</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerHoldoff(double Holdoff)
        {
            try
            {
                // Zero is accepted; a negative holdoff throws and reaches the caller with the
                // prefix.
                if (Holdoff >= 0)
                {
                    double HoldoffSetValue = Convert.ToDouble(Holdoff.ToString("00000.0000000000"));
                    // The unrounded value is sent, while success compares both sides at ten
                    // decimal places. A difference below 1E-10 s still counts as success.
                    AgSc.Trigger.setHoldOff(Holdoff);
                    if (AgSc.Trigger.HoldOff.ValueHW.ToString("00000.0000000000") == HoldoffSetValue.ToString("00000.0000000000"))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                    throw new Exception("COM Service:Invalid Holdoff value");
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to Get the trigger holdoff.
        /// </summary>
        /// <returns>HoldOff value in seconds.</returns>
        public double GetTriggerHoldoff()
        {
            try
            {
                return AgSc.Trigger.HoldOff.ValueHW;
            }
            catch (Exception e)
            {
                return -9999.99;
            }
        }

        /// <summary>
        /// Function to set level for the trigger system.
        /// </summary>
        /// <param name="Level">The Level values are confined to the voltages being digitized 
        /// by the scope and specified using the range.</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerLevel(double Level)
        {
            try
            {
                double MaxRange = 0, MinRange = 0;
                // The allowed level depends on the current trigger source, so change the source
                // before the level.
                string TriggerSource = GetTriggerSource();
                int TriggerSourceI;
                if (TriggerSource == "CHANNEL1")
                {
                    TriggerSourceI = 0;
                }
                else if (TriggerSource == "CHANNEL2")
                {
                    TriggerSourceI = 1;
                }
                else
                {
                    // Any source other than the two channels, such as EXT, maps to 3, which
                    // selects the fixed window below.
                    TriggerSourceI = 3;
                }
                if (TriggerSourceI == 0 | TriggerSourceI == 1)
                {
                    // For a channel source the level must lie inside that channel's current
                    // vertical range, inclusive. Changing the range afterwards can leave the level
                    // outside it.
                    MaxRange = AgSc.Channels[TriggerSourceI].VerticalRangeMax;
                    MinRange = AgSc.Channels[TriggerSourceI].VerticalRangeMin;
                    Level = Convert.ToDouble(Level.ToString("00000.0000000000"));
                    if (Level >= MinRange && Level <= MaxRange)
                    {
                        AgSc.Trigger.setLevel(Level);
                        // True only means the level was sent; no readback is compared on this
                        // path.
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    Level = Convert.ToDouble(Level.ToString("00000.0000000000"));
                    // Non-channel sources use a fixed inclusive window of -8 V to 8 V.
                    if (Level <= 8 && Level >= -8)
                    {
                        AgSc.Trigger.setLevel(Level);
                        double LV = AgSc.Trigger.Level.ValueHW;
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get level for the trigger system.
        /// </summary>
        /// <returns>level value.
        /// Value returns within in 1e-9 resolution.</returns>
        public double GetTriggerLevel()
        {
            try
            {
                string TriggerSource = GetTriggerSource();
                int TriggerSourceI;
                if (TriggerSource == "CHANNEL1")
                {
                    TriggerSourceI = 0;
                }
                else if (TriggerSource == "CHANNEL2")
                {
                    TriggerSourceI = 1;
                }
                else
                {
                    TriggerSourceI = 3;
                }

                if (TriggerSourceI == 0 | TriggerSourceI == 1)
                {
                    // Channel sources are read through the explicit double conversion of Level,
                    // other sources through ValueHW. Both are rounded to ten decimal places.
                    double TriggerLevel = (double)AgSc.Trigger.Level;
                    TriggerLevel = Convert.ToDouble(TriggerLevel.ToString("00000.0000000000"));
                    return TriggerLevel;
                }
                else
                {
                    return Convert.ToDouble(AgSc.Trigger.Level.ValueHW.ToString("00000.0000000000"));
                }
            }
            catch (Exception e)
            {
                // Any failure gives -9999.99, including an exception from GetTriggerSource,
                // because that call is inside the try.
                return -9999.99;
            }
        }

        /// <summary>
        /// Function to select the trigger source.
        /// </summary>
        /// <param name="Source">
        /// CHANnel1 - X trigger source.
        /// CHANnel2 - X trigger source.
        /// EXT - External trigge source
        /// TER - TERMinal trigger source. ie LAN TRIG IN</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerSource(string Source)
        {
            try
            {
                // Accepted inputs are CHANNEL1, CHANNEL2 and EXT, case-sensitive. The scope
                // answers CHAN1 or CHAN2, which are mapped back before comparing.
                if (Source == "CHANNEL1" | Source == "CHANNEL2" | Source == "EXT")
                {
                    AgSc.Trigger.setSource(Source);
                    string SVal = AgSc.Trigger.Source.Value.ToUpper();
                    if (SVal == "CHAN1")
                        SVal = "CHANNEL1";
                    if (SVal == "CHAN2")
                        SVal = "CHANNEL2";
                    if (SVal == Source)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    throw new Exception("COM Service:Invalid Sources");
                }
                    
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get the trigger source.
        /// </summary>
        /// <returns>
        /// CHANNEL1 - X trigger source.
        /// CHANNEL2 - X trigger source.
        /// ExT* - External trigge source
        /// Terminal - TERMinal trigger source. ie LANxi TRIG IN
        /// </returns>
        public string GetTriggerSource()
        {
            try
            {
                // SetTriggerLevel and GetTriggerLevel rely on the exact strings CHANNEL1 and
                // CHANNEL2 produced here. Any other reply is returned upper-cased as received.
                string tsource = AgSc.Trigger.Source.Value.ToUpper();
                if (tsource == "CHAN1")
                    tsource = "CHANNEL1";
                if (tsource == "CHAN2")
                    tsource = "CHANNEL2";
                return tsource;
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function the select the type of waveform that will cause the trigger system to initiate a scope waveform sweep
        /// </summary>
        /// <param name="Type">EDGE - Edge trigger occurs on specific edge (the slope) and the specified level
        /// EGGLitch - Edge Glitch occurs when input passes through specification level and width exceeds/lesser than specified value
        /// TV - Video TV trigger occurs on standard video signals.
        /// WIDTH - Width Glitch option is available in the Firmware Rev 2.21.0.9, occurs when a negative or positive glitch in the input signal does not meet specified value.
        /// </param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerType(string Type)
		{
            try
            {
                if (Type == "EDGE" | Type == "GLITCH" | Type == "TV" | Type == "WIDTH")
                {
                    // WIDTH is written to the scope as GLITCH; the flag records which of the two
                    // the caller asked for.
                    if (Type == "WIDTH")
                    {
                        AgSc.Trigger.setMode("GLITCH");
                        TriggerWidthGlitchTF = true;
                    }
                    else
                    {
                        AgSc.Trigger.setMode(Type);
                        TriggerWidthGlitchTF = false;
                    }
                    string TMode = AgSc.Trigger.Mode.ValueHW.ToUpper();
                    // The scope may reply with the short form GLIT.
                    if (TMode == "GLIT") TMode = "GLITCH";
                    // The flag is already updated at this point, so it changes even when this
                    // method returns false. For WIDTH, success only needs the scope to be in
                    // GLITCH.
                    if (TriggerWidthGlitchTF)
                    {
                        if (TMode == "GLITCH")
                        {
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                    {
                        if (TMode == Type)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    throw new Exception("COM Service:Invalid Type");
                }                    
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
		}

        /// <summary>
        /// Function to get the waveform type that triggers the scope.
        /// </summary>
        /// <returns>EDGE - Edge trigger occurs on specific edge (the slope) and the specified level
        /// GLITCH - Glitch occurs when input passes through specification level and the width exceeds/lesser than specified value
        /// TV - Video TV trigger occurs on standard video signals.
        /// WIDTH - Width Glitch occurs when a negative or positive glitch in the input signal does not meet specified value.
        /// </returns>
        public string GetTriggerType()
        {
            try
            {
                string TMode = AgSc.Trigger.Mode.ValueHW.ToUpper();
                if (TMode == "GLIT") TMode = "GLITCH";
                // GLITCH is reported as WIDTH only when the last SetTriggerType on this instance
                // asked for WIDTH.
                if (TriggerWidthGlitchTF && TMode == "GLITCH") TMode = "WIDTH";
                return TMode;
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to set the edge direction for the selected trigger source.
        /// </summary>
        /// <param name="Slope">POSitive,NEGative,EITHer, and ALTernate.
        /// </param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerEdgeSlope(string Slope)
        {
            try
            {
                // The long upper-case names are sent.
                if (Slope == "POSITIVE" | Slope == "NEGATIVE" | Slope == "EITHER" | Slope == "ALTERNATE")
                {
                    AgSc.Trigger.Slope.ValueHW = Slope;
                    // The scope may reply with the short forms POS, NEG, EITH or ALT, mapped back
                    // here.
                    string smode = AgSc.Trigger.Slope.ValueHW.ToUpper();
                    if (smode == "POS") smode = "POSITIVE";
                    if (smode == "NEG") smode = "NEGATIVE";
                    if (smode == "EITH") smode = "EITHER";
                    if (smode == "ALT") smode = "ALTERNATE";
                    if (smode == Slope)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    throw new Exception("COM Service:Invalid Slope");
                }
                    
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get the Edge trigger slope.
        /// </summary>
        /// <returns>POSitive,NEGative,EITHer, and ALTernate.</returns>
        public string GetTriggerEdgeSlope()
        {
            try
            {
                string smode = AgSc.Trigger.Slope.ValueHW.ToUpper();
                if (smode == "POS") smode = "POSITIVE";
                if (smode == "NEG") smode = "NEGATIVE";
                if (smode == "EITH") smode = "EITHER";
                if (smode == "ALT") smode = "ALTERNATE";
                return smode;
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to set the condition under which the trigger occurs for the Glitch trigger mode.
        /// </summary>
        /// <param name="Condition">LESSthan,GREATerthan</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerGlitchCondition(string Condition)
        {
            try
            {
                // Only the two glitch qualifiers are accepted here; range qualifiers are set
                // through SetTriggerWidthCondition.
                if (Condition == "GREATERTHAN" | Condition == "LESSTHAN")
                {
                    AgSc.Trigger.setGlitch_Qualifier(Condition);
                    string gcond = AgSc.Trigger.Glitch_Qualifier.ValueHW.ToUpper();
                    // Short and long replies are both accepted. RANG and OUTRANG map to
                    // WIDTH_RANGE and WIDTH_OUTRANGE, which differ from the RANGE and OUTRANGE
                    // names GetTriggerWidthCondition uses. Any other reply maps to "ERROR".
                    if (gcond == "LESS" || gcond == "LESSTHAN")
                        gcond = "LESSTHAN";
                    else if (gcond == "GRE" || gcond == "GREATERTHAN")
                        gcond = "GREATERTHAN";
                    else if (gcond == "RANG" || gcond == "RANGE")
                        gcond = "WIDTH_RANGE";
                    else if (gcond == "OUTRANG" || gcond == "OUTRANGE")
                        gcond = "WIDTH_OUTRANGE";
                    else
                        gcond = "ERROR";
                    if (gcond == Condition)
                    {
                        // GREATERTHAN and LESSTHAN keep their limits in separate registers, so the
                        // cached limit is written into the one now selected. Its result is
                        // ignored: the condition counts as set even if the limit write fails.
                        SetTriggerGlitchWidth(TriggerGlitchGreaterLessThanValue);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                    throw new Exception("COM Service:Invalid Condition");
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get the condition under which the trigger occurs for the GLTG trigger mode.
        /// </summary>
        /// <returns>LESSthan,GREATerthan</returns>
        public string GetTriggerGlitchCondition()
        {
            try
            {
                string gcond = AgSc.Trigger.Glitch_Qualifier.ValueHW.ToUpper();
                    if (gcond == "LESS" || gcond == "LESSTHAN")
                        gcond = "LESSTHAN";
                    else if (gcond == "GRE" || gcond == "GREATERTHAN")
                        gcond = "GREATERTHAN";
                    else if (gcond == "RANG" || gcond == "RANGE")
                        gcond = "WIDTH_RANGE";
                    else if (gcond == "OUTRANG" || gcond == "OUTRANGE")
                        gcond = "WIDTH_OUTRANGE";
                    else
                        gcond = "ERROR";
                    return gcond;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Function to sets whether the glitch occurs on a positive or negative pulse for the selected glitch source.
        /// </summary>
        /// <param name="Polarity">POSitive,NEGative</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerGlitchPolarity(string Polarity)
        {
            try
            {
                if (Polarity == "POSITIVE" | Polarity == "NEGATIVE")
                {
                    AgSc.Trigger.setGlitch_Polarity(Polarity);
                    // The short replies POS and NEG are mapped to the long names before comparing.
                    string gpol = AgSc.Trigger.Glitch_Polarity.ValueHW.ToUpper();
                    if (gpol == "POS") gpol = "POSITIVE";
                    if (gpol == "NEG") gpol = "NEGATIVE";
                    if (gpol == Polarity)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                    throw new Exception("COM Service:Invalid Polarity");
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to gets whether the glitch occurs on a positive or negative pulse for the selected glitch source.
        /// </summary>
        /// <returns>POSitive,NEGative</returns>
        public string GetTriggerGlitchPolarity()
        {
            try
            {
                string gpol = AgSc.Trigger.Glitch_Polarity.ValueHW.ToUpper();
                if (gpol == "POS") gpol = "POSITIVE";
                if (gpol == "NEG") gpol = "NEGATIVE";
                return gpol;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Function to set the video trigger event.
        /// </summary>
        /// <param name="Event">FIE1 - Field 1
        /// FIE2 - Field 2
        /// AFI - All Field
        /// ALIN - All Horizontal Line
        /// LFI1 - Line Field 1. 
        /// LFI2 - Line Field 2.
        /// </param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerTvEvent(string Event)
        {
            try
            {
                // Only the short codes are accepted, case-sensitive.
                if (Event == "FIE1" | Event == "FIE2" | Event == "AFI" | Event == "ALIN" | Event == "LFI1" | Event == "LFI2")
                {
                    AgSc.Trigger.setTV_Mode(Event);
                    string event_s = AgSc.Trigger.TV_Mode.ValueHW.ToUpper();
                    // The scope may echo either the long names or the short codes. Any other reply
                    // returns false.
                    if (event_s == "FIELD1" || event_s == "FIE1")
                        event_s = "FIE1";
                    else if (event_s == "FIELD2" || event_s == "FIE2")
                        event_s = "FIE2";
                    else if (event_s == "AFIELDS" || event_s == "AFI")
                        event_s = "AFI";
                    else if (event_s == "ALINES" || event_s == "ALIN")
                        event_s = "ALIN";
                    else if (event_s == "FIELD1LINENUMBER" || event_s == "LFI1")
                        event_s = "LFI1";
                    else if (event_s == "FIELD2LINENUMBER" || event_s == "LFI2")
                        event_s = "LFI2";
                    else
                        return false;
                    if (event_s == Event)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                    throw new Exception("COM Service:Invalid Event");
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get the video trigger event.
        /// </summary>
        /// <returns>FIE1,FIE2,AFI,ALIN,LFI1,LFI2</returns>
        public string GetTriggerTvEvent()
        {
            try
            {
                // An unrecognised reply gives null, as does a failed read.
                string event_s = AgSc.Trigger.TV_Mode.ValueHW.ToUpper();
                if (event_s == "FIELD1" || event_s == "FIE1")
                    event_s = "FIE1";
                else if (event_s == "FIELD2" || event_s == "FIE2")
                    event_s = "FIE2";
                else if (event_s == "AFIELDS" || event_s == "AFI")
                    event_s = "AFI";
                else if (event_s == "ALINES" || event_s == "ALIN")
                    event_s = "ALIN";
                else if (event_s == "FIELD1LINENUMBER" || event_s == "LFI1")
                    event_s = "LFI1";
                else if (event_s == "FIELD2LINENUMBER" || event_s == "LFI2")
                    event_s = "LFI2";
                else
                    return null;
                return event_s;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Function to set the Line number to be triggered/synched for the NTSC or PAL video.
        /// </summary>
        /// <param name="LineNumber">NTSC Limits = 1~525.
        /// PAL Signal Format = 1~625</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerTvLineNumber(int LineNumber)
        {
            try
            {
                // No range check here. The line number is sent as given, and success depends on
                // the scope echoing it back unchanged.
                AgSc.Trigger.setTV_Line(LineNumber);
                if (AgSc.Trigger.TV_Line.ValueHW == LineNumber)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get the Line number to be triggered/synched for the NTSC or PAL video.
        /// </summary>
        /// <returns>integer - NTSC Limits = 1~525.
        /// PAL Signal Format = 1~625
        /// </returns>
        public int GetTriggerTvLineNumber()
        {
            try
            {
                return AgSc.Trigger.TV_Line.ValueHW;
            }
            catch (Exception e)
            {
                return -9999;
            }
        }

        /// <summary>
        /// Function to set the NTSC or PAL video signal format
        /// </summary>
        /// <param name="Standard">NTSC - NTSC Standard
        /// PAL - PAL Standard
        /// SECAM - SECAM Standard
        /// GENERIC - GENERIC Standard</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerTvSignalFormat(string Standard)
        {
            try
            {
                if (Standard == "NTSC" | Standard == "PAL" | Standard == "SECAM" | Standard == "GENERIC")
                {
                    AgSc.Trigger.setTV_Standard(Standard);
                    string tvstd = AgSc.Trigger.TV_Standard.ValueHW.ToUpper();
                    // The short replies SEC, NTS and GEN are mapped to the long names; PAL is
                    // compared as received.
                    if (tvstd == "SEC") tvstd = "SECAM";
                    if (tvstd == "NTS") tvstd = "NTSC";
                    if (tvstd == "GEN") tvstd = "GENERIC";
                    if (tvstd == Standard)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    throw new Exception("COM Service:Invalid Standard");
                }
                    
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get the NTSC/PAL video signal format
        /// </summary>
        /// <returns>NTSC - NTSC Standard
        /// PAL - PAL Standard
        /// SECAM - SECAM Standard
        /// GENERIC - GENERIC Standard</returns>
        public string GetTriggerTvSignalFormat()
        {
            try
            {
                string tvstd = AgSc.Trigger.TV_Standard.ValueHW.ToUpper();
                if (tvstd == "SEC") tvstd = "SECAM";
                if (tvstd == "NTS") tvstd = "NTSC";
                if (tvstd == "GEN") tvstd = "GENERIC";
                return tvstd;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Function to set the offset for the specified channel.
        /// </summary>
        /// <param name="Offset">Specified Offset.
        /// Offset value returns after rounding-off to the nearest possible value</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetChannelOffset(int Channel, double Offset)
        {
            try
            {
                double OffsetMax = 0;
                double OffsetMin = 0;
                if (Channel == 0 | Channel == 1 | Channel == 2)
                {
                    if (Channel == 2)
                    {
                        OffsetMax = OffsetLimit[Channel, 1];
                        OffsetMin = OffsetLimit[Channel, 0];
                        // Inclusive bounds from OffsetLimit, so they reflect the last successful
                        // SetRange for this channel, or plus or minus 5 V before any. Example:
                        // after SetRange(0, 4), channel 0 accepts -2 V to 2 V.
                        if (OffsetMin <= Offset && Offset <= OffsetMax)
                        {
                            AgSc.MathChannel.setVOffset(Offset);
                            // True means the offset was sent; no readback is compared.
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        OffsetMax = OffsetLimit[Channel, 1];
                        OffsetMin = OffsetLimit[Channel, 0];
                        if (OffsetMin <= Offset && Offset <= OffsetMax)
                        {
                            AgSc.Channels[Channel].setVOffset(Offset);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                    throw new Exception("COM Service:Invalid Channel");
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get the offset for the specified channel.
        /// </summary>
        /// <param name="Channel">Specified channel
        /// 0 - CHANNEL1
        /// 1 - CHANNEL2
        /// 2 - MATH</param>
        /// <returns>double - Offset value returns after rounding-off to the nearest possible value</returns>
        public double GetChannelOffset(int Channel)
        {
            try
            {
                if (Channel == 0 | Channel == 1 | Channel == 2)
                {
                    if (Channel == 2)
                    {
                        return AgSc.MathChannel.VOffset.Value;
                    }
                    else
                    {
                        return AgSc.Channels[Channel].VOffset.Value;
                    }
                }
                else
                    return -9999.99;

            }
            catch (Exception e)
            {
                return -9999.99;
            }
        }

        /// <summary>
        /// Function to set interpolation aquisation.
        /// </summary>
        /// <param name="Interpolation">True - ON
        /// False - OFF</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetAcquisitionInterpolation(bool Interpolation)
        {
            try
            {
                AgSc.Misc.Interpolation.Value = Interpolation;
                if (AgSc.Misc.Interpolation.Value == Interpolation)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Function to turns sine(x)/x interpolation ON and OFF. 
        //  When interpolation is OFF, measurements are performed using linear interpolation.
        /// </summary>
        /// <returns>bool - High Resolution)</returns>
        public bool GetAcquisitionInterpolation()
        {
            try
            {
                return AgSc.Misc.Interpolation.Value;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Function to get sample rate (how many samples are taken per second) of the scope.
        /// </summary>
        /// <param name="Rate">Read only</param>
        /// <returns>double - sample rate</returns>
        public double GetAcquisitionSampleRate(int Channel)
        {
            double SampleRate = -9999;
            try
            {
                // The integer part is padded but never truncated by the format, so a rate of 1E9
                // round-trips whole.
                SampleRate = Convert.ToDouble(AgSc.Acquisition.SampleRate.ToString("00000.0000000000"));
            }
            catch (Exception e)
            {
                SampleRate = -9999;
            }
            return SampleRate;
        }

        /// <summary>
        /// Function to get scope points in time.
        /// </summary>
        /// <returns>integer - points. It returns the record length</returns>
        public int GetAcquisitionRecordLength()
        {
            try
            {
                // -9999 on failure.
                return AgSc.Acquisition.Points;
            }
            catch (Exception e)
            {
                return -9999;
            }
        }

        /// <summary>
        /// Function to Sets the amount of time across the entire display.
        /// </summary>
        /// <param name="TimePerRecord">The timebase range can be from 1 ps, one pico second,
        /// to 100,000 seconds. 
        /// Time range returns after rounding-off to the nearest possible value.
        /// </param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetAcquisitionTimePerRecord(double TimePerRecord)
        {
            try
            {
                // A record spans ten horizontal divisions, matching the factor of 10 in
                // GetAcquisitionTimePerRecord. Example: 0.001 s per record sets 0.0001 s/div.
                double SetValue = TimePerRecord / 10;
                double GetValue = 0;
                AgSc.TimeBase.setTimePerDiv(Convert.ToDouble(SetValue.ToString("00000.0000000000")));
                // After any single acquisition, a waveform load follows each timebase change, and
                // its result is not checked.
                if (SingleReset)
                {
                    AgSc.loadWaveformSingle();
                }
                GetValue = AgSc.TimeBase.TimePerDiv.ValueHW;
                // The readback is compared with the request at ten decimal places. If the scope
                // snaps to a different step, this returns false even though a value was applied.
                if (GetValue.ToString("00000.0000000000") == SetValue.ToString("00000.0000000000"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
                
            }
            catch (Exception e)
            {
                // Every exception becomes false here; nothing is rethrown.
                return false;
            }
        }

        /// <summary>
        /// Function to Gets the amount of time per record across the entire display
        /// </summary>
        /// <returns>double - Time per record</returns>
        public double GetAcquisitionTimePerRecord()
        {
            try
            {
                double TimePerRecord = AgSc.TimeBase.TimePerDiv.ValueHW * 10;
                // Rounded to ten decimal places, like the other time readbacks.
                return Convert.ToDouble(TimePerRecord.ToString("00000.0000000000"));
            }
            catch (Exception e)
            {
                return -9999.99;
            }
        }

        /// <summary>
        /// Function to Gets the specified waveform from the channel
        /// </summary>
        /// <param name="Waveform"></param>
        /// <param name="Channel">Specified channel
        /// 0 - CHANNEL1
        /// 1 - CHANNEL2
        /// 2 - MATH</param>
        /// <param name="Xincreament">Increment constant</param>
        /// <param name="Xorigin">Start Point</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool GetMeasurementFetchWaveform(ref double[] Waveform, int Channel, ref double Xincreament, ref double Xorigin)
        {
            try
            {
                // Loads the current waveform without starting an acquisition, waiting up to 5000
                // ms. Its result is not checked, unlike the Read variants.
                AgSc.loadWaveformSingle(5000); //5000 ms is MS timeout value.
                if (Channel == 0)
                {
                    Waveform = AgSc.Channels[0].Waveform.Data;
                    Xincreament = AgSc.Channels[0].Waveform.Preamble.XIncrement;
                    Xorigin = AgSc.Channels[0].Waveform.Preamble.XOrigin;
                    return true;
                }
                else if (Channel == 1)
                {
                    Waveform = AgSc.Channels[1].Waveform.Data;
                    Xincreament = AgSc.Channels[1].Waveform.Preamble.XIncrement;
                    Xorigin = AgSc.Channels[1].Waveform.Preamble.XOrigin;
                    return true;
                }
                else if (Channel == 2)
                {
                    Waveform = AgSc.MathChannel.Waveform.Data;
                    Xincreament = AgSc.MathChannel.Waveform.Preamble.XIncrement;
                    Xorigin = AgSc.MathChannel.Waveform.Preamble.XOrigin;
                    return true;
                }
                else
                {
                    // An invalid channel returns false only after the load has already run.
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Function to Initiates a scope single waveform acquisition and returns the waveform from the channel
        /// </summary>
        /// <param name="Waveform"></param>
        /// <param name="Channel">Specified channel
        /// 0 - CHANNEL1
        /// 1 - CHANNEL2
        /// 2 - MATH</param>
        /// <param name="MaxTimeMilliseconds"> MaximumTimeOutValue = 5000ms </param>
        /// <param name="Xincreament">Increment constant</param>
        /// <param name="Xorigin">Start Point</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool GetMeasurementReadWaveform(ref double[] Waveform, int Channel, int MaxTimeMilliseconds, ref double Xincreament, ref double Xorigin)
        {
            try
            {
                int oper;
                // Starts a single acquisition before loading. SingleReset is set even when the
                // load then fails.
                AgSc.Single();
                oper = AgSc.loadWaveformSingle(MaxTimeMilliseconds);// 5000 ms is MS timeout value.
                SingleReset = true;
                // A load result of 0 counts as success. Any other result returns false with the
                // ref arguments untouched.
                if (oper == 0)
                {
                    if (Channel == 2)
                    {
                        Waveform = AgSc.MathChannel.Waveform.Data;
                        Xincreament = AgSc.MathChannel.Waveform.Preamble.XIncrement;
                        Xorigin = AgSc.MathChannel.Waveform.Preamble.XOrigin;
                        return true;
                    }
                    else if (Channel == 1 | Channel == 0)
                    {
                        Waveform = AgSc.Channels[Channel].Waveform.Data;
                        Xincreament = AgSc.Channels[Channel].Waveform.Preamble.XIncrement;
                        Xorigin = AgSc.Channels[Channel].Waveform.Preamble.XOrigin;
                        return true;
                    }
                    else
                        throw new Exception("Invalid Channel");
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Function to Gets the specified waveform measurement from the channel.
        /// </summary>
        /// <param name="MeasurementType">
        /// VTOP - Voltage top at the waveform's high value. Uses the statistical mode of high states if Find Levels Mode is set to auto.
        /// VBASE - Voltage base at the waveform's low value. Uses the statistical mode of low states if Find Levels Mode is set to auto.
        /// VMAX - Maximum voltage in the waveform's record.
        /// VMIN- Minimum voltage in the waveform's record.
        /// VAMPLITUDE - Amplitude of the top and base only. Amplitude is defined as Vtop-Vbase.
        /// VAVERAGE - Average voltage over the entire waveform. If FindLevels mode is set to auto, statistical histogram mode analysis is used.
        /// VRMS - RMS voltage over the entire waveform.
        /// VRMS ACRMS (AC coupled) voltage over the entire waveform.
        /// VRMS CYCLErms Statistical RMS over one cycle where one cycle is defined between TopThresh(%) and BaseThresh(%) inclusive. Then averaged over all statistical cycles.
        /// VPP - Maximum voltage in the waveform's record MINUS the minimum voltage in the waveform's record.
        /// OVERSHOOT - Rising edge response overshoot close to start of waveform record
        /// PRESHOOT - Falling edge response overshoot close to start of waveform record
        /// RISETIME - Amount of time for the leading edge of the first pulse
        /// FALLTIME - Time for the falling edge of the first pulse
        /// PERIOD - Estimate the period of the stimulus signal.
        /// FREQUENCY - Estimatethe frequency of the stimulus signal.
        /// POSITIVEPULSEWIDTH - First Positive Pulse Width. Specifically the time from the 50% thresholf of the first rising edge to the 50% threshold of the next falling edge.
        /// NEGATIVEPULSEWIDTH - First Negative Pulse Width. Specifically the time from the 50% thresholf of the first falling edge to the 50% threshold of the next rising edge.
        /// POSITIVEDUTYCYCLE - Measurement of the percent of time that the waveform is at a positive level during the first period.Specifically the positive+ve)width divided by the period.
        /// NEGATIVEDUTYCYCLE - Measurement of the percent of time that the waveform is at a negative level during the first period.Specifically the negative(-ve) width divided by the period.
        /// XATMAX - Value of X at the maximum Y value
        /// XATMIN - Value of X at the minimum Y value
        /// STD_DEV - Standart Deviation
        /// POSITIVEEDGECOUNTER - Positive count of edges
        /// NEGATIVEEDGECOUNTER - Negative count of edges
        /// CREST - Crest Factor
        /// PHASE - Phase
        /// DELAY - Delay
        /// VRMS_DC - RMS DC votlage over entire waveform.
        /// </param>
        /// <param name="Channel">Specified channel
        /// 0 - CHANNEL1
        /// 1 - CHANNEL2
        /// 2 - MATH</param>
        /// <returns>double - Measurement value</returns>
        public double GetMeasurementFetchWaveformMeasurement(string MeasurementType, int Channel)
        {
            try
            {
                Interfaces.IMeasurement Meas = null;
                // The load runs before the type check, so an unknown type still costs a load of up
                // to 5000 ms.
                AgSc.loadWaveformSingle(5000); //5000 ms is MS timeout value.
                // Names are exact upper-case tokens, with underscores in VRMS_AC, VRMS_CYCLE,
                // STD_DEV and VRMS_DC. Anything else returns -9999.99.
                if (MeasurementType == "VTOP" || MeasurementType == "VBASE" || MeasurementType == "VMAX" ||
                    MeasurementType == "VMIN" || MeasurementType == "VAMPLITUDE" || MeasurementType == "VAVERAGE" ||
                    MeasurementType == "VRMS" || MeasurementType == "VRMS_AC" || MeasurementType == "VRMS_CYCLE" ||
                    MeasurementType == "VPP" || MeasurementType == "OVERSHOOT" || MeasurementType == "PRESHOOT" ||
                    MeasurementType == "RISETIME" || MeasurementType == "FALLTIME" || MeasurementType == "PERIOD" ||
                    MeasurementType == "FREQUENCY" || MeasurementType == "POSITIVEPULSEWIDTH" || MeasurementType == "NEGATIVEPULSEWIDTH" ||
                    MeasurementType == "POSITIVEDUTYCYCLE" || MeasurementType == "NEGATIVEDUTYCYCLE" || MeasurementType == "XATMAX" ||
                    MeasurementType == "XATMIN" || MeasurementType == "STD_DEV" || MeasurementType == "POSITIVEEDGECOUNTER" ||
                    MeasurementType == "NEGATIVEEDGECOUNTER" || MeasurementType == "CREST" || MeasurementType == "PHASE" ||
                    MeasurementType == "DELAY" || MeasurementType == "VRMS_DC")
                {
                    if (Channel == 2)
                    {
                        Meas = AgSc.MathChannel.getMeasurement(MeasurementType);
                        return Meas.Value;
                    }
                    else
                    {
                        // Any channel other than 2 indexes Channels directly; an out-of-range
                        // index ends in the catch and returns -9999.99.
                        Meas = AgSc.Channels[Channel].getMeasurement(MeasurementType);
                        return Meas.Value;
                    }
                }
                else
                {
                    return -9999.99;
                }
            }
            catch (Exception e)
            {
                return -9999.99;
            }

        }

        /// <summary>
        /// Function to Gets the specified waveform measurement from the channel.
        /// </summary>
        /// <param name="MeasurementType">
        /// VTOP - Voltage top at the waveform's high value. Uses the statistical mode of high states if Find Levels Mode is set to auto.
        /// VBASE - Voltage base at the waveform's low value. Uses the statistical mode of low states if Find Levels Mode is set to auto.
        /// VMAX - Maximum voltage in the waveform's record.
        /// VMIN- Minimum voltage in the waveform's record.
        /// VAMPLITUDE - Amplitude of the top and base only. Amplitude is defined as Vtop-Vbase.
        /// VAVERAGE - Average voltage over the entire waveform. If FindLevels mode is set to auto, statistical histogram mode analysis is used.
        /// VRMS - RMS voltage over the entire waveform.
        /// VRMS ACRMS (AC coupled) voltage over the entire waveform.
        /// VRMS CYCLErms Statistical RMS over one cycle where one cycle is defined between TopThresh(%) and BaseThresh(%) inclusive. Then averaged over all statistical cycles.
        /// VPP - Maximum voltage in the waveform's record MINUS the minimum voltage in the waveform's record.
        /// OVERSHOOT - Rising edge response overshoot close to start of waveform record
        /// PRESHOOT - Falling edge response overshoot close to start of waveform record
        /// RISETIME - Amount of time for the leading edge of the first pulse
        /// FALLTIME - Time for the falling edge of the first pulse
        /// PERIOD - Estimate the period of the stimulus signal.
        /// FREQUENCY - Estimatethe frequency of the stimulus signal.
        /// POSITIVEPULSEWIDTH - First Positive Pulse Width. Specifically the time from the 50% thresholf of the first rising edge to the 50% threshold of the next falling edge.
        /// NEGATIVEPULSEWIDTH - First Negative Pulse Width. Specifically the time from the 50% thresholf of the first falling edge to the 50% threshold of the next rising edge.
        /// POSITIVEDUTYCYCLE - Measurement of the percent of time that the waveform is at a positive level during the first period.Specifically the positive+ve)width divided by the period.
        /// NEGATIVEDUTYCYCLE - Measurement of the percent of time that the waveform is at a negative level during the first period.Specifically the negative(-ve) width divided by the period.
        /// XATMAX - Value of X at the maximum Y value
        /// XATMIN - Value of X at the minimum Y value
        /// STD_DEV - Standart Deviation
        /// POSITIVEEDGECOUNTER - Positive count of edges
        /// NEGATIVEEDGECOUNTER - Negative count of edges
        /// CREST - Crest Factor
        /// PHASE - Phase
        /// DELAY - Delay
        /// VRMS_DC - RMS DC votlage over entire waveform.
        /// </param>
        /// <param name="Channel">Specified channel
        /// 0 - CHANNEL1
        /// 1 - CHANNEL2
        /// 2 - MATH</param>
        /// <param name="MaxTimeMilliseconds">MaximumTimeOutValue = 5000ms </param>
        /// <returns>double - Measurement value</returns>
        public double GetMeasurementReadWaveformMeasurement(string MeasurementType, int Channel, int MaxTimeMilliseconds)
        {
            try
            {
                Interfaces.IMeasurement Meas = null;
                int oper;
                // A fresh single acquisition precedes each measurement; a non-zero load result
                // returns -9999.99 without reading the measurement.
                AgSc.Single();
                oper = AgSc.loadWaveformSingle(MaxTimeMilliseconds); // 5000 ms is MS timeout value.
                SingleReset = true;
                if (oper == 0)
                {
                    if (MeasurementType == "VTOP" || MeasurementType == "VBASE" || MeasurementType == "VMAX" ||
                    MeasurementType == "VMIN" || MeasurementType == "VAMPLITUDE" || MeasurementType == "VAVERAGE" ||
                    MeasurementType == "VRMS" || MeasurementType == "VRMS_AC" || MeasurementType == "VRMS_CYCLE" ||
                    MeasurementType == "VPP" || MeasurementType == "OVERSHOOT" || MeasurementType == "PRESHOOT" ||
                    MeasurementType == "RISETIME" || MeasurementType == "FALLTIME" || MeasurementType == "PERIOD" ||
                    MeasurementType == "FREQUENCY" || MeasurementType == "POSITIVEPULSEWIDTH" || MeasurementType == "NEGATIVEPULSEWIDTH" ||
                    MeasurementType == "POSITIVEDUTYCYCLE" || MeasurementType == "NEGATIVEDUTYCYCLE" || MeasurementType == "XATMAX" ||
                    MeasurementType == "XATMIN" || MeasurementType == "STD_DEV" || MeasurementType == "POSITIVEEDGECOUNTER" ||
                    MeasurementType == "NEGATIVEEDGECOUNTER" || MeasurementType == "CREST" || MeasurementType == "PHASE" ||
                    MeasurementType == "DELAY" || MeasurementType == "VRMS_DC")
                    {
                        // An invalid channel throws inside the try, so the caller sees -9999.99
                        // rather than an exception.
                        if (Channel == 0 || Channel == 1)
                        {
                            Meas = AgSc.Channels[Channel].getMeasurement(MeasurementType);
                            return Meas.Value;
                        }
                        else if (Channel == 2)
                        {
                            Meas = AgSc.MathChannel.getMeasurement(MeasurementType);
                            return Meas.Value;
                        }
                        else
                            throw new Exception("Invalid Channel");
                    }
                    else
                    {
                        return -9999.99;
                    }
                }
                else
                {
                    return -9999.99;
                }
            }
            catch (Exception e)
            {
                return -9999.99;
            }

        }

        /// <summary>
        /// Function to select the vertical and horizontal scaling
        /// </summary>
        /// <param name="Type">NORMAL - Specifies normal data acquisition mode. 
        /// AVERAGE - Specifies averaging data acquisition mode.
        /// PEAK - Defines the . Specifies peak-detect data acquisition mode.
        /// </param>
        /// <returns>bool</returns>
        public bool SetAcquisitionType(string Type)
        {
            try
            {
                if (Type == "NORMAL" || Type == "PEAK" || Type == "AVERAGE")
                {
                    AgSc.Acquisition.setType(Type);
                    // The readback is compared exactly and case-sensitively with the requested
                    // name.
                    if (AgSc.Acquisition.Type.Value == Type)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }

        }

        /// <summary>
        /// Function to check the scope data acquisition mode
        /// </summary>
        /// <returns>NORMAL,PEAK,AVERAGE</returns>
        public string GetAcquisitionType()
        {
            try
            {
                string AcqType = AgSc.Acquisition.Type.Value;
                // The short reply NORM is reported as NORMAL.
                if (AcqType == "NORM") AcqType = "NORMAL";
                return AcqType;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Function to Set the time of the delay for the acquisition
        /// </summary>
        /// <param name="Time">Strat Time in seconds.</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetAcquisitionStartTime(double Time)
        {
            try
            {
                // Unlike holdoff, the rounded value is what is sent. There is no range check, so
                // negative delays are passed through.
                double StartTimeSetValue = Convert.ToDouble(Time.ToString("00000.0000000000"));
                AgSc.TimeBase.setDelay(StartTimeSetValue);
                if (AgSc.TimeBase.Delay.ValueHW.ToString("00000.0000000000") == StartTimeSetValue.ToString("00000.0000000000"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to Gets the time of the delay for the acquisition
        /// </summary>
        /// <returns>double - Start time</returns>
        public double GetAcquisitionStartTime()
        {
            try
            {
                double time = AgSc.TimeBase.Delay.ValueHW;
                // Rounded to ten decimal places, the same rounding the setter compares with.
                return Convert.ToDouble(time.ToString("00000.0000000000"));
            }
            catch (Exception e)
            {
                return -9999.99;
            }
        }

        /// <summary>
        /// Function to set the Glitch / Narrow Pulse Width Limit in seconds, used for the Glitch and EdgeGitch trigger modes.
        /// </summary>
        /// <param name="Width">Glitch duration in seconds</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerGlitchWidth(double Width)
        {
            try
            {
                bool flag = false;
                // The register written depends on the current qualifier, so set the condition
                // before the width.
                string WriteGlitch = GetTriggerGlitchCondition();
                if (WriteGlitch == "GREATERTHAN")
                {
                    AgSc.Trigger.Glitch_GreaterThan.ValueHW = Convert.ToDouble(Width.ToString("00000.0000000000"));
                    // Compared at ten decimal places; the cache is updated only when the readback
                    // matches.
                    if (AgSc.Trigger.Glitch_GreaterThan.ValueHW.ToString("00000.0000000000") == Width.ToString("00000.0000000000"))
                    {
                        TriggerGlitchGreaterLessThanValue = Convert.ToDouble(Width.ToString("00000.0000000000"));
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                }
                if (WriteGlitch == "LESSTHAN")
                {
                    AgSc.Trigger.Glitch_LessThan.ValueHW = Convert.ToDouble(Width.ToString("00000.0000000000"));
                    if (AgSc.Trigger.Glitch_LessThan.ValueHW.ToString("00000.0000000000") == Width.ToString("00000.0000000000"))
                    {
                        TriggerGlitchGreaterLessThanValue = Convert.ToDouble(Width.ToString("00000.0000000000"));
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                }
                // For range qualifiers nothing is sent to the scope. The width is only cached for
                // a later switch back to GREATERTHAN or LESSTHAN.
                if (WriteGlitch == "WIDTH_RANGE" | WriteGlitch == "WIDTH_OUTRANGE")
                {
                    TriggerGlitchGreaterLessThanValue = Convert.ToDouble(Width.ToString("00000.0000000000"));
                    flag = true;
                }
                // If the qualifier reads back as "ERROR", or null after a failed read, nothing is
                // written and false is returned.
                return flag;
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get the Glitch / Narrow Pulse Width Limit in seconds, used for the Glitch and EdgeGitch trigger modes.
        /// </summary>
        /// <returns>double - Glitch duration in seconds.</returns>
        public double GetTriggerGlitchWidth()
        {
            try
            {

                string RGlitch = GetTriggerGlitchCondition();
                if (RGlitch == "GREATERTHAN")
                {
                    // Reading also refreshes the cached limit from the scope, so a later qualifier
                    // switch re-applies this value.
                    TriggerGlitchGreaterLessThanValue = Convert.ToDouble(AgSc.Trigger.Glitch_GreaterThan.ValueHW.ToString("00000.0000000000"));
                    return TriggerGlitchGreaterLessThanValue;
                }
                else if (RGlitch == "LESSTHAN")
                {
                    TriggerGlitchGreaterLessThanValue = Convert.ToDouble(AgSc.Trigger.Glitch_LessThan.ValueHW.ToString("00000.0000000000"));
                    return TriggerGlitchGreaterLessThanValue;
                }
                else if (RGlitch == "WIDTH_RANGE" | RGlitch == "WIDTH_OUTRANGE")
                {
                    // Range qualifiers have no limit register here, so the cached value is
                    // returned.
                    return TriggerGlitchGreaterLessThanValue;
                }
                else
                    return -9999.99;
            }
            catch (Exception e)
            {
                return -9999.99;
            }
        }

        /// <summary>
        /// Function to abort all the measurements
        /// </summary>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetMeasurementsAbort()
        {
            try
            {
                AgSc.Stop();
                // Success is judged by IsRunning after the stop, not by the stop call alone.
                if (AgSc.IsRunning == false)
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to turns on or off Autoscale and sets the channels, time and trigger to configurations that will display the active signal.
        /// </summary>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetMeasurementsAutoSetup()
        {
            try
            {
                AgSc.AutoScale();
                // Flags for indices 0 and 1 are re-read after autoscale, so GetChannelEnable
                // reports the state autoscale left. The math flag is not refreshed.
                ChannelEnabled[0] = AgSc.Channels[0].State;
                ChannelEnabled[1] = AgSc.Channels[1].State;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Function to set the run mode to single to acquire a single waveform, then immediately stop.
        /// </summary>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetMeasurmentsRun()
        {
            try
            {
                // Also sets SingleReset, so later timebase changes reload a waveform.
                AgSc.Single();
                SingleReset = true;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Function to get the run state of acquisition system.
        /// </summary>
        /// <returns>string
        /// True - system is running
        /// False - system is not running</returns>
        public string GetMeasurementsStatus()
        {
            string run_status;
            try
            {
                // bool.ToString gives "True" or "False", capitalised; null is returned on failure.
                run_status = AgSc.IsRunning.ToString();
            }
            catch (Exception e)
            {
                run_status = null;
            }
            return run_status;
        }

        /// <summary>
        /// Function to Sets the number of averages for averaging acquisition modes
        /// </summary>
        /// <param name="Average">2 ~ 65536</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetAcquisitionNumberOfAverages(int Average)
        {
            try
            {
                // No range check here; success means the scope reports the same count back.
                AgSc.Acquisition.AverageCount.Value = Average;
                if (AgSc.Acquisition.AverageCount.Value == Average)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Function to Gets the number of averages for averaging acquisition modes
        /// </summary>
        /// <returns>int - Number of Averages</returns>
        public int GetAcquisitionNumberOfAverages()
        {
            try
            {
                return AgSc.Acquisition.AverageCount.Value;
            }
            catch (Exception e)
            {
                return -9999;
            }
        }

        /// <summary>
        /// Function to read error message from the error queque
        /// </summary>
        /// <returns>string - Error message</returns>
        public string GetErrorQuery()
        {
            try
            {
                return AgSc.SYS.error();
            }
            catch (Exception e)
            {
                // On failure the literal "Exception" is returned instead of an error text from the
                // scope.
                return "Exception";
            }
        }

        /// <summary>
        /// Function to set the width glitch trigger condition for the Width trigger mode.
        /// </summary>
        /// <param name="Condition">RANGE - Triggers when the pulse width of the glitch input signal is greater than the specified Lower Boundary value
        /// and less than the specified Upper Boundary value, for both the positive and negative glitch polarity input signals.
        /// OUTRANGE - Triggers when the input signal has a negative or positive pulse width that is lesser than the specified Lower Boundary value or
        /// greater than the specified Upper Boundary value.
        /// GLITCH_GREATERTHAN - Triggers when the input signal has a negative or positive glitch that is greater than the specified Lower Boundary value.
        /// GLITCH_LESSTHAN - Triggers when the input signal has a negative or positive glitch that is lesser than the specified Upper Boundary value.
        /// </param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerWidthCondition(string Condition)
        {
            try
            {
                // Only RANGE and OUTRANGE are accepted; the glitch qualifiers are set through
                // SetTriggerGlitchCondition.
                if (Condition == "RANGE"| Condition == "OUTRANGE")
                {
                    AgSc.Trigger.setGlitch_Qualifier(Condition);
                    string gwidthcond = AgSc.Trigger.Glitch_Qualifier.ValueHW.ToUpper();
                    // Replies are mapped to RANGE, OUTRANGE, GLITCH_LESSTHAN and
                    // GLITCH_GREATERTHAN, a different naming from GetTriggerGlitchCondition;
                    // anything else maps to "ERROR".
                    if (gwidthcond == "LESS" || gwidthcond == "LESSTHAN")
                        gwidthcond = "GLITCH_LESSTHAN";
                    else if (gwidthcond == "GRE" || gwidthcond == "GREATERTHAN")
                        gwidthcond = "GLITCH_GREATERTHAN";
                    else if (gwidthcond == "RANG" || gwidthcond == "RANGE")
                        gwidthcond = "RANGE";
                    else if (gwidthcond == "OUTRANG" || gwidthcond == "OUTRANGE")
                        gwidthcond = "OUTRANGE";
                    else
                        gwidthcond = "ERROR";
                    if (gwidthcond == Condition)
                    {
                        // Re-applies the cached bounds after the qualifier change, so the scope
                        // uses the last bounds given to SetTriggerWidthValues. A false result from
                        // that call is ignored. An exception from it, such as upper below lower,
                        // propagates wrapped.
                        SetTriggerWidthValues(Convert.ToDouble(TriggerWidthHigherValue.ToString("00000.0000000000")),
                                               Convert.ToDouble(TriggerWidthLowerValue.ToString("00000.0000000000")));
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                    throw new Exception("COM Service:Invalid Condition");
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get the width glitch trigger condition for the Width trigger mode.
        /// </summary>
        /// <returns>RANGE - Triggers when the pulse width of the glitch input signal is greater than the specified Lower Boundary value
        /// and less than the specified Upper Boundary value, for both the positive and negative glitch polarity input signals.
        /// OUTRANGE - Triggers when the input signal has a negative or positive pulse width that is lesser than the specified Lower Boundary value or
        /// greater than the specified Upper Boundary value.
        /// GLITCH_GREATERTHAN - Triggers when the input signal has a negative or positive glitch that is greater than the specified Lower Boundary value.
        /// GLITCH_LESSTHAN - Triggers when the input signal has a negative or positive glitch that is lesser than the specified Upper Boundary value.
        /// </returns>
        public string GetTriggerWidthCondition()
        {
            try
            {
                string gwidthcond = AgSc.Trigger.Glitch_Qualifier.ValueHW.ToUpper();
                if (gwidthcond == "RANG" || gwidthcond == "RANGE")
                    gwidthcond = "RANGE";
                else if (gwidthcond == "OUTRANG" || gwidthcond == "OUTRANGE")
                    gwidthcond = "OUTRANGE";
                else if (gwidthcond == "LESS" || gwidthcond == "LESSTHAN")
                    gwidthcond = "GLITCH_LESSTHAN";
                else if (gwidthcond == "GRE" || gwidthcond == "GREATERTHAN")
                    gwidthcond = "GLITCH_GREATERTHAN";
                else
                    gwidthcond = "ERROR";

                return gwidthcond;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Function to sets whether the width glitch occurs on a positive or negative pulse for the selected glitch source.
        /// </summary>
        /// <param name="Polarity">POSitive,NEGative</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerWidthPolarity(string Polarity)
        {
            try
            {
                if (Polarity == "POSITIVE" | Polarity == "NEGATIVE")
                {
                    // Writes the same polarity setting as SetTriggerGlitchPolarity, so setting
                    // either one changes what the other reports.
                    AgSc.Trigger.setGlitch_Polarity(Polarity);
                    string gpol = AgSc.Trigger.Glitch_Polarity.ValueHW.ToUpper();
                    if (gpol == "POS") gpol = "POSITIVE";
                    if (gpol == "NEG") gpol = "NEGATIVE";
                    if (gpol == Polarity)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                    throw new Exception("COM Service:Invalid Polarity");
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to gets whether the width glitch occurs on a positive or negative pulse for the selected glitch source.
        /// </summary>
        /// <returns>POSitive,NEGative</returns>
        public string GetTriggerWidthPolarity()
        {
            try
            {
                string gpol = AgSc.Trigger.Glitch_Polarity.ValueHW.ToUpper();
                if (gpol == "POS") gpol = "POSITIVE";
                if (gpol == "NEG") gpol = "NEGATIVE";
                return gpol;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Function to set the limits of the glitch and width values, used for the Glitch and Width trigger modes.
        /// </summary>
        /// <param name="Width1">Upper Boundary Value</param>
        /// <param name="Width2">Lower Boundary Value</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetTriggerWidthValues(double Width1, double Width2)
        {
            try
            {
                bool flag;
                string WriteGlitch = GetTriggerWidthCondition();

                // Both bounds are rounded to ten decimal places before the ordering check, so the
                // check and the values sent see the same numbers.
                Width1 = Convert.ToDouble(Width1.ToString("00000.0000000000"));
                Width2 = Convert.ToDouble(Width2.ToString("00000.0000000000"));
                double[] tmpWidth = new double[2] { 0, 0 };
                // Width1 is the upper bound and Width2 the lower. Equal values are allowed;
                // reversed values throw, and the exception reaches the caller with the prefix.
                if (Width1 < Width2) throw new Exception("Lower bound value must be less than upper bound value");
                if (WriteGlitch == "RANGE" || WriteGlitch == "OUTRANGE")
                {
                    // The readback is compared with exact double equality against the rounded
                    // inputs. Any adjustment by the scope gives false, and the cached bounds are
                    // not updated.
                    AgSc.Trigger.setGlitch_Range(Width1, Width2);
                    //rediing glitch value to make sure they are same as user entered. May be it will be diff from users entered value on fractional pending.
                    tmpWidth = AgSc.Trigger.Range.Value;

                    //Compare the value, if success set the value to global variable - this global variable use to set if Bound condition changed/ie from range to outandge etc.
                    if (tmpWidth[0] == Width1 && tmpWidth[1] == Width2)
                    {
                        TriggerWidthHigherValue = Width1;
                        TriggerWidthLowerValue = Width2;
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    // For the GLITCH_ qualifiers the bounds are only cached. They reach the scope
                    // when SetTriggerWidthCondition next selects RANGE or OUTRANGE.
                    TriggerWidthHigherValue = Width1;
                    TriggerWidthLowerValue = Width2;
                    flag = true;
                }
                return flag;
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get the limits of the glitch and width values, used for the Glitch and EdgeGlitch trigger modes.
        /// </summary>
        /// <param name="Width">Upper and Lower Boundary Value</param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool GetTriggerWidthValues(ref double[] Width)
        {
            try
            {
                string RGlitch = GetTriggerWidthCondition();
                if (RGlitch == "GLITCH_GREATERTHAN" | RGlitch == "GLITCH_LESSTHAN")
                {
                    // Writes into the caller's array, which must already hold at least two
                    // elements. A null or shorter array throws, and the exception is rethrown
                    // wrapped.
                    Width[0] = TriggerWidthHigherValue;
                    Width[1] = TriggerWidthLowerValue;
                    return true;
                }
                else if (RGlitch == "RANGE" | RGlitch == "OUTRANGE")
                {
                    // For range qualifiers the caller's reference is replaced by the array from
                    // the scope, and the cached bounds are refreshed from it.
                    Width = AgSc.Trigger.Range.Value;
                    TriggerWidthHigherValue = Convert.ToDouble(Width[0].ToString("00000.0000000000"));
                    TriggerWidthLowerValue = Convert.ToDouble(Width[1].ToString("00000.0000000000"));
                    return true;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to Initiates the scope calibration
        /// </summary>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool Calibrate()
        {
            try
            {
                // True means calibrate returned without an exception; no result is read back.
                AgSc.Calibration.calibrate();
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the calibration date that is stored in the scope header.
        /// Not Available in Firmware Rev 2.21
        /// </summary>
        /// <returns>date in the format dd.mm.yy</returns>
        public string GetCalibrationDate()
        {
            try
            {
                return AgSc.Calibration.Date;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the calibration time that is stored in the scope header.
        /// Not Available in Firmware Rev 2.21
        /// </summary>
        /// <returns>time in the format hh:mm:ss</returns>
        public string GetCalibrationTime()
        {
            try
            {
                return AgSc.Calibration.Time;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the calibration label that is stored in the scope header.
        /// </summary>
        /// <returns>label in the format d.dd, where d is an integer between 0 and 9.</returns>
        public string GetCalibrationLabel()
        {
            try
            {
                return AgSc.Calibration.Label;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Function to Queries the operation-complete bit in the Standard Event register.
        /// 1 to indicate that all pending operations are completed
        /// </summary>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public int GetOperationComplete()
        {
            try
            {
                // -9999 on failure, distinct from the operation-complete reply.
                return AgSc.SYS.opc();
            }
            catch (Exception e)
            {
                return -9999;
            }
        }

        /// <summary>
        /// Function to save the service request enable register setting.
        /// This allows the customer the opportunity to save the register settings of any SCPI Service Request(SRQ) mask register
        /// ie *STB,*SRE,STAT:OPER:ERR,STAT:MEAS:ERR,STAT:OPER:CAL,STAT:SYST:ERR,STAT:OPER:INST:ISUM<N>,
        /// STAT:QUES:ADJ:EVEN|ENAB,STAT:QUES:INST:EVEN|ENAB,STAT:QUES:EVEN|ENAB STAT:OPER:COND,STAT:MEAS:COND,STAT:QUES:COND
        /// </summary>
        /// <param name="Query"></param>
        /// <returns>bool
        /// True - Success
        /// False - Fail</returns>
        public bool SetConfigureServiceRequest(string Query)
        {
            try
            {
                // Raw SCPI passthrough. Nothing sent here updates ChannelEnabled, OffsetLimit or
                // the cached trigger values.
                AgSc.ScpiIO.Send(Query);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Function to set the service request enable register setting.
        /// This allows the customer the opportunity to set the register settings of any SCPI Service Request(SRQ) mask register
        /// ie. *SRE,STAT:OPER:ERR,STAT:MEAS:ERR,STAT:OPER:CAL,STAT:SYST:ERR,STAT:OPER:INST:ISUM<N>,STAT:QUES:ADJ:EVEN|ENAB,STAT:QUES:INST:EVEN|ENAB,STAT:QUES:EVEN|ENAB STAT:OPER:COND,STAT:MEAS:COND,STAT:QUES:COND
        /// </summary>
        /// <param name="Query"></param>
        /// <returns>bool</returns>
        public bool SetRegister(string Query)
        {
            try
            {
                // Same passthrough as SetConfigureServiceRequest, with the same effect on cached
                // state.
                AgSc.ScpiIO.Send(Query);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Function to query the service request enable register setting.
        /// ie. *SRE,STAT:OPER:ERR,STAT:MEAS:ERR,STAT:OPER:CAL,STAT:SYST:ERR,STAT:OPER:INST:ISUM<N>,STAT:QUES:ADJ:EVEN|ENAB,STAT:QUES:INST:EVEN|ENAB,STAT:QUES:EVEN|ENAB STAT:OPER:COND,STAT:MEAS:COND,STAT:QUES:COND.
        /// </summary>
        /// <param name="Query"></param>
        /// <returns>int</returns>
        public int GetRegister(string Query)
        {
            try
            {
                // int.Parse uses the current culture and rejects non-integer replies. Such a reply
                // or an I/O failure returns -999.
                return int.Parse(AgSc.ScpiIO.Query(Query));
            }
            catch (Exception e)
            {
                return -999;
            }
        }

        /// <summary>
        /// Function to Clears the event registers in all register groups.
        /// The status registers can take one of the following two forms:
        /// NTR (negative-transition register)
        /// PTR (positive-transition register)
        /// </summary>
        /// <returns></returns>
        public bool Clear()
        {

            try
            {
                AgSc.SYS.clear();
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Function to Presets the scope to its factory default configuration.
        /// </summary>
        /// <returns></returns>
        public bool Preset()
        {

            try
            {
                // Sends the preset command directly instead of AgSc.Reset, so unlike Reset it does
                // not force index 0 on. The flags for indices 0 and 1 are re-read afterwards; the
                // math flag and OffsetLimit are untouched.
                AgSc.ScpiIO.Send(":PRES");
                ChannelEnabled[0] = AgSc.Channels[0].State;
                ChannelEnabled[1] = AgSc.Channels[1].State;
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Function to Allows you to query the value of the status byte register. 
        /// This is similar to a serial poll but the STATus:BYTE register is read instead of the status hardware.
        /// </summary>
        /// <returns></returns>
        public short Read_STB()
        {
            try
            {
                // -999 on failure.
                return AgSc.SYS.readSTB();
            }
            catch (Exception e)
            {
                return -999;
            }
        }

        /// <summary>
        /// Function to Allows you to query the operation-complete bit in the Standard Event register.
        /// </summary>
        /// <returns></returns>
        public int TST()
        {
            try
            {
                // -9999 on failure.
                return AgSc.SYS.tst();
            }
            catch (Exception e)
            {
                return -9999;
            }
        }

        /// <summary>
        /// Function to set the sweep mode for the trigger system
        /// </summary>
        /// <param name="mode">Acceptable inputs are 1) AUTO - Free run mode. The trigger is forced if an edge is not found at Level within 50 ms.
        /// 2) NORM- Trigger mode. The scope does not acquire a waveform until A) the triggering requirements are met and B) a trigger occurs. When no trigger is present, the scope will not acquire a waveform and the presentation of the waveforms on the display will not be updated.
        ///</param>
        /// <returns></returns>
        public bool SetTriggerModifier(string mode)
        {
            try
            {
                // Accepts AUTO and NORM only. NORM is passed to the driver as NORMAL, and anything
                // else returns false without a write.
                if (mode == "AUTO")
                {
                    AgSc.Trigger.setSweep(mode);
                }
                else if (mode == "NORM")
                {
                    AgSc.Trigger.setSweep("NORMAL");
                }
                else
                {
                    return false;
                }
                string tmp = AgSc.Trigger.Sweep.ValueHW;
                // The NORMAL reply is mapped back to NORM; the comparison is case-sensitive.
                if (tmp == "NORMAL") tmp = "NORM";
                if (tmp == mode)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get the sweep mode for the trigger system
        /// returns 'AUTO' or 'NORM' depending on the current settings
        /// </summary>
        public string GetTriggerModifier()
        {
            try
            {
                // Both NORM and NORMAL replies are reported as NORM; any other reply gives null.
                string swpmode = AgSc.Trigger.Sweep.ValueHW;
                if (swpmode == "AUTO")
                {
                    return "AUTO";
                }
                else if (swpmode == "NORM" || swpmode == "NORMAL")
                {
                    return "NORM";
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get the trigger system status from the trigger register status
        /// returns 1 if the trigger is triggered, else returns 0 
        /// </summary>
        public bool GetTriggerStatus()
        {
            try
            {
                // Loads a waveform, waiting up to 5000 ms, before reading the trigger state; the
                // load result is ignored.
                AgSc.loadWaveformSingle(5000);
                return AgSc.Trigger.State.Value;
            }
            catch (Exception e)
            {
                // Rethrown with the bare message, without the prefix other methods add.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Function to get whether the scope's bandwidth filter for the specified channel is enabled
        /// </summary>
        /// <param name="Channel"> channel 
        /// Valid inputs are 
        /// 0 - Channel1, 
        /// 1 - Channel2, 
        /// 2 - Math</param>
        /// <returns>1 if enabled otherwise 0</returns>
        public bool GetBWLimit(int Channel)
        {
            try
            {
                if (Channel == 0 || Channel == 1 || Channel == 2)
                {
                    if (Channel == 2)
                    {
                        // Math is read through Value and the physical channels through ValueHW,
                        // matching what SetBWLimit compares against.
                        return AgSc.MathChannel.BWLimit.Value;
                    }
                    else
                        return AgSc.Channels[Channel].BWLimit.ValueHW; // added to read without waveform capture
                }
                else
                {
                    throw new Exception("COM Service:Invalid Channel");
                }
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to set the bandwidth filter for the channel
        /// </summary>
        /// <param name="Channel">Channel,Valid inputs are 0 - Channel1, 1 - Channel2, 2 - Math</param>
        /// <param name="onoff">ON/OFF, Valid inputs are 1 ON - to enable, 0 OFF - to disable  BW Filter</param>
        /// <returns>True – Success   
        /// False - Fail</returns>
        public bool SetBWLimit(int Channel, bool onoff)
        {
            try
            {
                if (Channel == 0 || Channel == 1 || Channel == 2)
                {
                    if (Channel == 2)
                    {
                        AgSc.MathChannel.setBWLimit(onoff);
                        if (AgSc.MathChannel.BWLimit.Value == onoff)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        AgSc.Channels[Channel].setBWLimit(onoff);
                        if (AgSc.Channels[Channel].BWLimit.ValueHW == onoff)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    throw new Exception("COM Service:Invalid Channel");
                }
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to select the operation for the math function
        /// <param name="Operation"> mathematical operation 
        /// ADD - Add operation is selected
        /// SUBTRACT- Subtract operationis selected
        /// MULTIPLY -Multiply operation is salected
        /// DEVIDE - Devide operation is selected
        /// </param>       
        /// <param name="Reverse">reverse param invert the source 
        /// If the reverse is True then Source1 = ChannelY and Source2 = ChannelX
        /// If the reverse is False then Source1 = ChannelX and Source2 = ChannelY</param>
        /// Eg. in case of Subtraction - Source1-Source2  (as per the String Operation value chosen by the user - which also returns the string value of token for operation requested)
        /// In case of Addition / Multiply - Source1+Source2
        /// In case of Devide - Source1/Source2
        /// <returns>True – Success 
        /// False - Fail</returns>
        public bool MathFunctionOperation(string Operation, bool Reverse)
        {
            try
            {
                IChannel Src1 = null, Src2 = null;

                // Reverse swaps the operand order, which changes the result only for SUBTRACT and
                // DEVIDE.
                if (Reverse == false)
                {
                    Src1 = AgSc.Channels[0];
                    Src2 = AgSc.Channels[1];

                }
                else
                {
                    Src1 = AgSc.Channels[1];
                    Src2 = AgSc.Channels[0];

                }
                if (Operation == "ADD")
                {
                    AgSc.MathChannel.changeOperation(Src1, Src2, '+');
                }
                else if (Operation == "SUBTRACT")
                {
                    AgSc.MathChannel.changeOperation(Src1, Src2, '-');
                }
                else if (Operation == "MULTIPLY")
                {
                    AgSc.MathChannel.changeOperation(Src1, Src2, '*');
                }
                else if (Operation == "DEVIDE")
                {
                    // The token is spelled DEVIDE and must be passed exactly that way.
                    AgSc.MathChannel.changeOperation(Src1, Src2, '/');
                }
                else
                {
                    // An unknown operation returns false and leaves the math channel as it was.
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to Enable and Configure Synchronization mode for multiple scope synchronization feature
        /// </summary>
        /// <param name="State">MASTER - Instrument is ‘Master’ Uni-directional LAN Sync to other scopes
        ///SLAVE- Instrument is ‘Slave’ Uni-directional LAN Sync to other scopes
        ///STAR- Instrument is ‘star’ Topology & Synced via LAN/LXI Trigger
        ///NONE - Sync is Disabled for LAN/LXI TRIG (Default)
        /// </param>
        /// <param name="Line">specifies the agent to share the trigger information on SYNC/TRIG LAN.</param>
        /// <returns>True - Success 
        /// False - Fail</returns>
        public bool SetSynchronizationState(string State, int Line)
        {
            try
            {
                //MAST - Instrument is ‘Master’ Uni-directional LAN Sync to other scopes
                //SLAV- Instrument is ‘Slave’ Uni-directional LAN Sync to other scopes
                //STAR- Instrument is ‘star’ Topology & Synced via LAN/LXI Trigger
                //NONE - Sync is Disabled for LAN/LXI TRIG (Default)

                if (State == "NONE")
                {
                    // Every state writes both the SSI configuration and the trigger output, so LAN
                    // sync and STRG output are never left set together by this method.
                    AgSc.Misc.OutTriggerSource.ValueHW = "NONE";
                    AgSc.Misc.ConfigSSI.ValueHW = "NONE";
                    return true;
                }
                else if (State == "MASTER")
                {
                    AgSc.Misc.OutTriggerSource.ValueHW = "NONE";
                    AgSc.Misc.ConfigSSI.ValueHW = "MAST, (@" + Line + ")";
                    return true;
                }
                else if (State == "SLAVE")
                {
                    AgSc.Misc.OutTriggerSource.ValueHW = "NONE";
                    AgSc.Misc.ConfigSSI.ValueHW = "SLAV, (@" + Line + ")";
                    return true;
                }
                else if (State == "STAR")
                {
                    // For STAR the SSI setting is cleared before the trigger output is set, the
                    // reverse of the order used for the other states.
                    AgSc.Misc.ConfigSSI.ValueHW = "NONE";
                    AgSc.Misc.OutTriggerSource.ValueHW = "STRG";
                    return true;
                }
                else
                {
                    // An unrecognised state returns false without writing anything.
                    return false;
                }


            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to Read the status of synchronization feature. 
        /// The returns value is 'NONE'-if not enabled ; State (MASTER/SLAVE) the string is returned is synchronization is enabled
        /// </summary>
        /// <returns>NONE – if not enabled; State  - if enabled</returns>
        public string GetSynchronizationState()
        {
            try
            {
                string ssiState = AgSc.Misc.ConfigSSI.ValueHW;
                string trgState = AgSc.Misc.OutTriggerSource.ValueHW;
                // Returns the raw scope strings, such as STRG or the SSI reply, not the MASTER,
                // SLAVE or STAR names the setter takes. When both settings are non-NONE, returns
                // null.
                if (ssiState == "NONE" && trgState == "NONE") return "NONE";
                if (ssiState == "NONE") return trgState;
                if (trgState == "NONE") return ssiState;

                return null;
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to Read the Geographical address for lan sync feaure
        /// </summary>
        /// <returns>string - geographical address</returns>
        public string GetGeographicalAddress()
        {
            try
            {
                int[] retval = AgSc.Misc.SystemCDES.ValueHW;
                // Entries are joined with ", ". Example: {1, 4} gives "1, 4". An empty array
                // throws here, and the exception is rethrown wrapped.
                string retStr = retval[0].ToString();
                for (int i = 1; i < retval.Length; i++)
                {
                    retStr += ", " + retval[i].ToString();
                }
                return retStr;
            }
            catch (Exception e)
            {
                throw new Exception("COM Service:" + e.Message);
            }
        }

        /// <summary>
        /// Function to get a full wafeform from the scope for the specified input channel.
        /// This function first stop the scope then gets the full waveform of specified channel.
        /// </summary>
        /// <param name="Data"></param>
        /// <param name="Channel"> specifies input channel.
        /// Valid inputs are 0 - Channel1, 1 - Channel2 </param>
        /// <param name="Length"></param>
        /// <returns>True - Success   
        /// False - Fail</returns>
        public bool GetFullWaveform(ref byte[] Data, int Channel, ref int length)
        {
            try
            {
                // One-byte placeholder. loadWaveformRecallData receives it by ref, and the size of
                // what comes back is checked against Len.
                byte[] DataByte = new byte[1] { 0 };
                int Len = 0;

                // Every call blocks the calling thread for half a second before the recall read,
                // whichever channel is asked for.
                Thread.Sleep(500); //500 ms sleep
                if (Channel == 0)
                {
                    int i = AgSc.SYS.loadWaveformRecallData(ref DataByte, "CHAN1", ref Len);
                    // Trims only when the driver did not return -1 and the buffer it filled is
                    // exactly Len bytes long. Any other result returns false and leaves Data and
                    // length as the caller passed them.
                    if (i != -1 && DataByte.Length == Len)
                    {
                        // Drops the first 2060 bytes of the recalled block. Array.CreateInstance
                        // throws on a negative length, so a block shorter than 2060 bytes ends in
                        // the catch and the method returns false.
                        Array NewData1 = Array.CreateInstance(DataByte.GetType().GetElementType(), DataByte.Length - 2060);
                        Array.Copy(DataByte, 2060, NewData1, 0, DataByte.Length - 2060);

                        // Then drops the last 2048 bytes. The two cuts remove 4108 bytes in all,
                        // which is exactly what is subtracted from Len below, so Data.Length and
                        // length agree. Example: Len 10108 gives a 6000-byte Data and a length of
                        // 6000.
                        Array NewData2 = Array.CreateInstance(NewData1.GetType().GetElementType(), NewData1.Length - 2048);
                        Array.Copy(NewData1, 0, NewData2, 0, NewData1.Length - 2048);
                        Data = (byte[])NewData2;
                        length = Len - 4108; //remove 4108 extra waveform data like wavedata header, message etc.
                        return true;
                    }
                    else
                        return false;
                }
                else if (Channel == 1)
                {
                    int i = AgSc.SYS.loadWaveformRecallData(ref DataByte, "CHAN2", ref Len);
                    if (i != -1 && DataByte.Length == Len)
                    {
                        Array NewData1 = Array.CreateInstance(DataByte.GetType().GetElementType(), DataByte.Length - 2060);
                        Array.Copy(DataByte, 2060, NewData1, 0, DataByte.Length - 2060);

                        Array NewData2 = Array.CreateInstance(NewData1.GetType().GetElementType(), NewData1.Length - 2048);
                        Array.Copy(NewData1, 0, NewData2, 0, NewData1.Length - 2048);
                        Data = (byte[])NewData2;
                        length = Len - 4108; //remove 4108 extra waveform data like wavedata header, message etc.
                        return true;
                    }
                    else
                        return false;
                }
                else
                {
                    // Only the two physical channels are recalled here. Index 2 (math) and any
                    // other value return false without a recall.
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }
        }

    }
}
// re-enable the warnings
#pragma warning restore 1591
