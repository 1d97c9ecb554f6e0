/*
 * Declares the COM contract a client uses to drive a USB oscilloscope addressed by a VISA resource
 * string. It covers connecting and resetting, per-channel vertical settings, trigger setup,
 * acquisition timing, waveform and measurement retrieval, calibration queries, status registers
 * and synchronization lines. Most setters return bool and most getters return the value directly.
 * Waveform and width queries instead hand their data back through ref parameters.
 */
using System;
using System.EnterpriseServices; //Import the EnterpriseServices namespace
using System. Runtime. InteropServices;       //for the GuidAttribute class
using System.Reflection.Emit;


namespace Agilent . SeriesU2xxx. Scope. LinkLib {
  /// <summary>
  /// The Guid attribute fixes the interface identifier that COM clients bind to, and COM clients
  /// that bind through the vtable also depend on the order of the methods. Changing the value or
  /// reordering members breaks clients registered against this contract.
  /// </summary>
  [Guid ("248E46EB-2190-4bdd-B9B4-5B7039F47509")]
  public interface IAgilentU2701ALinkLib {
    bool Initialize (string VisaAddress);
    string Identity (string VisaAddress);
    bool Reset ();
    bool Close ();
    /// <summary>
    /// This setter takes the coupling value first and the channel second, unlike SetChannelEnable
    /// and SetRange, which take the channel first. Check argument order when calling through late
    /// binding.
    /// </summary>
    bool SetChannelCoupling (string Coupling,
                             int Channel);
    string GetChannelCoupling (int Channel);
    bool SetChannelEnable (int Channel,
                           bool Enable);
    int GetChannelEnable (int Channel);
    /// <summary>
    /// As with SetChannelCoupling, the attenuation comes before the channel here.
    /// </summary>
    bool SetProbeAttenuation (int PAttenuation,
                              int Channel);
    int GetProbeAttenuation (int Channel);
    bool SetRange (int Channel,
                   double Range);
    double GetRange (int Channel);

    bool SetTriggerContinuous (string Sweep);
    string GetTriggerContinuous ();
    bool SetTriggerCoupling (string Coupling);
    string GetTriggerCoupling ();
    bool SetTriggerHoldoff (double Holdoff);
    double GetTriggerHoldoff ();
    bool SetTriggerLevel (double Level);
    double GetTriggerLevel ();
    bool SetTriggerSource (string Source);
    string GetTriggerSource ();
    bool SetTriggerType (string Type);
    string GetTriggerType ();
    bool SetTriggerEdgeSlope (string Slope);
    string GetTriggerEdgeSlope ();
    bool SetTriggerGlitchCondition (string Condition);
    string GetTriggerGlitchCondition ();
    bool SetTriggerGlitchPolarity (string Polarity);
    string GetTriggerGlitchPolarity ();
    bool SetTriggerTvEvent (string Event);
    string GetTriggerTvEvent ();
    bool SetTriggerTvLineNumber (int LineNumber);
    int GetTriggerTvLineNumber ();
    bool SetTriggerTvSignalFormat (string Standard);
    string GetTriggerTvSignalFormat ();

    bool SetChannelOffset (int Channel,
                           double Offset);
    double GetChannelOffset (int Channel);
    bool SetAcquisitionInterpolation (bool Interpolation);
    bool GetAcquisitionInterpolation ();
    double GetAcquisitionSampleRate (int Channel);
    int GetAcquisitionRecordLength ();
    bool SetAcquisitionTimePerRecord (double TimePerRecord);
    double GetAcquisitionTimePerRecord ();

    /// <summary>
    /// The array is passed by ref, so the implementation can replace it with one of its own size.
    /// The x-axis spacing and origin come back through the other two ref arguments alongside the
    /// samples.
    /// </summary>
    bool GetMeasurementFetchWaveform (ref double[] Waveform,
                                      int Channel,
                                      ref double Xincreament,
                                      ref double Xorigin);
    /// <summary>
    /// Differs from the fetch variant only by MaxTimeMilliseconds, a wait bound in milliseconds.
    /// </summary>
    bool GetMeasurementReadWaveform (ref double[] Waveform,
                                     int Channel,
                                     int MaxTimeMilliseconds,
                                     ref double Xincreament,
                                     ref double Xorigin);
    double GetMeasurementFetchWaveformMeasurement (string MeasurementType,
        int Channel);
    /// <summary>
    /// Same pairing as the waveform calls: the Read form adds a millisecond bound, and the Fetch
    /// form has none.
    /// </summary>
    double GetMeasurementReadWaveformMeasurement (string MeasurementType,
        int Channel,
        int MaxTimeMilliseconds);

    bool SetAcquisitionType (string Type);
    string GetAcquisitionType ();
    bool SetAcquisitionStartTime (double Time);
    double GetAcquisitionStartTime ();
    bool SetTriggerGlitchWidth (double Width);
    double GetTriggerGlitchWidth ();
    bool SetMeasurementsAbort ();
    bool SetMeasurementsAutoSetup ();
    bool SetMeasurmentsRun ();
    string GetMeasurementsStatus ();
    bool SetAcquisitionNumberOfAverages (int Avarage);
    int GetAcquisitionNumberOfAverages ();

    string GetErrorQuery ();

    bool SetTriggerWidthCondition (string Condition);
    string GetTriggerWidthCondition ();
    bool SetTriggerWidthPolarity (string Polarity);
    string GetTriggerWidthPolarity ();
    bool SetTriggerWidthValues (double Width1,
                                double Width2);
    /// <summary>
    /// The setter takes two separate doubles, but the getter returns its widths through a ref array
    /// that the implementation may reallocate.
    /// </summary>
    bool GetTriggerWidthValues (ref double[] Width);

    //Calibration
    bool Calibrate ();
    string GetCalibrationDate ();
    string GetCalibrationTime ();
    string GetCalibrationLabel ();

    int GetOperationComplete ();


    //Register
    bool SetConfigureServiceRequest (string Query);
    int GetRegister (string Query);
    bool SetRegister (string Query);

    bool Clear ();
    bool Preset ();
    /// <summary>
    /// Returns the status byte as a 16-bit short rather than a byte.
    /// </summary>
    short Read_STB ();
    int TST ();

    bool SetTriggerModifier (string mode);
    string GetTriggerModifier ();
    bool GetTriggerStatus ();

    bool GetBWLimit (int Channel);
    bool SetBWLimit (int Channel, bool onoff);
    bool MathFunctionOperation (string Operation, bool Reverse);
    bool SetSynchronizationState (string State, int Line);
    string GetSynchronizationState ();
    string GetGeographicalAddress ();
    /// <summary>
    /// The raw bytes come back through a ref array, and their count comes back separately through
    /// the ref length argument.
    /// </summary>
    bool GetFullWaveform (ref byte[] Data, int Channel, ref int length);
  }
}
