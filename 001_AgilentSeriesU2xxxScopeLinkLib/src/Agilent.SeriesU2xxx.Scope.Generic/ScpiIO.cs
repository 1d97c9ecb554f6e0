using System;
using System.Text;
using Visa;

namespace Agilent.SeriesU2xxx.Scope.Generic
{
    /// <summary>
    /// SCPI commands and queries over the VISA session to the scope.
    /// </summary>
    public class ScpiIO
    {
        private MessageBasedSession session;

        /// <summary>
        /// Counts the times that the instrument's settings may have changed behind the driver's copies
        /// (a new connection, a reset, a preset or an auto scale); a copy read before the current count is read again.
        /// </summary>
        internal int Epoch { get; private set; }

        /// <summary>
        /// Opens the VISA session on the address; throws when it can't.
        /// </summary>
        public void Open(string address)
        {
            session = MessageBasedSession.Open(address);
            Epoch++;
        }

        /// <summary>
        /// Closes the VISA session.
        /// </summary>
        public void Close()
        {
            if (session != null)
            {
                session.Close();
                session = null;
            }
        }

        /// <summary>
        /// Sends a command.
        /// </summary>
        public void Send(string command)
        {
            if (session == null)
            {
                throw new InvalidOperationException("The scope is not connected");
            }
            session.Write(command);
            string header = command.Trim().TrimStart(':').ToUpperInvariant();
            if (header == "*RST" || header.StartsWith("PRES") || header.StartsWith("AUT"))
            {
                Epoch++;
            }
        }

        /// <summary>
        /// Sends a query and returns the answer.
        /// </summary>
        public string Query(string query)
        {
            Send(query);
            return Encoding.ASCII.GetString(session.Read()).TrimEnd('\n');
        }

        /// <summary>
        /// Sends a query and returns the data of the definite-length binary block that answers it.
        /// </summary>
        public byte[] QueryBlock(string query)
        {
            Send(query);
            byte[] answer = session.Read();
            int digits = answer[1] - '0';
            int length = int.Parse(Encoding.ASCII.GetString(answer, 2, digits));
            byte[] data = new byte[length];
            Array.Copy(answer, 2 + digits, data, 0, length);
            return data;
        }
    }
}
