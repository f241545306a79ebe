using System;
using System.Linq;
using System.Timers;
using System.Threading;
using System.Windows.Forms;
using NMEA.OSP;
using NmeaParser.Nmea;
using NmeaParser.Nmea.Psrf;
using NmeaParser;

namespace NMEA
{
    /// <summary>
    /// Implements the ICommunicationModel interface to manage all available hardware interfaces,
    /// protocols and possible different baudrates.
    /// </summary>
    public class CommunicationModel : ICommunicationModel
    {
        #region Enums
        /// <summary>
        /// The numbers are fixed explicitly. UNKNOWN = 0 is what an unset field holds.
        /// </summary>
        public enum ResetMode
        {
            UNKNOWN = 0,
            PIN_RESET = 1,
            COLD_START = 2,
            WARM_START = 3,
            HOT_START = 4,
            FACTORY_RESET = 5,
        }
        public enum Protocol
        {
            /// <summary>
            /// Hardware uses Nmea protocol
            /// </summary>
            NMEA,
            /// <summary>
            /// Hardware uses OSP protocol
            /// </summary>
            OSP,
            /// <summary>
            /// The model starts with Unknown and returns to it whenever a close succeeds.
            /// </summary>
            Unknown
        }

        /// <summary>
        /// Supported module names
        /// </summary>
        public enum ModuleName
        {
            /// <summary>
            /// Unknown is the first member and so the default. The presenter treats it as no valid
            /// module selected.
            /// </summary>
            Unknown,
            ErinomeI,
            ErinomeII,
            ElaraI,
            ElaraII,
        }


        #endregion

        #region Attributes
        /// <summary>
        /// Contains all supported Baudrates
        /// </summary>
        private static readonly string[] supportedBaudrates = { "4800", "9600", "19200", "38400", "57600", "115200", "230400", "460800", "921600" };

        /// <summary>
        /// Keeps track of the selected response timer
        /// </summary>
        private System.Timers.Timer responseTimer;

        /// <summary>
        /// Defines the used update protocol
        /// </summary>
        private Protocol usedProtocol;

        /// <summary>
        /// Flag if serial communication is open
        /// </summary>
        private bool communicationOpen;

        #endregion

        #region Properties

        /// <summary>
        /// Returns the serial interface for serial communication.
        /// </summary>
        public ISerialInterface SerialInterface { get; }

        /// <summary>
        /// Returns the pin control interface, containing all methods to use pins.
        /// </summary>
        public IPinControl PinInterface { get; }

        /// <summary>
        /// Contains all supported Baudrates
        /// </summary>
        public string[] SupportedBaudrates
        {
            // This returns the static array itself, shared by every instance.
            get
            {
                return supportedBaudrates;
            }
        }

        /// <summary>
        /// Contains the baudrate that has been used for the communication.
        /// </summary>
        public int Baudrate
        {
            get
            {
                return this.SerialInterface.Baudrate;
            }
            set
            {
                // Rates are matched as text against SupportedBaudrates. A rate that is not listed,
                // or equals the current one, is ignored silently and raises no BaudrateChanged.
                if (SupportedBaudrates.Contains(value.ToString()) && (Baudrate != value))
                {
                    this.SerialInterface.Baudrate = value;
                    // inform all listeners about changed Baudrate
                    EventHelper.InvokeEventsInThread(this.BaudrateChanged, this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Returns the available connected COM ports that are available for command and
        /// control communication from the PC.
        /// </summary>
        public string[] PortNames
        {
            get
            {
                // The result is never null: with no serial interface it is a single empty name.
                string[] comPortNames = { "" };

                if (null != this.SerialInterface)
                {
                    comPortNames = this.SerialInterface.PortNames;
                }

                return comPortNames;
            }
        }

        /// <summary>
        /// Returns the number of bytes that are available in the serial interfaces input buffer.
        /// </summary>
        public int BytesAvailable
        {
            get
            {
                return this.SerialInterface.BytesAvailable;
            }
        }

        /// <summary>
        /// Contains the protocol that is used by the update device
        /// </summary>
        public Protocol UsedProtocol
        {
            get
            {
                return this.usedProtocol;
            }
            set
            {
                // The event fires only on an actual change, so assigning the same protocol again
                // raises nothing.
                if (value != this.usedProtocol)
                {
                    this.usedProtocol = value; // Informs the observers about the connection changes
                    EventHelper.InvokeEventsInThread(this.UsedProtocolChanged, this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Contains the Module name that is connected to the tool
        /// </summary>
        public ModuleName NameConnectedModule { get; set; }

        /// <summary>
        /// Used to inform that communication is open.
        /// </summary>
        public bool CommunicationOpen
        {
            get { return this.communicationOpen; }
            set
            {
                // The event fires only on an actual change, so updating this after every open or
                // close attempt is harmless.
                if (value != this.communicationOpen)
                {
                    this.communicationOpen = value; // Informs the observers about the connection changes
                    EventHelper.InvokeEventsInThread(this.CommunicationOpenChanged, this, EventArgs.Empty);
                }
            }
        }

        #endregion
        #region Events
        /// <summary>
        /// Indicates that the communication type has changed
        /// </summary>
        public event EventHandler<EventArgs> UsedProtocolChanged;

        /// <summary>
        /// Indicates that the communication is openend or closed
        /// </summary>
        public event EventHandler<EventArgs> CommunicationOpenChanged;

        /// <summary>
        /// Invoked when the Baudrate was changed.
        /// </summary>
        public event EventHandler<EventArgs> BaudrateChanged;

        /// <summary>
        /// Invoked when response in received
        /// </summary>
        public event EventHandler<ResponseReceivedEventArgs> ResponseReceived;
        #endregion
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CommunicationModel()
        {
            // One FTDIConnection object serves as both the serial and the pin interface, so pin
            // operations act on the same device that carries the data.
            var ftdiConnection = new FTDIConnection();
            this.SerialInterface = ftdiConnection;
            this.PinInterface = ftdiConnection;
            this.usedProtocol = Protocol.Unknown;

            // Subscribed for the model's lifetime. ConnectionLost closes the port and updates
            // CommunicationOpen.
            this.SerialInterface.ConnectionLost += this.ConnectionLost;
        }

        #endregion
        #region Methods
        #region Serial Communication
        /// <summary>
        /// Opens the serial interface in order to communicate with the
        /// DUT.
        /// </summary>
        /// <param name="comPort">Serial COM-port</param>
        /// <param name="baudrate">Serial COM-port baudrate</param>
        /// <returns>Success True:  Connection open
        ///                  False: Connection closed</returns>
        public bool OpenConnection(string comPort, int baudrate)
        {
            bool success = false;
            if (null != this.SerialInterface)
            {
                // Close the port if it already open
                if (true == this.SerialInterface.IsConnectionOpen)
                {
                    // Reopening always closes first. That close also resets UsedProtocol to
                    // Unknown, so the protocol has to be detected again.
                    this.CloseConnection();
                }

                success = this.SerialInterface.OpenConnection(comPort, baudrate);
                if (success)
                {
                    // Bytes left over from before the open are discarded, so the first read sees
                    // only data from this connection.
                    this.SerialInterface.EmptyRxBuffer();
                    this.SerialInterface.EmptyTxBuffer();
                }

                // Updates the CommunicationOpen property
                this.CommunicationOpen = this.SerialInterface.IsConnectionOpen;
            }
            return success;
        }

        /// <summary>
        /// Closes serial connection
        /// The CommunicationOpenChanged event will be trigged if the communication
        /// is changed from open to closed.
        /// </summary>
        public bool CloseConnection()
        {
            bool success = false;
            if (null != this.SerialInterface)
            {
                success = this.SerialInterface.CloseConnection();
                if (success)
                {
                    this.SerialInterface.EmptyRxBuffer();
                    this.SerialInterface.EmptyTxBuffer();
                    // A closed port has no protocol. The change fires UsedProtocolChanged, which
                    // refreshes the presenter's view.
                    this.UsedProtocol = Protocol.Unknown;
                }

                // Updates the CommunicationOpen property
                this.CommunicationOpen = this.SerialInterface.IsConnectionOpen;
            }
            return success;
        }

        /// <summary>
        /// Empties the read and write-buffer
        /// </summary>
        public bool EmptyBuffers()
        {
            // The non-short-circuit & empties the Tx buffer even when emptying Rx fails. The
            // result is true only if both succeed.
            return this.SerialInterface.EmptyRxBuffer() & this.SerialInterface.EmptyTxBuffer();
        }

        /// <summary>
        /// Gets bytes from receive buffer
        /// </summary>
        public byte[] ReadBytes(int numberBytesToRead)
        {
            return this.SerialInterface.ReadBytes(numberBytesToRead);
        }

        /// <summary>
        /// Called when the physical connection has been lost
        /// </summary>
        private void ConnectionLost(object sender, EventArgs e)
        {
            // The message box blocks whichever thread raised ConnectionLost until the user
            // dismisses it.
            this.SerialInterface.CloseConnection();
            this.CommunicationOpen = this.SerialInterface.IsConnectionOpen;
            MessageBox.Show("Connection was lost. Make sure the USB cable is plugged in corretly and reconnect");
        }

        #endregion
        #region NMEA
        /// <summary>
        /// Sends a NMEA sentence. The message has to be a complete
        /// NMEA message (e.g. '$PSRF117,16*0B<CR><LF>'
        /// </summary>
        public bool SendNmeaSentence(string nmeaSentenceToSend)
        {
            // Null handler and 0 timeout mean no reply is awaited. The send is still refused while
            // another request's reply is pending.
            return this.SendNmeaSentence(nmeaSentenceToSend, null, 0);
        }

        /// <summary>
        /// Sends a NMEA sentence. The message has to be a complete
        /// NMEA message (e.g. '$PSRF117,16*0B<CR><LF>'
        /// </summary>
        public bool SendNmeaSentence(string nmeaSentenceToSend, EventHandler<ResponseReceivedEventArgs> responseHandler, int timeoutInMs)
        {
            bool success = false;

            // Make Sure communication is only used one at a time, never send a new
            // command while listening to a response, because they do not belong together.
            if (null == this.ResponseReceived)
            {
                // CR LF is always appended: "$PSRF117,16*0B" goes out as its 14 characters plus
                // 0x0D 0x0A, 16 bytes in all.
                byte[] RS232Command = ByteASCIIConverter.ConvertASCIIStringToByteArray(nmeaSentenceToSend).Concat(new byte[] { (byte)'\r', (byte)'\n' }).ToArray();

                // Add Response Handler if user wants to wait for response
                this.WaitForReponse(responseHandler, timeoutInMs);

                // The send comes only after the handler and timer are armed, so a reply that
                // arrives at once still finds its listener.
                success = this.SerialInterface.SendBytes(RS232Command, RS232Command.Length);
            }
            return success;
        }
        #endregion
        #region OSP

        /// <summary>
        /// Sends a OSP sentence. The message has to be a complete
        /// OSP message (e.g. 'A0A2000A12123434D1FFFFFE1140003C0033003500B0B3'
        /// </summary>
        public bool SendOSPSentence(string OspToSend)
        {
            // Null handler and 0 timeout mean no reply is awaited, but the send is still refused
            // while another reply is pending.
            return this.SendOSPSentence(OspToSend, null, 0);
        }

        /// <summary>
        /// Sends a OSP sentence. The message has to be a complete
        /// OSP message (e.g. 'A0A2000A12123434D1FFFFFE1140003C0033003500B0B3'
        /// </summary>
        public bool SendOSPSentence(string OspToSend, EventHandler<ResponseReceivedEventArgs> responseHandler, int timeoutInMs)
        {
            bool success = false;

            // Make Sure communication is only used one at a time, never send a new
            // command while waiting for a response, because they do not belong together.
            if (null == this.ResponseReceived)
            {
                // An odd digit count or a non-hex character throws ArgumentException here, before
                // any handler is armed or any byte sent. "A0A2000A..." goes out as 0xA0, 0xA2,
                // 0x00, 0x0A and so on.
                byte[] RS232Command = ByteASCIIConverter.ConvertHexStringToByteArray(OspToSend);

                // Add Response Handler if user wants to wait for response
                this.WaitForReponse(responseHandler, timeoutInMs);

                success = this.SerialInterface.SendBytes(RS232Command, RS232Command.Length);
            }
            return success;
        }
        #endregion

        /// <summary>
        /// Allows to wait for a response and define a timeout. 
        /// </summary>
        public void WaitForReponse(EventHandler<ResponseReceivedEventArgs> responseHandler, int timeoutInMs)
        {
            // This does nothing unless both a handler and a positive timeout are given. The
            // overloads without a handler pass null and 0.
            if ((null != responseHandler) && (timeoutInMs > 0))
            {
                // Removing first keeps the same handler from being attached twice and called twice
                // per response.
                this.ResponseReceived -= responseHandler;
                this.ResponseReceived += responseHandler;

                // Any earlier timer is disposed, so at most one timeout is pending.
                this.responseTimer?.Dispose();
                this.responseTimer = new System.Timers.Timer(timeoutInMs);
                this.responseTimer.Elapsed += this.ResponseTimeout;
                // With AutoReset off the timer is one-shot and fires once, timeoutInMs after it is
                // enabled.
                this.responseTimer.AutoReset = false;
                this.responseTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Handler for response timer when there is a timeout.
        /// </summary>
        private void ResponseTimeout(System.Object source, ElapsedEventArgs e)
        {
            // This runs on a thread-pool thread, since the timer has no SynchronizingObject. The
            // waiting handler gets ReponseReceivedSuccess false and no message.
            ResponseReceivedEventArgs args = new ResponseReceivedEventArgs();

            args.ReponseReceivedSuccess = false;

            // Only the timer of the current wait times it out; a response may have ended it already.
            EventHandler<ResponseReceivedEventArgs> responseReceived = this.ResponseReceived;
            if ((null != responseReceived) && (source == this.responseTimer))
            {
                EventHelper.InvokeEventsInThread(responseReceived, this, args);
                // Event has to be reset after each execution
                this.AwaitedReponseReceived();
            }
        }

        /// <summary>
        /// Resets the response timer if response has been received.
        /// </summary>
        public void AwaitedReponseReceived()
        {
            // Setting the event to null drops every attached handler. That also lets the next send
            // through.
            this.ResponseReceived = null;
            // Interlocked.Exchange takes the timer atomically, so a response and a timeout
            // arriving together cannot both stop and dispose it. It also makes the source check in
            // ResponseTimeout fail for a timer already taken.
            System.Timers.Timer timer = Interlocked.Exchange(ref this.responseTimer, null);
            if (null != timer)
            {
                timer.Stop();
                timer.Dispose();
            }
        }
        #region Response Handling
        /// <summary>
        /// Handles NMEA Responses.
        /// </summary>
        public bool HandleResponse(NmeaParser.Nmea.NmeaMessage nmeaMessage)
        {
            // The handler is not removed here, so every incoming NMEA message reaches it until it
            // calls AwaitedReponseReceived or the timer ends the wait. Returns whether a handler
            // was waiting.
            EventHandler<ResponseReceivedEventArgs> responseReceived = this.ResponseReceived;
            if (null != responseReceived)
            {
                ResponseReceivedEventArgs args = new ResponseReceivedEventArgs();

                args.NmeaMessage = nmeaMessage;
                args.ReponseReceivedSuccess = true;

                EventHelper.InvokeEventsInThread(responseReceived, this, args);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Handles OSP Responses.
        /// </summary>
        public bool HandleResponse(OspMessage ospMessage)
        {
            // Same as the NMEA overload: every OSP message reaches the waiting handler until the
            // handler or the timeout ends the wait.
            EventHandler<ResponseReceivedEventArgs> responseReceived = this.ResponseReceived;
            if (null != responseReceived)
            {
                ResponseReceivedEventArgs args = new ResponseReceivedEventArgs();

                args.OspMessage = ospMessage;
                args.ReponseReceivedSuccess = true;

                EventHelper.InvokeEventsInThread(responseReceived, this, args);
                return true;
            }
            return false;
        }
        #endregion

        #region GPIO
        /// <summary>
        /// Resets the module via the reset pin
        /// </summary>
        public void Reset(EventHandler<ResponseReceivedEventArgs> responseHandler, int timeout)
        {
            // Add Response Handler if user wants to wait for response
            this.WaitForReponse(responseHandler, timeout);

            // The handler is armed even without a pin interface. In that case only the timeout can
            // end the wait.
            if (null != this.PinInterface)
            {
                this.PinInterface.PinReset();
            }
        }

        /// <summary>
        /// Toggles the On/Off pin, or sends a shutdown command if no pin control is available
        /// </summary>
        public void PowerOnOff(EventHandler<ResponseReceivedEventArgs> responseHandler, int timeout)
        {
            // Add Response Handler if user wants to wait for response
            this.WaitForReponse(responseHandler, timeout);

            // Without pin control the command depends on the protocol: NMEA gets PSRF117, and any
            // other value, Unknown included, gets the OSP MID205 message.
            if (null != this.PinInterface)
            {
                this.PinInterface.PinOnOffToggle();
            }
            else
            {
                if (this.UsedProtocol == Protocol.NMEA)
                {
                    string psrfCommand = Psrf117.CreateNewPsrf117Command();
                    this.SendNmeaSentence(psrfCommand);
                }
                else
                {
                    string ospCommand = MID205Shutdown.CreateNewMID205Command();
                    this.SendOSPSentence(ospCommand);
                }
            }
        }

        #endregion
        #endregion
    }
}
