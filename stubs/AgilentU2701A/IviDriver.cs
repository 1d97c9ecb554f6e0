// Stand-in for the IVI Foundation's IVI-COM driver interfaces (Ivi.Driver.Interop): only the members
// that Example1 calls, implemented by the AgilentU2701A stand-in beside this file.
namespace Ivi.Driver.Interop
{
    /// <summary>
    /// What every IVI driver offers: its identity, its utility functions, and the session to the instrument.
    /// </summary>
    public interface IIviDriver
    {
        IIviDriverIdentity Identity { get; }

        IIviDriverUtility Utility { get; }

        bool Initialized { get; }

        void Initialize(string ResourceName, bool IdQuery, bool Reset, string OptionString);

        void Close();
    }

    /// <summary>
    /// The identity of the driver and of the instrument it drives.
    /// </summary>
    public interface IIviDriverIdentity
    {
        string Identifier { get; }

        string Revision { get; }

        string Description { get; }

        string InstrumentModel { get; }

        string InstrumentFirmwareRevision { get; }
    }

    /// <summary>
    /// The driver's utility functions.
    /// </summary>
    public interface IIviDriverUtility
    {
        /// <summary>
        /// Reads the instrument's next error: its code and message.
        /// </summary>
        void ErrorQuery(ref int ErrorCode, ref string ErrorMessage);
    }
}
