// Stand-in for VISA, the instrument I/O library: a message-based session, in process,
// to the simulated U2701A (SimulatedU2701A.cs). Only what the driver layer's ScpiIO calls.
using System;

namespace Visa
{
    /// <summary>
    /// A VISA error, such as a resource that is not found or a read that times out.
    /// </summary>
    public class VisaException : Exception
    {
        public VisaException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A session to one instrument, opened on its VISA address.
    /// </summary>
    public class MessageBasedSession
    {
        private SimulatedU2701A device;

        private MessageBasedSession(SimulatedU2701A device)
        {
            this.device = device;
        }

        /// <summary>
        /// Opens a session on a USB address of Agilent's vendor id (2391), such as USB0::2391::10520::MY00000B12::0::INSTR.
        /// </summary>
        public static MessageBasedSession Open(string resourceName)
        {
            string[] parts = (resourceName ?? "").ToUpperInvariant().Split(new string[] { "::" }, StringSplitOptions.None);
            if (parts.Length < 5 || !parts[0].StartsWith("USB") || parts[parts.Length - 1] != "INSTR" ||
                (parts[1] != "2391" && parts[1] != "0X0957"))
            {
                throw new VisaException("VI_ERROR_RSRC_NFOUND: Insufficient location information or the requested device or resource is not present in the system.");
            }
            return new MessageBasedSession(new SimulatedU2701A(parts[3]));
        }

        /// <summary>
        /// Writes one command or query to the instrument.
        /// </summary>
        public void Write(string command)
        {
            Device.Write(command);
        }

        /// <summary>
        /// Reads the instrument's next response; throws as a VISA time-out when it has none.
        /// </summary>
        public byte[] Read()
        {
            if (Device.Output.Count == 0)
            {
                throw new VisaException("VI_ERROR_TMO: Timeout expired before operation completed.");
            }
            return Device.Output.Dequeue();
        }

        /// <summary>
        /// Closes the session.
        /// </summary>
        public void Close()
        {
            device = null;
        }

        private SimulatedU2701A Device
        {
            get
            {
                if (device == null)
                {
                    throw new VisaException("VI_ERROR_INV_OBJECT: The given session or object reference is invalid.");
                }
                return device;
            }
        }
    }
}
