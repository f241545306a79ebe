using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using FTD2XX_NET;

namespace NMEA
{
    /// <summary>
    /// Class to facilitate communication via FTDI USB connection
    /// </summary>
    class FTDIConnection : ISerialInterface, IPinControl
    {
        #region Private/Public fields

        /// <summary>
        /// A watcher class to detect events when a device is added or removed
        /// Used to detect hardware disconnect while the tool is open
        /// </summary>
        private ManagementEventWatcher removeWatcher;

        // FTDI device instance
        private FTDI ftdiDevice;

        /// <summary>
        /// Save baudrate that was selected to communicate with
        /// </summary>
        private int selectedBaudrate = 0;

        /// <summary>
        /// Currently used COM port
        /// </summary>
        private string usedComPort;
        #endregion

        #region Constructor/Destructor

        public FTDIConnection()
        {
            this.ftdiDevice = new FTDI();

            // An empty usedComPort means no port is tracked for removal detection.
            this.usedComPort = string.Empty;

            // Watches add and remove events
            this.StartRemovalWatcher();
        }
        #endregion

        #region Events

        /// <summary>
        /// This is raised only for the port opened through OpenConnection(comPort, baudrate), and
        /// only after WMI reports its device removed.
        /// </summary>
        public event EventHandler<EventArgs> ConnectionLost;
        #endregion

        #region Properties

        /// <summary>
        /// Returns the available connected COM ports that are available for command and
        /// control communication from the PC.
        /// </summary>
        public string[] PortNames
        {
            get
            {
                // A separate FTDI instance is used so that enumerating ports never closes the
                // handle held in ftdiDevice.
                FTDI temp = new FTDI();
                uint numberOfDevices = 0;

                List<string> comPorts = new List<string>();

                if (temp.GetNumberOfDevices(ref numberOfDevices) == FTDI.FT_STATUS.FT_OK)
                {
                    for (uint i = 0; i < numberOfDevices; ++i)
                    {
                        // Open device by index of attached devices to set up device pipe
                        if (temp.OpenByIndex(i) == FTDI.FT_STATUS.FT_OK)
                        {
                            // Get the COM port on which the device is listening on
                            string comPort = string.Empty;
                            if (temp.GetCOMPort(out comPort) == FTDI.FT_STATUS.FT_OK)
                            {
                                comPorts.Add(comPort);
                            }
                        }
                        // Close the device
                        temp.Close();
                    }
                }
                return comPorts.ToArray();
            }
        }

        /// <summary>
        /// Returns true if the connection is open
        /// </summary>
        public bool IsConnectionOpen
        {
            get
            {
                if (null == this.ftdiDevice)
                {
                    return false;
                }

                return this.ftdiDevice.IsOpen;
            }
        }

        /// <summary>
        /// Returns the number of bytes available in the USB receive buffer .
        /// </summary>
        public int BytesAvailable
        {
            get
            {
                if (null == this.ftdiDevice)
                {
                    return 0;
                }

                // Check the amount of data available to read in the Rx buffer
                uint numBytesAvailable = 0;
                this.ftdiDevice.GetRxBytesAvailable(ref numBytesAvailable);
                // The driver's uint count is cast to int, and any status other than FT_OK still
                // returns whatever the count holds, which starts at 0.
                return (int)numBytesAvailable;
            }
        }


        /// <summary>
        /// Can set new Baudrates for the connection
        /// Consumer has to take care that there is only
        /// one module in RS154 configuration
        /// </summary>
        public int Baudrate
        {
            get
            {
                return this.selectedBaudrate;
            }
            set
            {
                if (null != this.ftdiDevice)
                {
                    // A negative value wraps to a large uint. selectedBaudrate changes only when
                    // the driver accepts the rate, so on failure the getter keeps reporting the
                    // last accepted rate.
                    FTDI.FT_STATUS ftStatus = this.ftdiDevice.SetBaudRate((uint)value);
                    if (ftStatus == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                    {
                        this.selectedBaudrate = value;
                    }
                }
            }
        }

        /// <summary>
        /// True if RTS is enabled
        /// </summary>
        private bool RtsIsEnabled
        {
            get; set;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Closes the connection with the StarterModule
        /// </summary>
        public bool CloseConnection()
        {
            FTDI.FT_STATUS ftStatus;

            if (null == this.ftdiDevice)
            {
                return false;
            }

            if (true == this.ftdiDevice.IsOpen)
            {
                // usedComPort is cleared only when an open handle is closed. Closing an already
                // closed connection returns true and changes nothing.
                ftStatus = this.ftdiDevice.Close();
                this.usedComPort = "";
                return (ftStatus == FTDI.FT_STATUS.FT_OK);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Opens the USB serial interface in order to communicate with the
        /// module.
        /// </summary>
        /// <param name="comPort">Serial COM-port</param>
        /// <param name="baudrate">Serial COM-port baudrate</param>
        public bool OpenConnection(string comPort, int baudrate)
        {
            if (null == this.ftdiDevice)
            {
                return false;
            }

            // Close the port if it already open
            if (true == this.ftdiDevice.IsOpen)
            {
                this.CloseConnection();
            }

            // GetIndexFromComPort probes devices through this.ftdiDevice and closes it after each
            // probe. That is why the handle must already be closed here. The returned index is a
            // position in the current device list, so it is used right away.
            int selectedComPortIndex = this.GetIndexFromComPort(comPort);
            if (-1 == selectedComPortIndex)
            {
                // MessageBox.Show blocks the calling thread until the dialog is dismissed.
                MessageBox.Show("Could not find device. Port might be already in use");
                return false;
            }

            // Open device by index, found by the COM port check
            if (this.ftdiDevice.OpenByIndex((uint)selectedComPortIndex) != FTDI.FT_STATUS.FT_OK)
            {
                this.CloseConnection();
                MessageBox.Show("Could not open com port. Port might be already in use");
                return false;
            }

            // Set the preferred baudrate of the com port
            FTDI.FT_STATUS ftStatus = this.ftdiDevice.SetBaudRate((uint)baudrate);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                this.CloseConnection();
                return false;
            }

            // Set the bit configuration of the com port to ensure that data is formatted
            // to standard serial data format (Start bit, 8 Data bits, 1 Stop bit, no parity)
            ftStatus = this.ftdiDevice.SetDataCharacteristics(FTDI.FT_DATA_BITS.FT_BITS_8, FTDI.FT_STOP_BITS.FT_STOP_BITS_1, FTDI.FT_PARITY.FT_PARITY_NONE);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                this.CloseConnection();
                return false;
            }

            // Setup the USB communication driver to given specifications that will
            // reduce the latency timing of the transmitted serial data
            byte LatencyInTimerTicks = 1;
            // Together with the 1-tick latency timer below, a small USB IN transfer size makes the
            // chip hand received bytes to the host sooner instead of waiting to fill a larger
            // packet.
            uint USBTransferSize = 62;
            ftStatus = this.ftdiDevice.InTransferSize(USBTransferSize);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                this.CloseConnection();
                return false;
            }

            // Sets the read latency timer
            ftStatus = this.ftdiDevice.SetLatency(LatencyInTimerTicks);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                this.CloseConnection();
                return false;
            }

            // Suceeded opening commands
            this.selectedBaudrate = baudrate;
            // The RTS state is only tracked here and never read back from the device. PinToggleRts
            // flips this stored value, so the first toggle after opening sets RTS on.
            this.RtsIsEnabled = false;
            this.usedComPort = comPort;
            return true;
        }

        /// <summary>
        /// Opens the connection based on FTDI device decription
        /// </summary>
        /// <param name="description">The device description</param>
        /// <returns>True:  Connection was successded
        ///          False: Connection could not be opened</returns>
        public bool OpenConnection(string description)
        {
            if (null == this.ftdiDevice)
            {
                return false;
            }

            // Close the port if it already open
            if (true == this.ftdiDevice.IsOpen)
            {
                this.CloseConnection();
            }

            // Open device by description
            if (this.ftdiDevice.OpenByDescription(description) != FTDI.FT_STATUS.FT_OK)
            {
                this.CloseConnection();
                MessageBox.Show("Could not open com port. Port might be already in use");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Empties the receive-buffer
        /// </summary>
        public bool EmptyRxBuffer()
        {
            if (null == this.ftdiDevice)
            {
                return false;
            }

            FTDI.FT_STATUS ftStatus = FTDI.FT_STATUS.FT_OK;

            // Clear receiver receive buffer
            ftStatus = this.ftdiDevice.Purge(1);
            return (ftStatus == FTDI.FT_STATUS.FT_OK);
        }

        /// <summary>
        /// Empties the transmit-buffer
        /// </summary>
        public bool EmptyTxBuffer()
        {
            if (null == this.ftdiDevice)
            {
                return false;
            }

            FTDI.FT_STATUS ftStatus = FTDI.FT_STATUS.FT_OK;

            // Clear transmit buffer
            ftStatus = this.ftdiDevice.Purge(2);
            return (ftStatus == FTDI.FT_STATUS.FT_OK);
        }

        /// <summary>
        /// Reads specific amount of bytes from receive buffer.
        /// </summary>
        /// <param name="bytesToRead">Require number of bytes to read</param>
        public byte[] ReadBytes(int bytesToRead)
        {
            if (null == this.ftdiDevice)
            {
                return null;
            }

            FTDI.FT_STATUS ftStatus = FTDI.FT_STATUS.FT_OK;

            // A negative bytesToRead throws OverflowException when the array is allocated.
            byte[] response  = new byte[bytesToRead];
            uint numBytesRead = 0;

            ftStatus = this.ftdiDevice.Read(response, (uint)bytesToRead, ref numBytesRead);
            // A short read returns null. The bytes that did arrive are consumed from the receive
            // buffer but are not handed to the caller.
            if (FTDI.FT_STATUS.FT_OK == ftStatus && numBytesRead == bytesToRead)
            {
                //success... bytes read from COM port
                return response;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sends bytes over the serial interface.
        /// </summary>
        public bool SendBytes(byte[] data, int dataLength)
        {
            if (null == this.ftdiDevice)
            {
                return false;
            }

            FTDI.FT_STATUS ftStatus = FTDI.FT_STATUS.FT_OK;

            uint numBytesWriten = 0;

            ftStatus = this.ftdiDevice.Write(data, dataLength, ref numBytesWriten);
            // A partial write counts as failure even though some bytes may already have been sent.
            if ((FTDI.FT_STATUS.FT_OK == ftStatus) && (numBytesWriten == dataLength))
            {
                //success... send bytes over COM port
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads specific amount of bytes from receive buffer without blocking the caller.
        /// </summary>
        /// <param name="bytesToRead">Require number of bytes to read</param>
        public Task<byte[]> ReadBytesAsync(int bytesToRead)
        {
            // Each call runs the blocking read on a thread-pool thread. Nothing here orders these
            // calls against each other or against the synchronous methods on the same handle.
            return Task.Run(() => this.ReadBytes(bytesToRead));
        }

        /// <summary>
        /// Sends bytes over the serial interface without blocking the caller.
        /// </summary>
        public Task<bool> SendBytesAsync(byte[] data, int dataLength)
        {
            return Task.Run(() => this.SendBytes(data, dataLength));
        }

        #region PinControl


        /// <summary>
        /// Sets the GPIOs to resemble an active reset of the target
        /// </summary>
        public bool PinReset()
        {
            bool success = false;
            if (null != this.ftdiDevice)
            {
                // Always set the data direction on all pins (1 for out)
                this.ftdiDevice.SetBitMode(16, (1 << 5));
                System.Threading.Thread.Sleep(10);
                // Finally set all low
                this.ftdiDevice.SetBitMode(0, 0);
                System.Threading.Thread.Sleep(50);
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Declares PIN in FTDI as output and sets 
        /// either high or low
        /// </summary>
        /// <param name="enablePin">Flag if OnOff Pin should be high or low</param>
        public bool PinOnOffSet(bool enablePin)
        {
            bool success = false;
            if (null != this.ftdiDevice)
            {
                FTDI.FT_STATUS ftStatus;
                if (true == enablePin)
                {
                    // Mask 0x22 makes GPIO1 an output driven high. Bit 5 is its direction bit and
                    // bit 1 is its level. The else branch uses 0x20, which keeps GPIO1 an output
                    // but drives it low. Only GPIO1 is driven by either mask.
                    ftStatus = this.ftdiDevice.SetBitMode((1 << 1) | (1 << 5), (1 << 5));
                    System.Threading.Thread.Sleep(50);
                }
                else
                {
                    ftStatus = this.ftdiDevice.SetBitMode((1 << 5), (1 << 5));
                    System.Threading.Thread.Sleep(50);
                }
                success = (FTDI.FT_STATUS.FT_OK == ftStatus);
            }
            return success;
        }

        /// <summary>
        /// Toggles the OnOff PIN
        /// </summary>
        public bool PinOnOffToggle()
        {
            bool success = false;
            FTDI.FT_STATUS ftStatus;
            byte pinStates = 0;

            ftStatus = this.ftdiDevice.GetPinStates(ref pinStates);
            if (FTDI.FT_STATUS.FT_OK == ftStatus)
            {
                // Bit 1 of the pin states is the current GPIO1 level. The toggle writes the
                // opposite level through PinOnOffSet, so the pin is left as an output afterwards.
                bool state = ((1 << 1) == (pinStates & (1 << 1)));
                return PinOnOffSet(!state);
            }
            return success;
        }

        /// <summary>
        /// Sets sets DTR = Data Terminal Ready
        /// </summary>
        /// <param name="enable">Flag if DTR Pin should be high or low</param>
        public bool PinSetDtr(bool enable)
        {
            bool success = false;
            if (null != this.ftdiDevice)
            {
                FTDI.FT_STATUS status = this.ftdiDevice.SetDTR(enable);
                if (status == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Set RTS = Request to send
        /// </summary>
        /// <param name="enable">Flag if RTS* Pin should be high or low</param>
        public bool PinSetRts(bool enable)
        {
            bool success = false;
            if (null != this.ftdiDevice)
            {
                FTDI.FT_STATUS status = this.ftdiDevice.SetRTS(enable);
                if (status == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                {
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Toggles RTS = Request to send
        /// </summary>
        public bool PinToggleRts()
        {
            this.RtsIsEnabled = !this.RtsIsEnabled;
            return this.PinSetRts(this.RtsIsEnabled);
        }

        /// <summary>
        /// Control Output values of FTDI Pins GPIO0-GPIO3
        /// Only works when PIN set the correct CBUS_FUNCTION to be used in BitBang mode
        /// 
        /// </summary>
        /// <param name="outputPins">Sets FTDI Pins GPIO0-GPIO3 to:
        /// 0 = input
        /// 1 = output
        /// </param>
        /// <param name="outputLevel">Sets output levels of FTDI Pins GPIO0-GPIO3 to:
        /// 0 = low
        /// 1 = high
        /// </param>
        public bool PinCbusBitBangControl(byte outputPins, byte outputLevel)
        {
            bool success = false;
            if (null != this.ftdiDevice)
            {
                FTDI.FT_STATUS ftStatus;
                // Packs both nibbles into one SetBitMode mask: outputPins in the high nibble picks
                // the directions and outputLevel in the low nibble picks the levels. For example,
                // outputPins 0x3 and outputLevel 0x1 give 0x31, so GPIO0 and GPIO1 are outputs,
                // GPIO0 is high and GPIO1 is low. Bits above the low nibble of either argument are
                // dropped.
                byte bitMode = (byte)((outputPins & 0xF) << 4);
                bitMode += (byte)(outputLevel & 0xF);

                try
                {
                    // Mode 1 << 5 (0x20) is the D2XX CBUS bit-bang mode. Any exception from the
                    // driver is reported as FT_OTHER_ERROR instead of reaching the caller.
                    ftStatus = this.ftdiDevice.SetBitMode(bitMode, (1 << 5));
                }
                catch
                {
                    ftStatus = FTD2XX_NET.FTDI.FT_STATUS.FT_OTHER_ERROR;
                }

                // The delay runs even when SetBitMode failed or threw, so every call takes at
                // least 50 ms.
                System.Threading.Thread.Sleep(50);
                if (FTDI.FT_STATUS.FT_OK == ftStatus)
                {
                    success = true;
                }
            }
            return success;
        }
        #endregion
        #endregion
        #region private methods
        /// <summary>
        /// Gets the device Index that represents the given com port    
        /// </summary>
        /// <param name="comPort">COM port</param>
        private int GetIndexFromComPort(string comPort)
        {
            uint numberOfDevices = 0;

            // Determine the number of FTDI devices connected to the machine
            FTDI.FT_STATUS ftStatus = this.ftdiDevice.GetNumberOfDevices(ref numberOfDevices);

            // Check if number of devices could be determined
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                return -1;
            }

            for (uint index = 0; index < numberOfDevices; index++)
            {
                var tempFtdi = new FTDI();

                // Open device by index of attached devices to set up device pipe
                ftStatus = this.ftdiDevice.OpenByIndex(index);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                {
                    this.CloseConnection();
                    continue;
                }

                // Get the COM port on which the device is listening on
                string currentDeviceComPort = string.Empty;
                ftStatus = this.ftdiDevice.GetCOMPort(out currentDeviceComPort);
                if (comPort == currentDeviceComPort && ftStatus == FTDI.FT_STATUS.FT_OK)
                {
                    // Found the desired com port
                    this.CloseConnection();
                    return (int)index;
                }
                else
                {
                    // Desired port not found, continue compare
                    this.CloseConnection();
                }
            }

            // comPort not found, return error
            return -1;
        }
        #endregion

        #region Configuration

        /// <summary>
        /// Configures the connected FTDI chips cbus pins if a change
        /// request is send by the caller.
        /// </summary>
        /// <param name="deviceType">Used to distinc between 232 and xSeries hardware</param>
        /// <param name="cbusChange">One Flag per cbus pin (4)</param>
        public bool ConfigureFTDI_IO(FTDI.FT_DEVICE deviceType, bool[] cbusChange, byte[] cbusOptions)
        {
            FTDI.FT_DEVICE connectedDeviceType = FTDI.FT_DEVICE.FT_DEVICE_UNKNOWN;
            // Check if device is open
            if (null == this.ftdiDevice)
            {
                return false;
            }

            if (false == this.ftdiDevice.IsOpen)
            {
                return false;
            }

            // Check for device dependent array length
            if (4 != cbusChange.Length)
            {
                return false;
            }

            if (4 != cbusOptions.Length)
            {
                return false;
            }

            // Get device type from connected device (232R or X-Series)
            if (this.ftdiDevice.GetDeviceType(ref connectedDeviceType) != FTDI.FT_STATUS.FT_OK)
            {
                return false;
            }

            // Check if requested deviceType matches found devicetype
            if (connectedDeviceType != deviceType)
            {
                return false;
            }

            // Differ between old and new FTDI hardware
            if (deviceType == FTDI.FT_DEVICE.FT_DEVICE_232R)
            {
                FTDI.FT232R_EEPROM_STRUCTURE set232REEPROM = new FTDI.FT232R_EEPROM_STRUCTURE();

                // Read out current device configuration
                if (this.ftdiDevice.ReadFT232REEPROM(set232REEPROM) != FTDI.FT_STATUS.FT_OK)
                {
                    return false;
                }

                // Write only if values changed
                if (cbusChange[0] && set232REEPROM.Cbus0 != cbusOptions[0])
                {
                    set232REEPROM.Cbus0 = cbusOptions[0];
                }
                if (cbusChange[1] && set232REEPROM.Cbus1 != cbusOptions[1])
                {
                    set232REEPROM.Cbus1 = cbusOptions[1];
                }
                if (cbusChange[2] && set232REEPROM.Cbus2 != cbusOptions[2])
                {
                    set232REEPROM.Cbus2 = cbusOptions[2];
                }
                if (cbusChange[3] && set232REEPROM.Cbus3 != cbusOptions[3])
                {
                    set232REEPROM.Cbus3 = cbusOptions[3];
                }

                // The structure is written back in every case. The checks above only decide which
                // fields get the requested values.
                if (this.ftdiDevice.WriteFT232REEPROM(set232REEPROM) != FTDI.FT_STATUS.FT_OK)
                {
                    return false;
                }

                FTDI.FT232R_EEPROM_STRUCTURE cmp232R_EEPROM = new FTDI.FT232R_EEPROM_STRUCTURE();

                // Read out current device configuration
                if (this.ftdiDevice.ReadFT232REEPROM(cmp232R_EEPROM) != FTDI.FT_STATUS.FT_OK)
                {
                    return false;
                }

                // Only the four CBUS fields are compared after the re-read. Differences in other
                // EEPROM fields do not make this method return false.
                if (set232REEPROM.Cbus0 != cmp232R_EEPROM.Cbus0)
                {
                    return false;
                }
                if (set232REEPROM.Cbus1 != cmp232R_EEPROM.Cbus1)
                {
                    return false;
                }
                if (set232REEPROM.Cbus2 != cmp232R_EEPROM.Cbus2)
                {
                    return false;
                }
                if (set232REEPROM.Cbus3 != cmp232R_EEPROM.Cbus3)
                {
                    return false;
                }
            }
            else if (deviceType == FTDI.FT_DEVICE.FT_DEVICE_X_SERIES)
            {
                FTDI.FT_XSERIES_EEPROM_STRUCTURE getXSeriesEeprom = new FTDI.FT_XSERIES_EEPROM_STRUCTURE();

                // Read out current device configuration
                if (this.ftdiDevice.ReadXSeriesEEPROM(getXSeriesEeprom) != FTDI.FT_STATUS.FT_OK)
                {
                    return false;
                }

                // Check if description is matching a supported tool
                if (getXSeriesEeprom.Description.Contains("2611036021001 WE USB") == false)
                {
                    return false;
                }

                // Write only if values changed
                if (cbusChange[0] && getXSeriesEeprom.Cbus0 != cbusOptions[0])
                {
                    getXSeriesEeprom.Cbus0 = cbusOptions[0];
                }
                if (cbusChange[1] && getXSeriesEeprom.Cbus1 != cbusOptions[1])
                {
                    getXSeriesEeprom.Cbus1 = cbusOptions[1];
                }
                if (cbusChange[2] && getXSeriesEeprom.Cbus2 != cbusOptions[2])
                {
                    getXSeriesEeprom.Cbus2 = cbusOptions[2];
                }
                if (cbusChange[3] && getXSeriesEeprom.Cbus3 != cbusOptions[3])
                {
                    getXSeriesEeprom.Cbus3 = cbusOptions[3];
                }

                if (this.ftdiDevice.WriteXSeriesEEPROM(getXSeriesEeprom) != FTDI.FT_STATUS.FT_OK)
                {
                    return false;
                }

                FTDI.FT_XSERIES_EEPROM_STRUCTURE cmpXEeprom = new FTDI.FT_XSERIES_EEPROM_STRUCTURE();

                // Read out current device configuration and make sure that settings
                // Match saved settings
                if (this.ftdiDevice.ReadXSeriesEEPROM(cmpXEeprom) != FTDI.FT_STATUS.FT_OK)
                {
                    return false;
                }

                if (getXSeriesEeprom.Cbus0 != cmpXEeprom.Cbus0)
                {
                    return false;
                }
                if (getXSeriesEeprom.Cbus1 != cmpXEeprom.Cbus1)
                {
                    return false;
                }
                if (getXSeriesEeprom.Cbus2 != cmpXEeprom.Cbus2)
                {
                    return false;
                }
                if (getXSeriesEeprom.Cbus3 != cmpXEeprom.Cbus3)
                {
                    return false;
                }
            }

            // Resets the requested port to the device at the specified port index
            this.ftdiDevice.ResetPort();

            Thread.Sleep(100);

            // Always set the data direction on all pins (1 for out)
            this.ftdiDevice.SetBitMode(16, (1 << 5));
            Thread.Sleep(100);
            // Purge both the Rx and Tx buffer controlled by the device
            this.ftdiDevice.Purge(3);
            Thread.Sleep(50);

            // Always set the data direction on all pins (1 for out)
            this.ftdiDevice.SetBitMode(16 | (1 << 0), (1 << 5));
            Thread.Sleep(50);

            return true;

        }
        #endregion

        #region Device Removed

        private void DeviceRemovedEvent(object sender, EventArrivedEventArgs e)
        {
            // Do something when a device is removed.
            ManagementBaseObject instance = (ManagementBaseObject)e.NewEvent["TargetInstance"];

            // The match uses the port name in parentheses, as it appears in a Win32_PnPEntity
            // caption such as "USB Serial Port (COM3)". The parentheses keep COM1 from matching a
            // device on COM10. An empty usedComPort means no port is tracked, so nothing is
            // raised.
            if (this.usedComPort != string.Empty &&
                instance.GetPropertyValue("Caption").ToString().Contains("(" + this.usedComPort + ")"))
            {
                // This runs on the watcher's thread, not on the thread that opened the connection.
                // Handlers that touch UI controls must marshal back themselves.
                ConnectionLost?.Invoke(this, EventArgs.Empty);
            }
        }

        private void StartRemovalWatcher()
        {
            // Watch for removal devices
            WqlEventQuery removeQuery = new WqlEventQuery("SELECT * FROM __InstanceDeletionEvent " +
                "WITHIN 2 WHERE TargetInstance ISA 'Win32_PnPEntity'");

            // Each instance starts its own watcher in the constructor, and the watcher stays
            // running for the life of the object.
            this.removeWatcher = new ManagementEventWatcher(removeQuery);

            removeWatcher.EventArrived += new EventArrivedEventHandler(this.DeviceRemovedEvent);
            removeWatcher.Start();
        }
        #endregion
    }
}
