// Stand-in for FTDI's D2XX .NET wrapper (FTD2XX_NET.dll), which is not available here;
// the device is played by a TCP peer. The devices are listed in the environment variable
// FTDI_DEVICES as "COMn=HOST:PORT[,DESCRIPTION]" entries separated by ';'.

using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace FTD2XX_NET
{
    /// <summary>
    /// An FTDI USB serial device, played by a TCP peer named in FTDI_DEVICES.
    /// </summary>
    public class FTDI
    {
        /// <summary>
        /// How long Read waits for the requested bytes to arrive.
        /// </summary>
        private const int ReadTimeoutMilliseconds = 200;

        /// <summary>
        /// CBUS values written to the EEPROM, per device name; they outlive the connection.
        /// </summary>
        private static readonly Dictionary<string, byte[]> eepromCbus = new Dictionary<string, byte[]>();

        /// <summary>
        /// The open connection, or null while closed.
        /// </summary>
        private Link link;

        /// <summary>
        /// Raised (on a reader thread) with the device name when the far end of an open device
        /// closes its connection, i.e. the device is unplugged.
        /// </summary>
        internal static event Action<string> DeviceUnplugged;

        /// <summary>
        /// Result of a device call.
        /// </summary>
        public enum FT_STATUS
        {
            /// <summary>Success.</summary>
            FT_OK = 0,

            /// <summary>No device with that index or description.</summary>
            FT_DEVICE_NOT_FOUND = 2,

            /// <summary>The device could not be opened, or is not open.</summary>
            FT_DEVICE_NOT_OPENED = 3,

            /// <summary>Sending to the device failed.</summary>
            FT_IO_ERROR = 4,

            /// <summary>Any other failure.</summary>
            FT_OTHER_ERROR = 18,
        }

        /// <summary>
        /// Chip type.
        /// </summary>
        public enum FT_DEVICE
        {
            /// <summary>FT232R.</summary>
            FT_DEVICE_232R = 5,

            /// <summary>FT-X series.</summary>
            FT_DEVICE_X_SERIES = 9,

            /// <summary>Unknown type.</summary>
            FT_DEVICE_UNKNOWN = 255,
        }

        /// <summary>
        /// Whether the device is open (it stays open after an unplug until closed).
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return this.link != null;
            }
        }

        /// <summary>Baud rate last set.</summary>
        internal uint BaudRate { get; private set; } = 9600;

        /// <summary>Data bits, stop bits and parity last set.</summary>
        internal byte[] DataCharacteristics { get; private set; } = new byte[] { 8, 0, 0 };

        /// <summary>USB IN transfer size last set.</summary>
        internal uint TransferSize { get; private set; } = 4096;

        /// <summary>Latency timer last set, in milliseconds.</summary>
        internal byte Latency { get; private set; } = 16;

        /// <summary>DTR level last set.</summary>
        internal bool Dtr { get; private set; }

        /// <summary>RTS level last set.</summary>
        internal bool Rts { get; private set; }

        /// <summary>Mask last given to SetBitMode (CBUS bit bang: high nibble directions, low nibble levels).</summary>
        internal byte BitMask { get; private set; }

        /// <summary>Mode last given to SetBitMode.</summary>
        internal byte BitMode { get; private set; }

        /// <summary>
        /// Counts the devices listed in FTDI_DEVICES.
        /// </summary>
        /// <param name="devcount">Receives the number of devices.</param>
        /// <returns>FT_OK.</returns>
        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = (uint)Entry.ReadAll().Count;
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Opens the device with the given index in FTDI_DEVICES, closing any device open here before.
        /// </summary>
        /// <param name="index">Zero-based device index.</param>
        /// <returns>FT_OK, FT_DEVICE_NOT_FOUND or FT_DEVICE_NOT_OPENED (connection refused).</returns>
        public FT_STATUS OpenByIndex(uint index)
        {
            List<Entry> entries = Entry.ReadAll();
            return this.Open(index < entries.Count ? entries[(int)index] : null);
        }

        /// <summary>
        /// Opens the first device in FTDI_DEVICES with the given description.
        /// </summary>
        /// <param name="description">Exact device description.</param>
        /// <returns>FT_OK, FT_DEVICE_NOT_FOUND or FT_DEVICE_NOT_OPENED (connection refused).</returns>
        public FT_STATUS OpenByDescription(string description)
        {
            return this.Open(Entry.ReadAll().Find(e => e.Description == description));
        }

        /// <summary>
        /// Closes the device; this is not an unplug.
        /// </summary>
        /// <returns>FT_OK, or FT_DEVICE_NOT_OPENED if it was not open.</returns>
        public FT_STATUS Close()
        {
            Link current = Interlocked.Exchange(ref this.link, null);
            if (current == null)
            {
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }

            current.Close();
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Gives the COM port name of the open device.
        /// </summary>
        /// <param name="ComPortName">Receives the name, e.g. "COM3" (empty if not open).</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS GetCOMPort(out string ComPortName)
        {
            Link current = this.link;
            ComPortName = current == null ? string.Empty : current.Entry.Name;
            return current == null ? FT_STATUS.FT_DEVICE_NOT_OPENED : FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Gives the chip type; always FT_DEVICE_X_SERIES.
        /// </summary>
        /// <param name="DeviceType">Receives the chip type.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS GetDeviceType(ref FT_DEVICE DeviceType)
        {
            DeviceType = FT_DEVICE.FT_DEVICE_X_SERIES;
            return this.OpenStatus();
        }

        /// <summary>
        /// Sends bytes to the device.
        /// </summary>
        /// <param name="dataBuffer">Bytes to send.</param>
        /// <param name="numBytesToWrite">Number of bytes from the start of the buffer to send.</param>
        /// <param name="numBytesWritten">Receives the number of bytes sent.</param>
        /// <returns>FT_OK, FT_IO_ERROR or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = 0;
            Link current = this.link;
            if (current == null)
            {
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }

            if (!current.Send(dataBuffer, numBytesToWrite))
            {
                return FT_STATUS.FT_IO_ERROR;
            }

            numBytesWritten = (uint)numBytesToWrite;
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Reads received bytes, waiting up to 200 ms for the requested number to arrive.
        /// </summary>
        /// <param name="dataBuffer">Buffer that receives the bytes.</param>
        /// <param name="numBytesToRead">Number of bytes wanted.</param>
        /// <param name="numBytesRead">Receives the number of bytes read (fewer on timeout).</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            numBytesRead = 0;
            Link current = this.link;
            if (current == null)
            {
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }

            numBytesRead = (uint)current.Take(dataBuffer, (int)numBytesToRead, ReadTimeoutMilliseconds);
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Counts the bytes received and not yet read.
        /// </summary>
        /// <param name="RxQueue">Receives the number of bytes.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS GetRxBytesAvailable(ref uint RxQueue)
        {
            Link current = this.link;
            RxQueue = current == null ? 0u : (uint)current.Available;
            return current == null ? FT_STATUS.FT_DEVICE_NOT_OPENED : FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Drops received bytes if bit 0 (receive) is set; bit 1 (transmit) has nothing to drop.
        /// </summary>
        /// <param name="purgemask">1 = receive buffer, 2 = transmit buffer, 3 = both.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS Purge(uint purgemask)
        {
            Link current = this.link;
            if (current != null && (purgemask & 1) != 0)
            {
                current.Clear();
            }

            return this.OpenStatus();
        }

        /// <summary>
        /// Sets the baud rate.
        /// </summary>
        /// <param name="BaudRate">Baud rate.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS SetBaudRate(uint BaudRate)
        {
            if (!this.IsOpen)
            {
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }

            this.BaudRate = BaudRate;
            this.Report("baud rate {0}", BaudRate);
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Sets the character format.
        /// </summary>
        /// <param name="DataBits">One of the FT_DATA_BITS values.</param>
        /// <param name="StopBits">One of the FT_STOP_BITS values.</param>
        /// <param name="Parity">One of the FT_PARITY values.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS SetDataCharacteristics(byte DataBits, byte StopBits, byte Parity)
        {
            if (this.IsOpen)
            {
                this.DataCharacteristics = new byte[] { DataBits, StopBits, Parity };
            }

            return this.OpenStatus();
        }

        /// <summary>
        /// Sets the USB IN transfer size.
        /// </summary>
        /// <param name="InTransferSize">Transfer size in bytes.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS InTransferSize(uint InTransferSize)
        {
            if (this.IsOpen)
            {
                this.TransferSize = InTransferSize;
            }

            return this.OpenStatus();
        }

        /// <summary>
        /// Sets the latency timer.
        /// </summary>
        /// <param name="Latency">Latency in milliseconds.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS SetLatency(byte Latency)
        {
            if (this.IsOpen)
            {
                this.Latency = Latency;
            }

            return this.OpenStatus();
        }

        /// <summary>
        /// Sets the DTR line.
        /// </summary>
        /// <param name="Enable">True for active.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS SetDTR(bool Enable)
        {
            if (!this.IsOpen)
            {
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }

            this.Dtr = Enable;
            this.Report("DTR {0}", Enable ? "on" : "off");
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Sets the RTS line.
        /// </summary>
        /// <param name="Enable">True for active.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS SetRTS(bool Enable)
        {
            if (!this.IsOpen)
            {
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }

            this.Rts = Enable;
            this.Report("RTS {0}", Enable ? "on" : "off");
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Sets the bit mode; in CBUS bit bang mode (0x20) the mask's high nibble gives the pin
        /// directions (1 = output) and the low nibble the pin levels.
        /// </summary>
        /// <param name="ucMask">Pin mask.</param>
        /// <param name="ucBitMode">Bit mode (0 = reset, 0x20 = CBUS bit bang).</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS SetBitMode(byte ucMask, byte ucBitMode)
        {
            if (!this.IsOpen)
            {
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }

            this.BitMask = ucMask;
            this.BitMode = ucBitMode;
            this.Report("bit mode 0x{0:X2}, mask 0x{1:X2} (outputs 0x{2:X}, levels 0x{3:X})", ucBitMode, ucMask, ucMask >> 4, ucMask & 0x0F);
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Gives the pin levels last set with SetBitMode (low nibble of the mask).
        /// </summary>
        /// <param name="BitMode">Receives the pin levels.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS GetPinStates(ref byte BitMode)
        {
            BitMode = (byte)(this.BitMask & 0x0F);
            return this.OpenStatus();
        }

        /// <summary>
        /// Resets the device; nothing to do here.
        /// </summary>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS ResetPort()
        {
            return this.OpenStatus();
        }

        /// <summary>
        /// Reads the EEPROM of an FT232R device.
        /// </summary>
        /// <param name="ee232r">Receives the CBUS values and the description.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS ReadFT232REEPROM(FT232R_EEPROM_STRUCTURE ee232r)
        {
            return this.ReadEeprom(ee232r);
        }

        /// <summary>
        /// Writes the CBUS values of an FT232R device's EEPROM (the description is not written).
        /// </summary>
        /// <param name="ee232r">The values to write.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS WriteFT232REEPROM(FT232R_EEPROM_STRUCTURE ee232r)
        {
            return this.WriteCbus(ee232r.Cbus0, ee232r.Cbus1, ee232r.Cbus2, ee232r.Cbus3);
        }

        /// <summary>
        /// Reads the EEPROM of an X-series device.
        /// </summary>
        /// <param name="eeX">Receives the CBUS values and the description.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS ReadXSeriesEEPROM(FT_XSERIES_EEPROM_STRUCTURE eeX)
        {
            return this.ReadEeprom(eeX);
        }

        /// <summary>
        /// Writes the CBUS values of an X-series device's EEPROM (the description is not written).
        /// </summary>
        /// <param name="eeX">The values to write.</param>
        /// <returns>FT_OK or FT_DEVICE_NOT_OPENED.</returns>
        public FT_STATUS WriteXSeriesEEPROM(FT_XSERIES_EEPROM_STRUCTURE eeX)
        {
            return this.WriteCbus(eeX.Cbus0, eeX.Cbus1, eeX.Cbus2, eeX.Cbus3);
        }

        /// <summary>
        /// Fills an EEPROM structure with the kept CBUS values and the entry's description.
        /// </summary>
        private FT_STATUS ReadEeprom(EEPROM_STRUCTURE eeprom)
        {
            string description;
            byte[] cbus = this.ReadCbus(out description);
            if (cbus == null)
            {
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }

            eeprom.Cbus0 = cbus[0];
            eeprom.Cbus1 = cbus[1];
            eeprom.Cbus2 = cbus[2];
            eeprom.Cbus3 = cbus[3];
            eeprom.Description = description;
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Connects to the entry's endpoint.
        /// </summary>
        private FT_STATUS Open(Entry entry)
        {
            this.Close();
            if (entry == null)
            {
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            }

            TcpClient client = new TcpClient();
            try
            {
                client.Connect(entry.Host, entry.Port);
            }
            catch (SocketException)
            {
                client.Close();
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }

            client.NoDelay = true;
            this.link = new Link(entry, client);
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// FT_OK while open, FT_DEVICE_NOT_OPENED otherwise.
        /// </summary>
        private FT_STATUS OpenStatus()
        {
            return this.IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        /// <summary>
        /// Copy of the stored CBUS values of the open device, or null if not open.
        /// </summary>
        private byte[] ReadCbus(out string description)
        {
            Link current = this.link;
            description = current == null ? string.Empty : current.Entry.Description;
            if (current == null)
            {
                return null;
            }

            lock (eepromCbus)
            {
                byte[] cbus;
                return eepromCbus.TryGetValue(current.Entry.Name, out cbus) ? (byte[])cbus.Clone() : new byte[4];
            }
        }

        /// <summary>
        /// Stores the CBUS values of the open device.
        /// </summary>
        private FT_STATUS WriteCbus(byte cbus0, byte cbus1, byte cbus2, byte cbus3)
        {
            Link current = this.link;
            if (current == null)
            {
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }

            lock (eepromCbus)
            {
                eepromCbus[current.Entry.Name] = new byte[] { cbus0, cbus1, cbus2, cbus3 };
            }

            this.Report("EEPROM CBUS0..3 = 0x{0:X2} 0x{1:X2} 0x{2:X2} 0x{3:X2}", cbus0, cbus1, cbus2, cbus3);
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Prints one line about what the device was told on standard error.
        /// </summary>
        private void Report(string format, params object[] args)
        {
            Link current = this.link;
            string name = current == null ? "?" : current.Entry.Name;
            Console.Error.WriteLine("FTDI " + name + ": " + string.Format(format, args));
        }

        /// <summary>
        /// Character data bits.
        /// </summary>
        public class FT_DATA_BITS
        {
            /// <summary>8 data bits.</summary>
            public const byte FT_BITS_8 = 8;
        }

        /// <summary>
        /// Character stop bits.
        /// </summary>
        public class FT_STOP_BITS
        {
            /// <summary>1 stop bit.</summary>
            public const byte FT_STOP_BITS_1 = 0;
        }

        /// <summary>
        /// Character parity.
        /// </summary>
        public class FT_PARITY
        {
            /// <summary>No parity.</summary>
            public const byte FT_PARITY_NONE = 0;
        }

        /// <summary>
        /// EEPROM contents of a device (the parts used here).
        /// </summary>
        public class EEPROM_STRUCTURE
        {
            /// <summary>CBUS0 function.</summary>
            public byte Cbus0;

            /// <summary>CBUS1 function.</summary>
            public byte Cbus1;

            /// <summary>CBUS2 function.</summary>
            public byte Cbus2;

            /// <summary>CBUS3 function.</summary>
            public byte Cbus3;

            /// <summary>Product description.</summary>
            public string Description = string.Empty;
        }

        /// <summary>
        /// EEPROM contents of an FT232R device.
        /// </summary>
        public class FT232R_EEPROM_STRUCTURE : EEPROM_STRUCTURE
        {
        }

        /// <summary>
        /// EEPROM contents of an X-series device.
        /// </summary>
        public class FT_XSERIES_EEPROM_STRUCTURE : EEPROM_STRUCTURE
        {
        }

        /// <summary>
        /// One FTDI_DEVICES entry: "COMn=HOST:PORT[,DESCRIPTION]".
        /// </summary>
        private sealed class Entry
        {
            public string Name;
            public string Host;
            public int Port;
            public string Description;

            /// <summary>
            /// Parses FTDI_DEVICES; malformed entries are skipped.
            /// </summary>
            public static List<Entry> ReadAll()
            {
                List<Entry> entries = new List<Entry>();
                string setting = Environment.GetEnvironmentVariable("FTDI_DEVICES") ?? string.Empty;
                foreach (string item in setting.Split(';'))
                {
                    int equals = item.IndexOf('=');
                    if (equals < 0)
                    {
                        continue;
                    }

                    string rest = item.Substring(equals + 1);
                    int comma = rest.IndexOf(',');
                    string endpoint = comma < 0 ? rest : rest.Substring(0, comma);
                    int colon = endpoint.LastIndexOf(':');
                    int port;
                    if (colon < 0 || !int.TryParse(endpoint.Substring(colon + 1), out port))
                    {
                        continue;
                    }

                    entries.Add(new Entry
                    {
                        Name = item.Substring(0, equals).Trim(),
                        Host = endpoint.Substring(0, colon).Trim(),
                        Port = port,
                        Description = comma < 0 ? string.Empty : rest.Substring(comma + 1).Trim(),
                    });
                }

                return entries;
            }
        }

        /// <summary>
        /// An open TCP connection to a device; a background thread fills the receive buffer.
        /// </summary>
        private sealed class Link
        {
            private readonly object sync = new object();
            private readonly List<byte> received = new List<byte>();
            private readonly TcpClient client;
            private readonly NetworkStream stream;
            private bool closing;
            private bool lost;

            public Link(Entry entry, TcpClient client)
            {
                this.Entry = entry;
                this.client = client;
                this.stream = client.GetStream();
                Thread reader = new Thread(this.ReadLoop);
                reader.IsBackground = true;
                reader.Name = "FTDI " + entry.Name;
                reader.Start();
            }

            public Entry Entry { get; }

            public int Available
            {
                get
                {
                    lock (this.sync)
                    {
                        return this.received.Count;
                    }
                }
            }

            public bool Send(byte[] data, int count)
            {
                try
                {
                    lock (this.stream)
                    {
                        this.stream.Write(data, 0, count);
                    }

                    return true;
                }
                catch (Exception ex) when (ex is System.IO.IOException || ex is ObjectDisposedException)
                {
                    return false;
                }
            }

            public int Take(byte[] buffer, int count, int timeoutMilliseconds)
            {
                DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
                lock (this.sync)
                {
                    while (this.received.Count < count && !this.lost)
                    {
                        TimeSpan left = deadline - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero)
                        {
                            break;
                        }

                        Monitor.Wait(this.sync, left);
                    }

                    int taken = Math.Min(count, this.received.Count);
                    this.received.CopyTo(0, buffer, 0, taken);
                    this.received.RemoveRange(0, taken);
                    return taken;
                }
            }

            public void Clear()
            {
                lock (this.sync)
                {
                    this.received.Clear();
                }
            }

            public void Close()
            {
                lock (this.sync)
                {
                    this.closing = true;
                }

                try
                {
                    this.client.Client.Shutdown(SocketShutdown.Both);
                }
                catch (SocketException)
                {
                }

                this.client.Close();
            }

            private void ReadLoop()
            {
                byte[] chunk = new byte[4096];
                while (true)
                {
                    int count;
                    try
                    {
                        count = this.stream.Read(chunk, 0, chunk.Length);
                    }
                    catch (Exception ex) when (ex is System.IO.IOException || ex is ObjectDisposedException)
                    {
                        count = 0;
                    }

                    if (count <= 0)
                    {
                        break;
                    }

                    lock (this.sync)
                    {
                        this.received.AddRange(new ArraySegment<byte>(chunk, 0, count));
                        Monitor.PulseAll(this.sync);
                    }
                }

                bool unplugged;
                lock (this.sync)
                {
                    this.lost = true;
                    unplugged = !this.closing;
                    Monitor.PulseAll(this.sync);
                }

                if (unplugged)
                {
                    DeviceUnplugged?.Invoke(this.Entry.Name);
                }
            }
        }
    }
}
