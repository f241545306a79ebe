/*
 * Drives a radio module over a serial link with a framed request and confirmation protocol. A
 * frame is a start byte, a command byte, a little-endian 16-bit payload length, the payload and a
 * one-byte XOR checksum. Requests are built in a shared list, checksummed by FillChecksum and
 * sent. A background thread started by Open rebuilds incoming frames byte by byte and passes valid
 * ones to HandleRxPacket, which records each command and status in three confirmation slots.
 * Wait4CNF polls those slots until the expected command appears or time runs out, so each request
 * clears the slots with ResetConfirmState before sending; Get also reads its payload from the copy
 * kept in RxPacket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace NMEA
{
    public class ThyoneI
    {
        /// <summary>
        /// Timeout in milliseconds passed to Wait4CNF by every request method.
        /// </summary>
        private const int CMD_WAIT_TIME = 1500;

        /// <summary>
        /// Marks a free confirmation slot. New slots start with Cmd 0, so HandleRxPacket stores
        /// nothing until ResetConfirmState has run, which each request does before sending.
        /// </summary>
        private const byte CNFINVALID = 0xFF;

        // SYSTEM Commands
        // Synchronous and Helper Commands
        private const ushort LENGTH_CMD_OVERHEAD = 5;
        /// <summary>
        /// Frame overhead without the checksum: start byte, command and two length bytes; adding
        /// the checksum gives LENGTH_CMD_OVERHEAD of 5.
        /// </summary>
        private const ushort LENGTH_CMD_OVERHEAD_WITHOUT_CRC = 4;
        private const ushort MAX_PAYLOAD_LENGTH = 224;
        private const ushort MAX_PAYLOAD_LENGTH_MULTICAST_EX = 223;
        private const ushort MAX_PAYLOAD_LENGTH_UNICAST_EX = 220;
        /// <summary>
        /// Largest whole frame, 224 + 5 = 229 bytes; RxBuffer and RxPacket are this size.
        /// </summary>
        private const ushort MAX_CMD_LENGTH = MAX_PAYLOAD_LENGTH + LENGTH_CMD_OVERHEAD;

        /** Command structure position definition */
        private const byte CMD_POSITION_STX = 0;
        /// <summary>
        /// Fixed byte offsets in a frame; the payload starts at offset 4, and for confirmations its
        /// first byte is the status.
        /// </summary>
        private const byte CMD_POSITION_CMD = 1;
        private const byte CMD_POSITION_LENGTH_LSB = 2;
        private const byte CMD_POSITION_LENGTH_MSB = 3;
        private const byte CMD_POSITION_DATA = 4;

        /** Command start value */
        private const byte CMD_STX = 0x02;

        private const byte ThyoneI_CMD_TYPE_REQ = 0x00;
        /// <summary>
        /// A command byte is a base code ORed with a type. For example, GET 0x10 | CNF 0x40 = 0x50,
        /// SET_CNF = 0x51, RESET_CNF = 0x40 and START_IND = 0x40 | 0x33 = 0x73.
        /// </summary>
        private const byte ThyoneI_CMD_TYPE_CNF = 0x40;
        private const byte ThyoneI_CMD_TYPE_IND = 0x80;
        private const byte ThyoneI_CMD_TYPE_RSP = 0xC0;
        private const byte ThyoneI_CMD_START_IND = 0x00 | ThyoneI_CMD_TYPE_CNF | 0x33;
        private const byte ThyoneI_CMD_RESET = 0x0;
        private const byte ThyoneI_CMD_RESET_REQ = ThyoneI_CMD_RESET | ThyoneI_CMD_TYPE_REQ;
        private const byte ThyoneI_CMD_RESET_CNF = ThyoneI_CMD_RESET | ThyoneI_CMD_TYPE_CNF;
        private const byte ThyoneI_CMD_GET = 0x10;
        private const byte ThyoneI_CMD_GET_REQ = ThyoneI_CMD_GET | ThyoneI_CMD_TYPE_REQ;
        private const byte ThyoneI_CMD_GET_CNF = ThyoneI_CMD_GET | ThyoneI_CMD_TYPE_CNF;
        private const byte ThyoneI_CMD_SET = 0x11;
        private const byte ThyoneI_CMD_SET_REQ = ThyoneI_CMD_SET | ThyoneI_CMD_TYPE_REQ;
        private const byte ThyoneI_CMD_SET_CNF = ThyoneI_CMD_SET | ThyoneI_CMD_TYPE_CNF;
        private const byte ThyoneI_CMD_FACTORYRESET = 0x1C;
        private const byte ThyoneI_CMD_FACTORYRESET_REQ = ThyoneI_CMD_FACTORYRESET | ThyoneI_CMD_TYPE_REQ;
        private const byte ThyoneI_CMD_FACTORYRESET_CNF = ThyoneI_CMD_FACTORYRESET | ThyoneI_CMD_TYPE_CNF;

        /// <summary>
        /// Three slots written by the receive thread and read by Wait4CNF; a slot whose Cmd is
        /// CNFINVALID is free.
        /// </summary>
        private CMD_Confirmation[] cmdConfirmation_array;
        private const ushort CMDCONFIRMATIONARRAY_LENGTH = 3;
        /// <summary>
        /// Set by Open to make the receive thread drop any partly received frame; the thread clears
        /// it after doing so.
        /// </summary>
        private bool ResetUartRxThread;
        /// <summary>
        /// Set by Close, or by a failed Open, to end the receive thread; the thread clears it on
        /// exit.
        /// </summary>
        private bool AbortUartRxThread;
        private ISerialInterface serial;
        private Thread myListenThread;

        /// <summary>
        /// Setting indices sent as the first payload byte of get and set requests.
        /// </summary>
        public enum ThyoneI_UserSettings_t
        {
            ThyoneI_USERSETTING_INDEX_SERIAL_NUMBER = 1,
            ThyoneI_USERSETTING_INDEX_FW_VERSION = 2,
            ThyoneI_USERSETTING_INDEX_UART_CONFIG = 4,
            ThyoneI_USERSETTING_INDEX_RF_CHANNEL = 7,
            ThyoneI_USERSETTING_INDEX_ENCRYPTION_MODE = 8,
            ThyoneI_USERSETTING_INDEX_RF_PROFILE = 9,
            ThyoneI_USERSETTING_INDEX_RF_NUM_RETRIES = 10,
            ThyoneI_USERSETTING_INDEX_RF_TX_POWER = 11,
            ThyoneI_USERSETTING_INDEX_RF_RP_NUM_SLOTS = 12,
            ThyoneI_USERSETTING_INDEX_MAC_SOURCE_ADDRESS = 16,
            ThyoneI_USERSETTING_INDEX_MAC_DESTINATION_ADDRESS = 17,
            ThyoneI_USERSETTING_INDEX_MAC_GROUP_ID = 18,
            ThyoneI_USERSETTING_INDEX_MAC_ENCRYPTION_KEY = 20,
            ThyoneI_USERSETTING_INDEX_MAC_TLL = 21,
            ThyoneI_USERSETTING_INDEX_CCA_MODE = 22,
            ThyoneI_USERSETTING_INDEX_CCA_THRESHOLD = 23,
            ThyoneI_USERSETTING_INDEX_REMOTE_GPIO_CONFIG = 24,
            ThyoneI_USERSETTING_INDEX_TRANS_ETX_CONFIG = 25,
            ThyoneI_USERSETTING_INDEX_TRANS_ETX = 32,
            ThyoneI_USERSETTING_INDEX_MODULE_MODE = 32,
        };

        /// <summary>
        /// Status codes read from the first payload byte of a confirmation; NoStatus is assigned
        /// locally to reset confirmations and start indications, which carry no status.
        /// </summary>
        public enum CMD_Status_t
        {
            CMD_Status_Success = 0x00,
            CMD_Status_Failed = 0x01,
            CMD_Status_Invalid = 0x02,
            CMD_Status_Reset = 0x03,
            CMD_Status_NoStatus = 0x04
        };

        /// <summary>
        /// Built big-endian from the four bytes returned by the serial-number get in Open.
        /// </summary>
        public int SerialNumber { get; private set; }

        /// <summary>
        /// Request buffer reused by every request method, each of which clears it first.
        /// </summary>
        List<byte> CMD_Array = new List<byte>(MAX_CMD_LENGTH);
        /// <summary>
        /// Holds a copy of the most recent get confirmation frame, written by the receive thread
        /// and read by Get.
        /// </summary>
        byte[] RxPacket = new byte[MAX_CMD_LENGTH];

        private class CMD_Confirmation
        {
            public byte Cmd { get; set; }
            public CMD_Status_t Status { get; set; }
        };

        public ThyoneI()
        {
            int i;
            cmdConfirmation_array = new CMD_Confirmation[CMDCONFIRMATIONARRAY_LENGTH];
            for (i = 0; i < CMDCONFIRMATIONARRAY_LENGTH; i++)
            {
                cmdConfirmation_array[i] = new CMD_Confirmation();
            }

            // serial is only ever set here, so the FTDIConnection casts in OpenPlugForConfig and
            // ThyonePlug_SetOpPin refer to this object.
            serial = new FTDIConnection();
        }

        public void Open()
        {
            // The background thread keeps reading while the ports are probed, so the get
            // confirmation during probing can be received.
            myListenThread = new Thread(Rx_thread)
            {
                Name = "ListenThread",
                IsBackground = true,
                Priority = ThreadPriority.AboveNormal
            };
            myListenThread.Start();
            ResetUartRxThread = false;
            AbortUartRxThread = false;
            string[] portNames = serial.PortNames;
            var baudrates = new int[] { 115200, 4800, 9600 }; //4800 and 9600 later added for support with old plug
            bool found = false;

            //Always try to connect first
            for (int i = 0; i < portNames.Length; i++)
            {
                // Each port is opened at 115200. Each baud rate is then tried in turn by asking
                // for the serial number; the first successful reply stops both loops and leaves
                // that port open.
                if (serial.OpenConnection(portNames[i], baudrates[0]))
                {
                    for (int actBaudrate = 0; actBaudrate < baudrates.Length; actBaudrate++)
                    {
                        serial.Baudrate = baudrates[actBaudrate];
                        // Drops any partial frame from the previous baud rate and clears both
                        // driver buffers, so only the reply to this probe is parsed.
                        ResetUartRxThread = true;
                        serial.EmptyRxBuffer();
                        serial.EmptyTxBuffer();
                        byte[] SerialNumberBuffer = new byte[4];

                        if (Get(ThyoneI_UserSettings_t.ThyoneI_USERSETTING_INDEX_SERIAL_NUMBER, SerialNumberBuffer))
                        {
                            // Example: bytes 0x00, 0x01, 0x02, 0x03 give 0x00010203, which is
                            // 66051.
                            SerialNumber = SerialNumberBuffer[0];
                            SerialNumber = (SerialNumber << 8) + SerialNumberBuffer[1];
                            SerialNumber = (SerialNumber << 8) + SerialNumberBuffer[2];
                            SerialNumber = (SerialNumber << 8) + SerialNumberBuffer[3];
                            found = true;
                            break;
                        }
                    }
                }
                else
                {
                    serial.CloseConnection();
                }
                if (found)
                {
                    break;
                }
                serial.CloseConnection();
            }
            // When no port answered, the port is closed. The receive thread is told to stop and an
            // exception is thrown.
            if (!serial.IsConnectionOpen)
            {
                AbortUartRxThread = true;
                throw new Exception("Could not open port");
            }
        }

        /// <summary>
        /// Tries, once per listed port, to open the device by its fixed description string,
        /// returning true at the first success and false if there are no ports or none opened.
        /// </summary>
        public bool OpenPlugForConfig()
        {
            string[] portNames = serial.PortNames;
            for (int i = 0; i < portNames.Length; i++)
            {
                if (((FTDIConnection)serial).OpenConnection("2611036021001 WE USB Plug"))
                {
                    return true;
                }
            }
            return false;
        }

        public void Close()
        {
            // The receive thread sees the flag within about a millisecond, returns and clears it.
            AbortUartRxThread = true;
            if (serial.IsConnectionOpen) serial.CloseConnection();
        }

        /// <summary>
        /// State machine indexed by Rx_counter: byte 0 must be the start byte, bytes 2 and 3 set
        /// expRxBytes to the whole frame length, and after the last byte the XOR of all earlier
        /// bytes must equal the final checksum byte before HandleRxPacket is called.
        /// </summary>
        private void Rx_thread()
        {
            byte calculatedChecksum = 0;
            ushort Rx_counter = 0;
            ushort expRxBytes = 0;
            byte[] tmp;
            byte[] RxBuffer = new byte[MAX_CMD_LENGTH];

            while (true)
            {
                Thread.Sleep(1);

                if (AbortUartRxThread)
                {
                    AbortUartRxThread = false;
                    return;
                }

                if (ResetUartRxThread)
                {
                    ResetUartRxThread = false;
                    Rx_counter = 0;
                }

                while (serial.BytesAvailable > 0)
                {
                    if ((tmp = serial.ReadBytes(1)) != null)
                    {
                        RxBuffer[Rx_counter] = tmp[0];

                        switch (Rx_counter)
                        {
                            case CMD_POSITION_STX:
                                // A byte that is not the start byte leaves Rx_counter at 0, so the
                                // next byte overwrites it; this resyncs on the next start byte.
                                if (RxBuffer[Rx_counter] != CMD_STX) continue;

                                // reset data
                                expRxBytes = 0;
                                Rx_counter = 1;
                                continue;
                            case CMD_POSITION_CMD:
                                Rx_counter++;
                                continue;
                            case CMD_POSITION_LENGTH_LSB:
                                Rx_counter++;
                                expRxBytes = RxBuffer[Rx_counter - 1];
                                continue;
                            case CMD_POSITION_LENGTH_MSB:
                                Rx_counter++;
                                // expRxBytes becomes payload length plus 5, the total frame size.
                                // Example: LSB 0x05 and MSB 0x00 give 10 bytes.
                                expRxBytes += (ushort)((RxBuffer[Rx_counter - 1] << 8) + LENGTH_CMD_OVERHEAD);
                                // Frames longer than 229 bytes are discarded. The lower bound
                                // catches a high length byte whose sum wraps past the ushort range
                                // to a value below 5.
                                if (expRxBytes > MAX_CMD_LENGTH || expRxBytes < LENGTH_CMD_OVERHEAD)
                                {
                                    Rx_counter = 0;
                                    expRxBytes = 0;
                                }
                                continue;
                        }

                        Rx_counter++;

                        if (Rx_counter != expRxBytes) continue;

                        calculatedChecksum = Convert.ToByte(0);

                        // XOR of every byte except the last. For the 6-byte frame 02 10 01 00 01
                        // 12, 02^10^01^00^01 = 0x12 matches, so the frame is accepted.
                        for (int i = 0; i < expRxBytes - 1; i++)
                        {
                            calculatedChecksum ^= RxBuffer[i];
                        }

                        //Check Checksum
                        if (calculatedChecksum == RxBuffer[expRxBytes - 1])
                        {
                            HandleRxPacket(RxBuffer);
                        }

                        // After a whole frame, good or bad, the parser waits for a new start byte.
                        Rx_counter = 0;
                        expRxBytes = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Turns a checksummed frame into a command and status entry and stores it in the first
        /// free slot; when all three slots are taken, the entry is dropped.
        /// </summary>
        private void HandleRxPacket(byte[] pRxBuffer)
        {
            CMD_Confirmation _cmd_Confirmation = new CMD_Confirmation
            {
                Cmd = CNFINVALID, 
                Status = CMD_Status_t.CMD_Status_Invalid
            };

            // Payload length from the little-endian length bytes; the frame copy below adds the 5
            // overhead bytes.
            ushort expRxBytes = (ushort)(pRxBuffer[CMD_POSITION_LENGTH_LSB] + (pRxBuffer[CMD_POSITION_LENGTH_MSB] << 8));

            // Only the packet Get reads is kept; a packet after it must not overwrite it.
            if (ThyoneI_CMD_GET_CNF == pRxBuffer[CMD_POSITION_CMD])
            {
                Array.Copy(pRxBuffer, RxPacket, expRxBytes + LENGTH_CMD_OVERHEAD);
            }

            _cmd_Confirmation.Cmd = pRxBuffer[CMD_POSITION_CMD];
            // Status is the first payload byte, cast without a range check.
            _cmd_Confirmation.Status = (CMD_Status_t)pRxBuffer[CMD_POSITION_DATA];

            // Reset confirmations and start indications get NoStatus, which is the status that
            // Reset, FactoryReset and non-UART Set wait for.
            switch (pRxBuffer[CMD_POSITION_CMD])
            {
                case ThyoneI_CMD_RESET_CNF:
                    _cmd_Confirmation.Cmd = pRxBuffer[CMD_POSITION_CMD];
                    _cmd_Confirmation.Status = CMD_Status_t.CMD_Status_NoStatus;
                    break;
                case ThyoneI_CMD_START_IND:
                    _cmd_Confirmation.Cmd = pRxBuffer[CMD_POSITION_CMD];
                    _cmd_Confirmation.Status = CMD_Status_t.CMD_Status_NoStatus;
                    break;
            }

            // Save confirm

            for (int i = 0; i < CMDCONFIRMATIONARRAY_LENGTH; i++)
            {
                if (cmdConfirmation_array[i].Cmd != CNFINVALID) continue;

                cmdConfirmation_array[i].Status = _cmd_Confirmation.Status;
                cmdConfirmation_array[i].Cmd = _cmd_Confirmation.Cmd;
                return;
            }
        }

        /// <summary>
        /// Appends the XOR of the first length + 4 bytes, so the list must already hold the whole
        /// header and payload. Returns false, appending nothing, if it is shorter than 4 bytes or
        /// does not begin with the start byte. Example: a reset request 02 00 00 00 gets 0x02.
        /// </summary>
        private bool FillChecksum(List<Byte> cmd)
        {
            bool valid = false;
            byte[] cmdArray = cmd.ToArray();
            if ((cmdArray.Length >= LENGTH_CMD_OVERHEAD_WITHOUT_CRC) && (cmdArray[CMD_POSITION_STX] == CMD_STX))
            {
                Byte checksum = 0;
                ushort length = (ushort)((cmdArray[CMD_POSITION_LENGTH_MSB] << 8) + cmdArray[CMD_POSITION_LENGTH_LSB]);

                for (int i = 0; i < (length + LENGTH_CMD_OVERHEAD_WITHOUT_CRC); i++)
                {
                    checksum ^= cmdArray[i];
                }
                cmd.Add(checksum);
                valid = true;
            }
            return valid;
        }

        /// <summary>
        /// Polls the slots every 5 ms for up to max_time_ms / 5 rounds; with CMD_WAIT_TIME that is
        /// 300 rounds, about 1.5 s plus sleep overrun.
        /// </summary>
        private bool Wait4CNF(int max_time_ms, byte expectedCmdConfirmation, CMD_Status_t expectedStatus)
        {
            // Variables
            int Counter = 0;
            int WaitTime = 5; /* Wait 5ms */
            int MaxCnt = max_time_ms / WaitTime;

            while (true)
            {
                for (int i = 0; i < CMDCONFIRMATIONARRAY_LENGTH; i++)
                {
                    /* Check if the expeted confirmation arrived */
                    if (expectedCmdConfirmation == cmdConfirmation_array[i].Cmd)
                    {
                        // The first slot with the expected command decides at once: a different
                        // status returns false without waiting out the timeout.
                        return (cmdConfirmation_array[i].Status == expectedStatus);
                    }
                }

                /* Wait a maximum of maxtime_ms before invoking timeout */
                if (Counter >= MaxCnt)
                {
                    return false;
                }

                Counter++;
                Thread.Sleep(WaitTime);
            }
        }

        /// <summary>
        /// Frees the confirmation slots; called before a request is sent, so that a quick confirmation is kept.
        /// </summary>
        private void ResetConfirmState()
        {
            for (int i = 0; i < CMDCONFIRMATIONARRAY_LENGTH; i++)
            {
                // Only Cmd is reset; a stale Status is overwritten when HandleRxPacket fills the
                // slot.
                cmdConfirmation_array[i].Cmd = CNFINVALID;
            }
        }

        public bool ChangeBaudrate()
        {
            byte[] buffer = new byte[1] { 0x04 }; //Default to 115200 see UartConfig for more baudrates
            return Set(ThyoneI_UserSettings_t.ThyoneI_USERSETTING_INDEX_UART_CONFIG, buffer);
        }

        /// <summary>
        /// Sends the 5-byte frame 02 00 00 00 02 and succeeds only if a start indication (0x73)
        /// arrives, not the reset confirmation itself.
        /// </summary>
        public bool Reset()
        {
            bool success = false;
            CMD_Array.Clear();

            CMD_Array.Add(CMD_STX);
            CMD_Array.Add(ThyoneI_CMD_RESET_REQ);
            CMD_Array.Add(0x00);
            CMD_Array.Add(0x00);

            if (FillChecksum(CMD_Array))
            {
                this.ResetConfirmState();
                serial.SendBytes(CMD_Array.ToArray(), CMD_Array.Count);
                //Wait for start indication
                success = Wait4CNF(CMD_WAIT_TIME, ThyoneI_CMD_START_IND, CMD_Status_t.CMD_Status_NoStatus);
            }
            return success;
        }

        /// <summary>
        /// Same as Reset with command 0x1C, so the frame is 02 1C 00 00 1E; success again depends
        /// on the start indication.
        /// </summary>
        public bool FactoryReset()
        {
            bool success = false;
            CMD_Array.Clear();

            CMD_Array.Add(CMD_STX);
            CMD_Array.Add(ThyoneI_CMD_FACTORYRESET_REQ);
            CMD_Array.Add(0x00);
            CMD_Array.Add(0x00);

            if (FillChecksum(CMD_Array))
            {
                this.ResetConfirmState();
                serial.SendBytes(CMD_Array.ToArray(), CMD_Array.Count);
                //Wait for start indication
                success = Wait4CNF(CMD_WAIT_TIME, ThyoneI_CMD_START_IND, CMD_Status_t.CMD_Status_NoStatus);
            }
            return success;
        }

        /// <summary>
        /// Payload is the setting index followed by value, with length 1 + value.Length in the low
        /// byte. Example: index 7 with one value byte gives 02 11 02 00 07 vv plus checksum, 7
        /// bytes.
        /// </summary>
        public bool Set(ThyoneI_UserSettings_t userSetting, Byte[] value)
        {
            bool success = false;
            CMD_Array.Clear();

            CMD_Array.Add(CMD_STX);
            CMD_Array.Add(ThyoneI_CMD_SET_REQ);
            CMD_Array.Add((byte)(1 + value.Length));
            CMD_Array.Add(0x00);
            CMD_Array.Add((byte)userSetting);
            CMD_Array.AddRange(value);

            if (FillChecksum(CMD_Array))
            {
                this.ResetConfirmState();
                serial.SendBytes(CMD_Array.ToArray(), CMD_Array.Count);

                // Wait for SetCnf Not sure baudrate changes affects transmission need to wait for max time
                if (userSetting == ThyoneI_UserSettings_t.ThyoneI_USERSETTING_INDEX_UART_CONFIG)
                {
                    // For UART_CONFIG, success requires a set confirmation (0x51) with Success
                    // status.
                    success = Wait4CNF(CMD_WAIT_TIME, ThyoneI_CMD_SET_CNF, CMD_Status_t.CMD_Status_Success);
                }
                else
                {
                    // For every other setting, success depends on the start indication arriving,
                    // not on the set confirmation.
                    success = Wait4CNF(CMD_WAIT_TIME, ThyoneI_CMD_START_IND, CMD_Status_t.CMD_Status_NoStatus);
                }
            }
            return success;
        }

        /// <summary>
        /// Requests one setting and, on a Success confirmation, copies its value out of RxPacket
        /// into ResponseP.
        /// </summary>
        public bool Get(ThyoneI_UserSettings_t userSetting, Byte[] ResponseP)
        {
            bool success = false;
            CMD_Array.Clear();

            CMD_Array.Add(CMD_STX);
            CMD_Array.Add(ThyoneI_CMD_GET_REQ);
            CMD_Array.Add(0x01);
            CMD_Array.Add(0x00);
            CMD_Array.Add((byte)userSetting);

            if (FillChecksum(CMD_Array))
            {
                this.ResetConfirmState();
                serial.SendBytes(CMD_Array.ToArray(), CMD_Array.Count);
                if (Wait4CNF(CMD_WAIT_TIME, ThyoneI_CMD_GET_CNF, CMD_Status_t.CMD_Status_Success))
                {
                    ushort length = (ushort)(RxPacket[CMD_POSITION_LENGTH_LSB] + (RxPacket[CMD_POSITION_LENGTH_MSB] << 8));

                    // The value starts after the status byte, so length - 1 bytes are copied; for
                    // the serial number, payload 5 gives 4 bytes. ResponseP must be at least that
                    // long or Array.Copy throws.
                    Array.Copy(RxPacket, CMD_POSITION_DATA + 1, ResponseP, 0, length - 1);
                    success = true;
                }
            }
            return success;
        }

        /*---------------------------------------------------------------------------*/
        /*                         ThyOnePlug_SetOpPin      	                     */
        /*---------------------------------------------------------------------------*/
        /*! \brief Configures the OpPin (ACBUS3) of the FTDI chip of a ThyOne Plug    */
        /*  \Param [in] enable TRUE sets OpPin to High or to LOW for FALSE			 */
        /*  \return The method returns true if successful, otherwise false			 */
        /*---------------------------------------------------------------------------*/
        public bool ThyonePlug_SetOpPin(bool enable)
        {
            // Only the fourth entry is marked as an output and given an initial state (0x07 or
            // 0x06); the other three keep false and 0.
            bool[] OutputPin = new bool[4];
            byte[] InitialState = new byte[4];
            for (int i = 0; i < 3; i++) OutputPin[i] = false;
            OutputPin[3] = true;

            if (enable) InitialState[3] = 0x07; else InitialState[3] = 0x06;
            return ((FTDIConnection)serial).ConfigureFTDI_IO(FTD2XX_NET.FTDI.FT_DEVICE.FT_DEVICE_X_SERIES, OutputPin, InitialState);
        }
    }
}
