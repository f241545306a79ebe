namespace NMEA
{
    using System;

    /// <summary>
    /// Interface of the custom commands view.
    /// </summary>
    internal interface ICustomCommandsView
    {
        /// <summary>
        /// Neither checksum event carries data; a handler reads the command strings and writes the
        /// results back through the settable properties below.
        /// </summary>
        event EventHandler<EventArgs> CalcNmeaChecksum;

        event EventHandler<EventArgs> CalcOSPChecksum;

        string CustomCommandFullFrame { get; set; }

        string CustomNmeaCommand { get; set; }

        string CustomNmeaChecksum { get; set; }

        string CustomOSPCommand { get; set; }

        string CustomOSPLength { get; set; }

        string CustomOSPChecksum { get; set; }
    }
}
