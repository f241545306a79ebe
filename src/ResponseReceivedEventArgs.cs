using NMEA.OSP;
using NmeaParser.Nmea;
using System;

namespace NMEA
{
    /// <summary>
    /// Arguments used to give information about the response
    /// </summary>
    public class ResponseReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Flag if response has been received within timeout or not
        /// </summary>
        public bool ReponseReceivedSuccess { get; set; }

        /// <summary>
        /// Returns the Nmea response
        /// </summary>
        public NmeaMessage NmeaMessage { get; set; }

        /// <summary>
        /// Returns the OSP response
        /// </summary>
        public OspMessage OspMessage { get; set; }
    }
}
