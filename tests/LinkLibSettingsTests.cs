/*
 * Checks the LinkLib's setters and getters against the simulated U2701A, one fresh power-on
 * session per test. Most tests write a value and read it back, which shows both the mapping
 * between the LinkLib's words, such as NORMAL or CHANNEL1, and the short SCPI forms, and which
 * inputs the LinkLib refuses with false or an exception. The error, status and register tests rely
 * on the simulator's error queue, which every unknown header feeds, and on each new message
 * discarding an unread answer.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The LinkLib's connection, channel, trigger and acquisition settings, errors, calibration, status and registers.
    /// </summary>
    public class LinkLibSettingsTests : ScopeSession
    {
        [Fact]
        public void ConnectIdentifyAndClose()
        {
            var scope = Open();
            // The serial in the identity matches the one the session's address names; the firmware
            // revision is fixed.
            Assert.Equal("Agilent Technologies,U2701A,MY00000B12,2.21.0.9", scope.Identity(Address));
            Assert.True(scope.Close());
            // Once closed, the identity query yields the text Error instead of a reply.
            Assert.Equal("Error", scope.Identity(Address));
            Assert.False(scope.Initialize("GPIB0::7::INSTR"));
            // Neither a GPIB address nor a USB address differing in its first number opens a
            // session, even with the same serial.
            Assert.False(scope.Initialize("USB0::1234::10520::MY00000B12::0::INSTR"));
        }

        [Fact]
        public void ResetAndPresetRestoreThePowerOnState()
        {
            var scope = Open();
            scope.SetChannelCoupling("AC", 0);
            scope.SetTriggerContinuous("NORMAL");
            Assert.True(scope.SetRange(0, 4));
            scope.SetChannelEnable(1, true);
            // Reset and Preset each restore the power-on table: DC coupling, AUTO sweep, CH1 on
            // and CH2 off.
            Assert.True(scope.Reset());
            Assert.Equal("DC", scope.GetChannelCoupling(0));
            Assert.Equal("AUTO", scope.GetTriggerContinuous());
            Assert.Equal(1, scope.GetChannelEnable(0));
            Assert.Equal(0, scope.GetChannelEnable(1));

            Assert.True(scope.SetRange(0, 4));
            scope.SetChannelEnable(0, false);
            scope.SetProbeAttenuation(10, 0);
            scope.SetAcquisitionType("PEAK");
            Assert.True(scope.Preset());
            // Power-on is 1 V a division, and eight divisions read as an 8 V range.
            Assert.Equal(8, scope.GetRange(0));
            Assert.Equal(1, scope.GetProbeAttenuation(0));
            Assert.Equal("NORMAL", scope.GetAcquisitionType());
            Assert.Equal("POSITIVE", scope.GetTriggerEdgeSlope());
            Assert.Equal(1, scope.GetChannelEnable(0));
        }

        [Fact]
        public void ChannelCoupling()
        {
            var scope = Open();
            Assert.True(scope.SetChannelCoupling("AC", 1));
            Assert.Equal("AC", scope.GetChannelCoupling(1));
            Assert.Equal("DC", scope.GetChannelCoupling(0));
            // Index 2 addresses the math channel, which keeps its own coupling.
            Assert.True(scope.SetChannelCoupling("AC", 2));
            Assert.Equal("AC", scope.GetChannelCoupling(2));
            // GND is not among the accepted couplings and throws rather than returning false.
            Assert.Throws<Exception>(() => scope.SetChannelCoupling("GND", 0));
        }

        [Fact]
        public void ChannelAndMathEnable()
        {
            var scope = Open();
            Assert.True(scope.SetChannelEnable(1, true));
            Assert.Equal(1, scope.GetChannelEnable(1));
            Assert.True(scope.SetChannelEnable(2, true));
            Assert.Equal(1, scope.GetChannelEnable(2));
            Assert.True(scope.SetChannelEnable(1, false));
            Assert.Equal(0, scope.GetChannelEnable(1));
            // An index past the math channel reads back 3, and setting it throws.
            Assert.Equal(3, scope.GetChannelEnable(4));
            Assert.Throws<Exception>(() => scope.SetChannelEnable(4, true));
        }

        [Fact]
        public void ProbeAttenuation()
        {
            var scope = Open();
            Assert.True(scope.SetProbeAttenuation(10, 0));
            Assert.Equal(10, scope.GetProbeAttenuation(0));
            // CH2 keeps its power-on probe factor of 1 when CH1 changes.
            Assert.Equal(1, scope.GetProbeAttenuation(1));
            Assert.True(scope.SetProbeAttenuation(10, 2));
            Assert.Equal(10, scope.GetProbeAttenuation(2));
        }

        [Fact]
        public void VerticalRangeWithinTheProbesSteps()
        {
            var scope = Open();
            Assert.True(scope.SetRange(0, 4));
            Assert.Equal(4, scope.GetRange(0));
            // With a 1:1 probe, 100 V (12.5 V a division) is above the steps and 0.008 V (1 mV a
            // division) is below them.
            Assert.False(scope.SetRange(0, 100));
            Assert.False(scope.SetRange(0, 0.008));
            scope.SetProbeAttenuation(10, 0);
            // With a 10:1 probe the same 100 V range is accepted.
            Assert.True(scope.SetRange(0, 100));
            Assert.Equal(100, scope.GetRange(0));
            Assert.True(scope.SetRange(2, 16));
            Assert.Equal(16, scope.GetRange(2));
        }

        [Fact]
        public void OffsetWithinFourDivisions()
        {
            var scope = Open();
            scope.SetRange(0, 8);
            Assert.True(scope.SetChannelOffset(0, 3));
            Assert.Equal(3, scope.GetChannelOffset(0));
            // At 8 V range, four divisions are 4 V, so 3 V fits while 5 V is refused and the
            // previous offset stays.
            Assert.False(scope.SetChannelOffset(0, 5));
            Assert.Equal(3, scope.GetChannelOffset(0));
        }

        [Fact]
        public void BandwidthLimit()
        {
            var scope = Open();
            // Bandwidth limiting starts off, as its power-on value is 0.
            Assert.False(scope.GetBWLimit(0));
            Assert.True(scope.SetBWLimit(0, true));
            Assert.True(scope.GetBWLimit(0));
            Assert.True(scope.SetBWLimit(2, true));
            Assert.True(scope.GetBWLimit(2));
        }

        [Fact]
        public void TriggerSweepAndModifier()
        {
            var scope = Open();
            Assert.True(scope.SetTriggerContinuous("NORMAL"));
            Assert.Equal("NORMAL", scope.GetTriggerContinuous());
            // The sweep reads NORMAL through one getter and its short form NORM through the other,
            // since both read the same setting.
            Assert.Equal("NORM", scope.GetTriggerModifier());
            Assert.True(scope.SetTriggerModifier("AUTO"));
            Assert.Equal("AUTO", scope.GetTriggerContinuous());
            Assert.False(scope.SetTriggerContinuous("SINGLE"));
            // SINGLE is accepted by neither setter.
            Assert.False(scope.SetTriggerModifier("SINGLE"));
        }

        [Fact]
        public void TriggerCoupling()
        {
            var scope = Open();
            Assert.Equal("DC", scope.GetTriggerCoupling());
            Assert.True(scope.SetTriggerCoupling("LFR"));
            Assert.Equal("LFR", scope.GetTriggerCoupling());
        }

        [Fact]
        public void TriggerHoldoff()
        {
            var scope = Open();
            Assert.True(scope.SetTriggerHoldoff(1e-6));
            Assert.Equal(1e-6, scope.GetTriggerHoldoff());
            // A negative holdoff throws instead of returning false.
            Assert.Throws<Exception>(() => scope.SetTriggerHoldoff(-1));
        }

        [Fact]
        public void TriggerLevelWithinTheSourceChannelsRange()
        {
            var scope = Open();
            scope.SetRange(0, 8);
            Assert.True(scope.SetTriggerLevel(0.5));
            Assert.Equal(0.5, scope.GetTriggerLevel());
            // With CH1 as the source at 1 V a division, the level must stay within ±4 V, so 5 V is
            // refused.
            Assert.False(scope.SetTriggerLevel(5));
            scope.SetRange(0, 40);
            // At 40 V range (5 V a division) the window widens to ±20 V, so 5 V is accepted.
            Assert.True(scope.SetTriggerLevel(5));
            Assert.Equal(5, scope.GetTriggerLevel());
        }

        [Fact]
        public void TriggerSource()
        {
            var scope = Open();
            // The power-on source reads back in its long form CHANNEL1.
            Assert.Equal("CHANNEL1", scope.GetTriggerSource());
            Assert.True(scope.SetTriggerSource("CHANNEL2"));
            Assert.Equal("CHANNEL2", scope.GetTriggerSource());
            Assert.True(scope.SetTriggerSource("EXT"));
            Assert.Equal("EXT", scope.GetTriggerSource());
            // LINE is not an accepted source and throws.
            Assert.Throws<Exception>(() => scope.SetTriggerSource("LINE"));
        }

        [Fact]
        public void TriggerType()
        {
            var scope = Open();
            Assert.Equal("EDGE", scope.GetTriggerType());
            Assert.True(scope.SetTriggerType("TV"));
            Assert.Equal("TV", scope.GetTriggerType());
            Assert.True(scope.SetTriggerType("WIDTH"));
            Assert.Equal("WIDTH", scope.GetTriggerType());
            Assert.True(scope.SetTriggerType("GLITCH"));
            Assert.Equal("GLITCH", scope.GetTriggerType());
            // A reset leaves the edge trigger, whatever type was set before it.
            scope.SetTriggerType("WIDTH");
            scope.Reset();
            Assert.Equal("EDGE", scope.GetTriggerType());
        }

        [Fact]
        public void TriggerEdgeSlope()
        {
            var scope = Open();
            Assert.Equal("POSITIVE", scope.GetTriggerEdgeSlope());
            Assert.True(scope.SetTriggerEdgeSlope("NEGATIVE"));
            Assert.Equal("NEGATIVE", scope.GetTriggerEdgeSlope());
        }

        [Fact]
        public void TriggerGlitchConditionPolarityAndWidth()
        {
            var scope = Open();
            Assert.Equal("GREATERTHAN", scope.GetTriggerGlitchCondition());
            Assert.Equal(1.6e-8, scope.GetTriggerGlitchWidth());
            Assert.True(scope.SetTriggerGlitchCondition("LESSTHAN"));
            Assert.Equal("LESSTHAN", scope.GetTriggerGlitchCondition());
            Assert.True(scope.SetTriggerGlitchWidth(2e-8));
            Assert.Equal(2e-8, scope.GetTriggerGlitchWidth());
            Assert.True(scope.SetTriggerGlitchPolarity("NEGATIVE"));
            Assert.Equal("NEGATIVE", scope.GetTriggerGlitchPolarity());
        }

        [Fact]
        public void TriggerTvEventLineAndFormat()
        {
            var scope = Open();
            Assert.Equal("FIE1", scope.GetTriggerTvEvent());
            Assert.True(scope.SetTriggerTvEvent("LFI2"));
            Assert.Equal("LFI2", scope.GetTriggerTvEvent());
            Assert.True(scope.SetRegister(":TRIGger:TV:MODE FIELD2LINENUMBER"));
            // The long mode name written through the raw register path still reads back as LFI2.
            Assert.Equal("LFI2", scope.GetTriggerTvEvent());
            Assert.True(scope.SetTriggerTvLineNumber(100));
            Assert.Equal(100, scope.GetTriggerTvLineNumber());
            Assert.True(scope.SetTriggerTvSignalFormat("PAL"));
            Assert.Equal("PAL", scope.GetTriggerTvSignalFormat());
        }

        [Fact]
        public void TriggerWidthConditionPolarityAndValues()
        {
            var scope = Open();
            Assert.True(scope.SetTriggerWidthCondition("RANGE"));
            Assert.Equal("RANGE", scope.GetTriggerWidthCondition());
            Assert.True(scope.SetTriggerWidthPolarity("NEGATIVE"));
            Assert.Equal("NEGATIVE", scope.GetTriggerWidthPolarity());
            Assert.True(scope.SetTriggerWidthValues(1e-6, 1e-8));
            double[] width = new double[2];
            Assert.True(scope.GetTriggerWidthValues(ref width));
            Assert.Equal(new double[] { 1e-6, 1e-8 }, width);
            // The first width must exceed the second; passing them swapped throws.
            Assert.Throws<Exception>(() => scope.SetTriggerWidthValues(1e-8, 1e-6));
        }

        [Fact]
        public void Interpolation()
        {
            var scope = Open();
            // Interpolation reads true from its power-on value of 1.
            Assert.True(scope.GetAcquisitionInterpolation());
            Assert.True(scope.SetAcquisitionInterpolation(false));
            Assert.False(scope.GetAcquisitionInterpolation());
        }

        [Fact]
        public void TimePerRecord()
        {
            var scope = Open();
            Assert.True(scope.SetAcquisitionTimePerRecord(0.01));
            Assert.Equal(0.01, scope.GetAcquisitionTimePerRecord());
        }

        [Fact]
        public void StartTime()
        {
            var scope = Open();
            Assert.True(scope.SetAcquisitionStartTime(0.001));
            Assert.Equal(0.001, scope.GetAcquisitionStartTime());
        }

        [Fact]
        public void AcquisitionTypeAndAverages()
        {
            var scope = Open();
            Assert.Equal("NORMAL", scope.GetAcquisitionType());
            Assert.True(scope.SetAcquisitionType("AVERAGE"));
            Assert.Equal("AVERAGE", scope.GetAcquisitionType());
            Assert.True(scope.SetAcquisitionNumberOfAverages(64));
            Assert.Equal(64, scope.GetAcquisitionNumberOfAverages());
            // HRES is refused with false.
            Assert.False(scope.SetAcquisitionType("HRES"));
        }

        [Fact]
        public void ErrorQueryGivesTheErrorThenNoError()
        {
            var scope = Open();
            // BOGus shortens to BOG, because the fourth letter of BOGUS is a vowel. No setting has
            // that key, so a -113 error is queued and the register read gives -999.
            Assert.Equal(-999, scope.GetRegister(":BOGus?"));
            Assert.Equal("-113,\"Undefined header\"", scope.GetErrorQuery());
            // The queue yields its error once; when it is empty, the query answers with the
            // no-error text.
            Assert.Equal("+0,\"No error\"", scope.GetErrorQuery());
        }

        [Fact]
        public void CalibrationDateTimeAndLabel()
        {
            var scope = Open();
            // The power-on calibration date reads 01.01.10.
            Assert.Equal("01.01.10", scope.GetCalibrationDate());
            Assert.True(scope.Calibrate());
            // Calibrating stamps the current date and time, so the date matches today in dd.MM.yy
            // form.
            Assert.Equal(DateTime.Now.ToString("dd.MM.yy"), scope.GetCalibrationDate());
            Assert.Matches(new Regex(@"^\d\d:\d\d:\d\d$"), scope.GetCalibrationTime());
            Assert.Equal("1.00", scope.GetCalibrationLabel());
        }

        [Fact]
        public void OperationCompleteSelfTestAndStatusByte()
        {
            var scope = Open();
            Assert.Equal(1, scope.GetOperationComplete());
            Assert.Equal(0, scope.TST());
            Assert.Equal(0, scope.Read_STB());
            scope.GetRegister(":BOGus?");
            // With an error waiting in the queue, the status byte reads 4, and 0 once the queue is
            // empty.
            Assert.Equal(4, scope.Read_STB());
        }

        [Fact]
        public void ServiceRequestRegistersAndClear()
        {
            var scope = Open();
            Assert.Equal(0, scope.GetRegister("*SRE?"));
            // A status register that was never written reads 0 instead of raising an
            // undefined-header error.
            Assert.Equal(0, scope.GetRegister(":STAT:OPER:COND?"));
            Assert.Equal(0, scope.GetRegister(":STAT:QUES:ENAB?"));
            Assert.Equal(0, scope.Read_STB());
            Assert.True(scope.SetConfigureServiceRequest("*SRE 32"));
            Assert.Equal(32, scope.GetRegister("*SRE?"));
            Assert.True(scope.SetRegister(":STATus:OPERation:ENABle 5"));
            // A query sent as a command: its answer, left unread, is not read as the next one.
            Assert.True(scope.SetConfigureServiceRequest("*SRE?"));
            // The lower-case query shortens to the same STAT:OPER:ENAB key as the long header
            // written above, so it reads back 5.
            Assert.Equal(5, scope.GetRegister("stat:oper:enab?"));
            Assert.Equal(-999, scope.GetRegister(":BOGus?"));
            Assert.True(scope.Clear());
            Assert.Equal(0, scope.Read_STB());
            // Clear empties the error queue that BOGus filled, so the status byte returns to 0 and
            // the error query has nothing to report.
            Assert.Equal("+0,\"No error\"", scope.GetErrorQuery());
        }

        [Fact]
        public void MathOperation()
        {
            var scope = Open();
            Assert.True(scope.MathFunctionOperation("SUBTRACT", true));
            // POWER is not an accepted operation, so the call reports false.
            Assert.False(scope.MathFunctionOperation("POWER", false));
        }

        [Fact]
        public void SynchronizationStateAndGeographicalAddress()
        {
            var scope = Open();
            Assert.Equal("NONE", scope.GetSynchronizationState());
            Assert.True(scope.SetSynchronizationState("MASTER", 1));
            // MASTER with address 1 reads back in short form with the address list appended.
            Assert.Equal("MAST, (@1)", scope.GetSynchronizationState());
            Assert.True(scope.SetSynchronizationState("STAR", 0));
            Assert.Equal("STRG", scope.GetSynchronizationState());
            // PEER is refused with false.
            Assert.False(scope.SetSynchronizationState("PEER", 0));
            // The stored pair 1,2 reads back with a space after the comma.
            Assert.Equal("1, 2", scope.GetGeographicalAddress());
        }
    }
}
