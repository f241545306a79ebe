namespace NMEA
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using NMEA.OSP;
    using NmeaParser.Nmea;

    /// <summary>
    /// Presenter of the main view: opens and closes the connection to the module, reads what the
    /// module sends and hands every message to the models and the child presenters.
    /// </summary>
    internal class MainPresenter
    {
        /// <summary>
        /// The largest OSP payload a module sends.
        /// </summary>
        private const int MaxOspPayloadLength = 1023;

        /// <summary>
        /// The longest NMEA sentence accepted, CR LF included.
        /// </summary>
        private const int MaxNmeaSentenceLength = 200;

        private readonly IMainView mainView;
        private readonly INavigationModel navigationModel;
        private readonly ICommunicationModel communicationModel;

        /// <summary>
        /// Received bytes not yet cut into messages; used by the reader thread only.
        /// </summary>
        private readonly List<byte> receiveBuffer = new List<byte>();

        /// <summary>
        /// The NMEA sentence handled last; used by the reader thread only.
        /// </summary>
        private NmeaMessage previousNmeaMessage;

        /// <summary>
        /// The satellites used of the GSA sentences that followed each other last (one GSA per system of a fix).
        /// </summary>
        private IReadOnlyList<int> satellitesUsedInFix = new int[0];

        private ConfigurationPresenter configurationPresenter;
        private NavigationPresenter navigationPresenter;
        private Thread readerThread;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainPresenter"/> class.
        /// </summary>
        /// <param name="mainView">The main view.</param>
        /// <param name="navigationModel">The navigation model kept up to date.</param>
        /// <param name="communicationModel">The connection to the module.</param>
        public MainPresenter(IMainView mainView, INavigationModel navigationModel, ICommunicationModel communicationModel)
        {
            this.mainView = mainView;
            this.navigationModel = navigationModel;
            this.communicationModel = communicationModel;

            this.mainView.ComPortNames = this.communicationModel.PortNames;
            this.mainView.ComPortBaudRates = this.communicationModel.SupportedBaudrates;

            this.mainView.UpdateComPortNames += this.UpdateComPortNames;
            this.mainView.ToggleComPort += this.ToggleComPort;
            this.mainView.CloseApp += this.CloseApp;
            this.communicationModel.CommunicationOpenChanged += this.CommunicationOpenChanged;
            this.communicationModel.UsedProtocolChanged += this.UsedProtocolChanged;
        }

        /// <summary>
        /// Adds the presenter of the configuration view, which gets every received message.
        /// </summary>
        /// <param name="configurationPresenter">The configuration presenter.</param>
        public void AddConfigurationPresenter(ConfigurationPresenter configurationPresenter)
        {
            this.configurationPresenter = configurationPresenter;
        }

        /// <summary>
        /// Adds the presenter of the navigation view, which gets every received message.
        /// </summary>
        /// <param name="navigationPresenter">The navigation presenter.</param>
        public void AddNavigatorPresenter(NavigationPresenter navigationPresenter)
        {
            this.navigationPresenter = navigationPresenter;
        }

        /// <summary>
        /// Cuts the received bytes into NMEA sentences and OSP frames and handles each complete one.
        /// Damaged messages and bytes between messages are skipped.
        /// </summary>
        /// <param name="data">The bytes received.</param>
        internal void ProcessReceivedBytes(byte[] data)
        {
            // Each pass drops bytes up to the next start marker, then waits, skips or cuts one
            // message. A length of 0 means incomplete, so the method waits for more bytes. A
            // negative length means it is not a message.
            this.receiveBuffer.AddRange(data);
            while (true)
            {
                int start = this.FindMessageStart();
                this.receiveBuffer.RemoveRange(0, start);
                // A lone '$' or A0 cannot yet be classified, so it is kept for the next read.
                if (this.receiveBuffer.Count < 2)
                {
                    return;
                }

                int length = '$' == this.receiveBuffer[0] ? this.GetNmeaSentenceLength() : this.GetOspFrameLength();
                if (0 == length)
                {
                    return;
                }

                if (0 > length)
                {
                    // Only the start byte is dropped, so a start marker inside the rejected bytes
                    // is found on the next pass.
                    this.receiveBuffer.RemoveAt(0);
                    continue;
                }

                byte[] message = this.receiveBuffer.Take(length).ToArray();
                this.receiveBuffer.RemoveRange(0, length);
                this.HandleMessage(message);
            }
        }

        /// <summary>
        /// Finds the first '$' or A0 A2 in the receive buffer.
        /// </summary>
        /// <returns>The index, or the number of bytes that can be dropped.</returns>
        private int FindMessageStart()
        {
            for (int i = 0; i < this.receiveBuffer.Count; i++)
            {
                // An A0 as the last byte counts as a start because its A2 may arrive with the next
                // read. Dropping it would lose that frame.
                if (('$' == this.receiveBuffer[i]) || ((0xA0 == this.receiveBuffer[i]) && ((i + 1 == this.receiveBuffer.Count) || (0xA2 == this.receiveBuffer[i + 1]))))
                {
                    return i;
                }
            }

            // No start marker found, so the whole buffer is dropped.
            return this.receiveBuffer.Count;
        }

        /// <summary>
        /// Gets the length of the NMEA sentence at the start of the receive buffer.
        /// </summary>
        /// <returns>The length up to LF, 0 while incomplete, -1 if it is no sentence.</returns>
        private int GetNmeaSentenceLength()
        {
            // Index 0 is the '$'. At most indices 1 to 199 are scanned, so a sentence is at most
            // 200 bytes, LF included.
            for (int i = 1; (i < this.receiveBuffer.Count) && (i < MaxNmeaSentenceLength); i++)
            {
                byte value = this.receiveBuffer[i];
                if ('\n' == value)
                {
                    return i + 1;
                }

                // A new start marker before LF means this sentence was cut off.
                if (('$' == value) || (0xA0 == value))
                {
                    return -1;
                }
            }

            // Fewer than 200 bytes without LF means wait. With 200 or more, this is taken as no
            // sentence.
            return this.receiveBuffer.Count < MaxNmeaSentenceLength ? 0 : -1;
        }

        /// <summary>
        /// Gets the length of the OSP frame at the start of the receive buffer.
        /// </summary>
        /// <returns>The frame length, 0 while incomplete, -1 if it is no frame.</returns>
        private int GetOspFrameLength()
        {
            // A0 A2 and both length bytes are needed before anything can be decided.
            if (this.receiveBuffer.Count < 4)
            {
                return 0;
            }

            // The payload length is big-endian in bytes 2 and 3. For example, 0x00 0x29 gives 41.
            int payloadLength = (this.receiveBuffer[2] << 8) + this.receiveBuffer[3];
            // A zero or oversized length marks a false start, so the reader does not wait for a
            // frame that never completes.
            if ((0 == payloadLength) || (MaxOspPayloadLength < payloadLength))
            {
                return -1;
            }

            // The frame is 2 start bytes, 2 length bytes, the payload, 2 checksum bytes and B0 B3.
            // For example, a 41-byte payload gives 49 bytes.
            int frameLength = payloadLength + 8;
            if (this.receiveBuffer.Count < frameLength)
            {
                return 0;
            }

            // Only the end marker is checked here. The whole frame, checksum included, goes to
            // OspMessage.Parse.
            return ((0xB0 == this.receiveBuffer[frameLength - 2]) && (0xB3 == this.receiveBuffer[frameLength - 1])) ? frameLength : -1;
        }

        /// <summary>
        /// Parses one message and hands it on; a damaged one is skipped.
        /// </summary>
        /// <param name="message">The sentence or frame.</param>
        private void HandleMessage(byte[] message)
        {
            // Any exception from parsing, the models or the presenters is swallowed so the reader
            // thread keeps running. The remaining steps for that message are skipped.
            try
            {
                if ('$' == message[0])
                {
                    NmeaMessage nmeaMessage = NmeaMessage.Parse(Encoding.ASCII.GetString(message));
                    // The protocol is set only after a message parsed, so damaged bytes do not
                    // change it.
                    this.communicationModel.UsedProtocol = CommunicationModel.Protocol.NMEA;
                    this.UpdateNavigationModel(nmeaMessage);
                    this.communicationModel.HandleResponse(nmeaMessage);
                    this.Output(nmeaMessage.ToString(), nmeaMessage.GetCommandString());
                }
                else
                {
                    OspMessage ospMessage = OspMessage.Parse(message);
                    this.communicationModel.UsedProtocol = CommunicationModel.Protocol.OSP;
                    this.UpdateNavigationModel(ospMessage);
                    this.communicationModel.HandleResponse(ospMessage);
                    this.Output(ospMessage.ToString(), ospMessage.GetCommandString());
                }
            }
            catch (Exception)
            {
                // A damaged message is skipped, the reader goes on.
            }
        }

        /// <summary>
        /// Writes a received message to the outputs of the configuration and the navigation view.
        /// </summary>
        /// <param name="interpreted">The interpreted text of the message.</param>
        /// <param name="raw">The message as received.</param>
        private void Output(string interpreted, string raw)
        {
            // Presenters may be added after reading has started, so missing ones are skipped. This
            // runs on the reader thread.
            if (null != this.configurationPresenter)
            {
                this.configurationPresenter.NmeaRxOutput(this.configurationPresenter.InterpreteOutputData ? interpreted : raw);
            }

            if (null != this.navigationPresenter)
            {
                this.navigationPresenter.NavOutput(this.navigationPresenter.InterpreteOutputData ? interpreted : raw);
            }
        }

        /// <summary>
        /// Updates the navigation model from a NMEA sentence.
        /// </summary>
        /// <param name="message">The NMEA sentence.</param>
        private void UpdateNavigationModel(NmeaMessage message)
        {
            if (message is Gga gga)
            {
                // GGA and GNS
                this.navigationModel.UpdateLocation(gga.Latitude, gga.Longitude, gga.Altitude);
                this.navigationModel.NumberOfSatellitesUsed = gga.NumberOfSatellites;
                // GGA and GLL carry only the time of day. It is applied once a date is known from
                // RMC, ZDA or OSP.
                this.UpdateTimeOfDay(gga.FixTime);
            }
            else if (message is Rmc rmc)
            {
                this.navigationModel.UpdateLocation(rmc.Latitude, rmc.Longitude);
                // RMC speed is in knots. For example, 10 kn times 1.852 gives 18.52 km/h, the unit
                // of VTG SpeedKmh.
                this.navigationModel.UpdateDirection(rmc.Course, rmc.Speed * 1.852);
                this.UpdateDateTime(rmc.FixTime);
            }
            else if (message is Gll gll)
            {
                this.navigationModel.UpdateLocation(gll.Latitude, gll.Longitude);
                this.UpdateTimeOfDay(gll.FixTime);
            }
            else if (message is Vtg vtg)
            {
                this.navigationModel.UpdateDirection(vtg.TrueCourseOverGround, vtg.SpeedKmh);
            }
            else if (message is Zda zda)
            {
                this.UpdateDateTime(zda.FixDateTime);
            }
            else if (message is Gsa gsa)
            {
                this.navigationModel.FixMode = gsa.FixMode;
                this.navigationModel.PositionDOP = gsa.Pdop;
                this.navigationModel.HorizontalDOP = gsa.Hdop;
                this.navigationModel.VerticalDOP = gsa.Vdop;
                // Back-to-back GSA sentences, one per system, are joined. For example, 3 GPS then
                // 2 Glonass satellites give 5. Any other sentence in between starts a new list.
                this.satellitesUsedInFix = (this.previousNmeaMessage is Gsa ? this.satellitesUsedInFix : new int[0]).Concat(gsa.SVs).ToList();
                this.navigationModel.UpdateUsedSatellites(this.satellitesUsedInFix);
            }
            else if (message is Gsv gsv)
            {
                // The first and last flags let the model collect a multi-sentence GSV set. For
                // example, message 2 of 3 is neither first nor last.
                this.navigationModel.UpdateSatelliteInformation(gsv.SVs, gsv.System, 1 == gsv.MessageNumber, gsv.MessageNumber == gsv.TotalMessages);
            }

            // Set after the branches, so the GSA check above sees the sentence before this one.
            this.previousNmeaMessage = message;
        }

        /// <summary>
        /// Updates the navigation model from an OSP message.
        /// </summary>
        /// <param name="message">The OSP message.</param>
        private void UpdateNavigationModel(OspMessage message)
        {
            if (message is MID67NavData navData)
            {
                this.navigationModel.UpdateLocation(navData.Location);
                this.navigationModel.FixMode = navData.FixMode;
                this.navigationModel.NumberOfSatellitesUsed = navData.NumberOfSatellitesUsed;
                this.navigationModel.UpdateUsedSatellites(navData.SatellitesUsed);
                this.UpdateDateTime(navData.UtcTime);
            }
            else if (message is MID67SatelliteData satelliteData)
            {
                // Entries with PRN number 0 are left out.
                List<SatelliteVehicle> satellites = satelliteData.SVs.Where(satellite => 0 != satellite.PrnNumber).ToList();
                this.navigationModel.UpdateSatelliteInformation(satellites, satelliteData.SatelliteSystem, 1 == satelliteData.MessageOrder, satelliteData.MessageOrder == satelliteData.MessageTotal);
            }
            else if (message is MID66DopValues dopValues)
            {
                this.navigationModel.PositionDOP = dopValues.PositionDOP;
                this.navigationModel.HorizontalDOP = dopValues.HorizontalDOP;
                this.navigationModel.VerticalDOP = dopValues.VerticalDOP;
            }
            else if (message is MID41 geodeticData)
            {
                this.navigationModel.UpdateLocation(geodeticData.Location);
                this.UpdateDateTime(geodeticData.UtcDateTime);
            }
        }

        /// <summary>
        /// Sets the UTC date and time where it is known.
        /// </summary>
        /// <param name="utcDateTime">The date and time, DateTime.MinValue if unknown.</param>
        private void UpdateDateTime(DateTime utcDateTime)
        {
            // MinValue marks an unknown time, so it never overwrites a known one.
            if (DateTime.MinValue != utcDateTime)
            {
                this.navigationModel.UtcDateTime = utcDateTime;
            }
        }

        /// <summary>
        /// Sets the UTC time of day, once the date is known.
        /// </summary>
        /// <param name="timeOfDay">The UTC time of day.</param>
        private void UpdateTimeOfDay(TimeSpan timeOfDay)
        {
            if (DateTime.MinValue != this.navigationModel.UtcDateTime)
            {
                // Keeps the stored date and replaces only the time. For example, a stored 23:59:59
                // on the 1st followed by 00:00:01 gives 00:00:01 on the 1st until RMC, ZDA or OSP
                // sets the date.
                this.navigationModel.UtcDateTime = this.navigationModel.UtcDateTime.Date + timeOfDay;
            }
        }

        /// <summary>
        /// Reads the received bytes while the connection is open.
        /// </summary>
        private void ReadData()
        {
            // Leftovers of an earlier connection are cleared so they do not join the new bytes.
            this.receiveBuffer.Clear();
            // The loop, and with it the thread, ends once the connection is closed.
            while (this.communicationModel.CommunicationOpen)
            {
                int bytesAvailable = this.communicationModel.BytesAvailable;
                // ReadBytes is called only when bytes are waiting. Otherwise the loop sleeps 10 ms
                // instead of spinning.
                byte[] data = (0 < bytesAvailable) ? this.communicationModel.ReadBytes(bytesAvailable) : null;
                if (null != data)
                {
                    this.ProcessReceivedBytes(data);
                }
                else
                {
                    Thread.Sleep(10);
                }
            }
        }

        private void UpdateComPortNames(object sender, EventArgs e)
        {
            this.mainView.ComPortNames = this.communicationModel.PortNames;
        }

        private void ToggleComPort(object sender, EventArgs e)
        {
            if (this.communicationModel.CommunicationOpen)
            {
                this.communicationModel.CloseConnection();
            }
            else
            {
                // With no baud rate selected, 0 is passed.
                this.communicationModel.OpenConnection(this.mainView.SelectedComPortName, this.mainView.SelectedComPortBaudRate.GetValueOrDefault());
            }
        }

        private void CloseApp(object sender, EventArgs e)
        {
            // Closing the connection also ends the reader loop.
            this.communicationModel.CloseConnection();
        }

        private void CommunicationOpenChanged(object sender, EventArgs e)
        {
            bool open = this.communicationModel.CommunicationOpen;
            this.mainView.EnableMainView(open);
            this.mainView.ShowConnectionStatus(open ? "Open" : "Closed");
            // A thread still alive from before keeps reading, so at most one reader is started
            // here.
            if (open && ((null == this.readerThread) || !this.readerThread.IsAlive))
            {
                // A background thread does not keep the process alive at exit.
                this.readerThread = new Thread(this.ReadData)
                {
                    Name = "ReaderThread",
                    IsBackground = true,
                };
                this.readerThread.Start();
            }
        }

        private void UsedProtocolChanged(object sender, EventArgs e)
        {
            this.mainView.ShowUsedProtocol(this.communicationModel.UsedProtocol.ToString());
        }
    }
}
