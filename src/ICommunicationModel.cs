namespace NMEA
{
    using NmeaParser;
    using NmeaParser.Nmea;
    using NMEA.OSP;
    using System;
    using System.Threading;

    /// <summary>
    /// Interface for the IO provider.
    /// </summary>
    internal interface ICommunicationModel
    {
        #region Events

        /// <summary>
        /// Signals new response received.
        /// </summary>
        event EventHandler<ResponseReceivedEventArgs> ResponseReceived;

        /// <summary>
        /// Signals change of communication state.
        /// </summary>
        event EventHandler<EventArgs> CommunicationOpenChanged;

        /// <summary>
        /// Signals change of used protocol.
        /// </summary>
        event EventHandler<EventArgs> UsedProtocolChanged;

        /// <summary>
        /// Signals change of baud rate.
        /// </summary>
        event EventHandler<EventArgs> BaudrateChanged;
        #endregion Events

        /// <summary>
        /// Gets serial interface.
        /// </summary>
        ISerialInterface SerialInterface { get; }

        /// <summary>
        /// Gets pin control interface.
        /// </summary>
        IPinControl PinInterface { get; }

        /// <summary>
        /// Gets all supported Baudrates.
        /// </summary>
        string[] SupportedBaudrates { get; }

        /// <summary>
        /// Gets or sets a current baudrate.
        /// </summary>
        int Baudrate { get; set; }

        /// <summary>
        /// Gets COM port names.
        /// </summary>
        string[] PortNames { get; }

        /// <summary>
        /// Gets or sets connection state.
        /// </summary>
        bool CommunicationOpen { get; set; }

        /// <summary>
        /// Gets the number of bytes available in buffer.
        /// </summary>
        int BytesAvailable { get; }

        /// <summary>
        /// Opens a connection to a COM port.
        /// </summary>
        /// <param name="comPort">The COM port name.</param>
        /// <param name="baudrate">The baudrate.</param>
        /// <returns>Returns true on success otherwise false.</returns>
        bool OpenConnection(string comPort, int baudrate);

        /// <summary>
        /// Closes the connection to the COM port.
        /// </summary>
        /// <returns>Returns true on success otherwise false.</returns>
        bool CloseConnection();

        /// <summary>
        /// Empties serial interface buffers.
        /// </summary>
        /// <returns>Returns true on success otherwise false.</returns>
        bool EmptyBuffers();

        /// <summary>
        /// Read desired amount of bytes as a byte array.
        /// </summary>
        /// <param name="numberBytesToRead">Length of the expected reply.</param>
        /// <returns>The data as a byte array.</returns>
        byte[] ReadBytes(int numberBytesToRead);

        /// <summary>
        /// Gets or sets the used protocol.
        /// </summary>
        CommunicationModel.Protocol UsedProtocol { get; set; }

        /// <summary>
        /// Gets or sets the receiver name.
        /// </summary>
        CommunicationModel.ModuleName NameConnectedModule { get; set; }

        /// <summary>
        /// Sends a NMEA sentence without waiting for a response.
        /// </summary>
        /// <param name="nmeaSentenceToSend">NMEA sentence to send.</param>
        /// <returns>Returns true if send was successful otherwise false.</returns>
        bool SendNmeaSentence(string nmeaSentenceToSend);

        /// <summary>
        /// Sends a NMEA sentence and waits for the response.
        /// </summary>
        /// <param name="nmeaSentenceToSend">NMEA sentence to send.</param>
        /// <param name="responseHandler">Event handler for a message response.</param>
        /// <param name="timeoutInMs">Timeout to wait for the response.</param>
        /// <returns>Returns true if send was successful, otherwise false.</returns>
        bool SendNmeaSentence(string nmeaSentenceToSend, EventHandler<ResponseReceivedEventArgs> responseHandler, int timeoutInMs);

        /// <summary>
        /// Sends an OSP sentence without waiting for a response.
        /// </summary>
        /// <param name="OspToSend">OSP sentence to send.</param>
        /// <returns>Returns true if send was successful otherwise false.</returns>
        bool SendOSPSentence(string OspToSend);

        /// <summary>
        /// Sends an OSP sentence and waits for the response.
        /// </summary>
        /// <param name="OspToSend">OSP sentence to send.</param>
        /// <param name="responseHandler">Event handler for a message response.</param>
        /// <param name="timeoutInMs">Timeout to wait for the response.</param>
        /// <returns>Returns true if send was successful, otherwise false.</returns>
        bool SendOSPSentence(string OspToSend, EventHandler<ResponseReceivedEventArgs> responseHandler, int timeoutInMs);

        /// <summary>
        /// Waits for a message response.
        /// </summary>
        /// <param name="responseHandler">Event handler for a message response.</param>
        /// <param name="timeoutInMs">Timeout to wait for the response.</param>
        void WaitForReponse(EventHandler<ResponseReceivedEventArgs> responseHandler, int timeoutInMs);

        /// <summary>
        /// Signals a message response event.
        /// </summary>
        void AwaitedReponseReceived();

        /// <summary>
        /// Handles a received, received NMEA message.
        /// </summary>
        /// <param name="nmeaMessage">The NMEA message to handle.</param>
        /// <returns>Returns true if transmission was successful otherwise false.</returns>
        bool HandleResponse(NmeaMessage nmeaMessage);

        /// <summary>
        /// Handles a received, received OSP message.
        /// </summary>
        /// <param name="ospMessage">The OSP message to handle.</param>
        /// <returns>Returns true if transmission was successful otherwise false.</returns>
        bool HandleResponse(OspMessage ospMessage);
    }
}
