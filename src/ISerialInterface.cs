namespace NMEA
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading.Tasks;

    /// <summary>
    /// Definition of the serial interface.
    /// </summary>
    public interface ISerialInterface
    {
        /// <summary>
        /// The event signaling connection loss.
        /// </summary>
        event EventHandler<EventArgs> ConnectionLost;

        /// <summary>
        /// Opens a connection to a desired comport.
        /// </summary>
        /// <param name="comPort">The com port to use.</param>
        /// <param name="baudrate">The baud rate.</param>
        /// <returns>Returns true upon success.</returns>
        bool OpenConnection(string comPort, int baudrate);

        /// <summary>
        /// Closes the connection.
        /// </summary>
        /// <returns>Returns true upon success.</returns>
        bool CloseConnection();

        /// <summary>
        /// Empties receiver buffer.
        /// </summary>
        /// <returns>Returns true upon success.</returns>
        bool EmptyRxBuffer();

        /// <summary>
        /// Empties transmit buffer.
        /// </summary>
        /// <returns>Returns true upon success.</returns>
        bool EmptyTxBuffer();

        /// <summary>
        /// Sends a given amount of bytes.
        /// </summary>
        /// <param name="data">The data to send.</param>
        /// <param name="dataLength">Amount of bytes to send.</param>
        /// <returns>Returns true upon success.</returns>
        bool SendBytes(byte[] data, int dataLength);

        /// <summary>
        /// Sends a given amount of bytes.
        /// </summary>
        /// <param name="data">The data to send.</param>
        /// <param name="dataLength">Amount of bytes to send.</param>
        /// <returns>Returns true upon success.</returns>
        Task<bool> SendBytesAsync(byte[] data, int dataLength);

        /// <summary>
        /// Reads a number of bytes.
        /// </summary>
        /// <param name="bytesToRead">The number of bytes to read.</param>
        /// <returns>Returns read bytes.</returns>
        byte[] ReadBytes(int bytesToRead);

        /// <summary>
        /// Reads a number of bytes.
        /// </summary>
        /// <param name="bytesToRead">The number of bytes to read.</param>
        /// <returns>Returns read bytes.</returns>
        Task<byte[]> ReadBytesAsync(int bytesToRead);

        /// <summary>
        /// Gets list of all port names.
        /// </summary>
        string[] PortNames { get; }

        /// <summary>
        /// Returns true if there a connection to a port.
        /// </summary>
        bool IsConnectionOpen { get; }

        /// <summary>
        /// Gets or sets a selected comport.
        /// </summary>
        int Baudrate { get; set; }

        /// <summary>
        /// Gets amount of bytes available iin the receive buffer.
        /// </summary>
        int BytesAvailable { get; }
    }
}
