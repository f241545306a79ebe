namespace NMEA.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using NmeaParser.Nmea;

    /// <summary>
    /// Plays a module behind the FTDI stand-in: a TCP listener on 127.0.0.1 that keeps what the
    /// program sends and sends what a test tells it to, optionally answering each received chunk.
    /// </summary>
    internal sealed class FakeModule : IDisposable
    {
        private readonly TcpListener listener;
        private readonly List<byte> received = new List<byte>();
        private TcpClient client;

        /// <summary>
        /// Initializes a new instance of the <see cref="FakeModule"/> class and starts listening.
        /// </summary>
        public FakeModule()
        {
            // Port 0 lets the system pick a free port, so several modules can run side by side;
            // DeviceEntry reads the real port back.
            this.listener = new TcpListener(IPAddress.Loopback, 0);
            this.listener.Start();
            // The accept thread is a background thread, so a blocked accept never keeps the test
            // process alive.
            new Thread(this.Accept) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Gets or sets the answer to a chunk of received bytes; null or empty sends nothing.
        /// </summary>
        public Func<byte[], byte[]> Answer { get; set; }

        /// <summary>
        /// Gets the setting entry that points the FTDI stand-in at this module.
        /// </summary>
        /// <param name="comPort">The COM name of the device.</param>
        /// <returns>The FTDI_DEVICES entry.</returns>
        public string DeviceEntry(string comPort)
        {
            return comPort + "=127.0.0.1:" + ((IPEndPoint)this.listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// Gets what the program sent, as text.
        /// </summary>
        public string ReceivedText
        {
            get
            {
                lock (this.received)
                {
                    return Encoding.ASCII.GetString(this.received.ToArray());
                }
            }
        }

        /// <summary>
        /// Gets what the program sent, as upper-case hex.
        /// </summary>
        public string ReceivedHex
        {
            get
            {
                lock (this.received)
                {
                    return BitConverter.ToString(this.received.ToArray()).Replace("-", string.Empty);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the program holds a connection open.
        /// </summary>
        public bool Connected
        {
            get
            {
                TcpClient current = this.client;
                // A socket that polls readable with nothing available has been closed by the
                // program. TcpClient.Connected alone stays true until a write fails.
                return (null != current) && current.Connected && !(current.Client.Poll(0, SelectMode.SelectRead) && (0 == current.Available));
            }
        }

        /// <summary>
        /// Builds a NMEA sentence with checksum and CR LF.
        /// </summary>
        /// <param name="body">The sentence without $ and checksum.</param>
        /// <returns>The sentence bytes.</returns>
        public static byte[] Nmea(string body)
        {
            return Encoding.ASCII.GetBytes("$" + body + "*" + NmeaMessage.CalcChecksumFromString("$" + body) + "\r\n");
        }

        /// <summary>
        /// Builds an OSP frame around a payload.
        /// </summary>
        /// <param name="payload">Message id and data.</param>
        /// <returns>The frame bytes.</returns>
        public static byte[] Osp(params byte[] payload)
        {
            // The checksum is the payload byte sum kept to 15 bits. Payload {0x84, 0x00} gives
            // 0x0084 and the frame A0 A2 00 02 84 00 00 84 B0 B3.
            int checksum = payload.Sum(value => value) & 0x7FFF;
            // The length is two bytes, high byte first.
            return new byte[] { 0xA0, 0xA2, (byte)(payload.Length >> 8), (byte)payload.Length }
                .Concat(payload).Concat(new byte[] { (byte)(checksum >> 8), (byte)checksum, 0xB0, 0xB3 }).ToArray();
        }

        /// <summary>
        /// Sends bytes to the program over the latest connection.
        /// </summary>
        /// <param name="data">The bytes.</param>
        public void Send(params byte[] data)
        {
            // This may only be called after the program has connected; before that, client is null
            // and the call throws.
            this.client.GetStream().Write(data, 0, data.Length);
        }

        /// <summary>
        /// Forgets what the program sent so far.
        /// </summary>
        public void ClearReceived()
        {
            lock (this.received)
            {
                this.received.Clear();
            }
        }

        /// <summary>
        /// Closes the connection: the device is unplugged.
        /// </summary>
        public void Unplug()
        {
            // The program then sees the connection closed, the same as a device being unplugged.
            this.client.Close();
        }

        /// <summary>
        /// Stops listening and closes the connection.
        /// </summary>
        public void Dispose()
        {
            this.listener.Stop();
            this.client?.Close();
        }

        private void Accept()
        {
            // Dispose stops the listener, which ends the blocking accept with one of the caught
            // exceptions; the thread then exits quietly.
            try
            {
                while (true)
                {
                    TcpClient accepted = this.listener.AcceptTcpClient();
                    // Each new connection replaces the client that Send and Unplug use. Earlier
                    // connections keep their own receive threads.
                    this.client = accepted;
                    new Thread(() => this.Receive(accepted)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Receive(TcpClient connection)
        {
            byte[] buffer = new byte[4096];
            try
            {
                int count;
                // Read returns 0 when the program closes the connection. After Unplug or Dispose
                // it throws instead, and the catch below ends the thread.
                while (0 < (count = connection.GetStream().Read(buffer, 0, buffer.Length)))
                {
                    // The chunk is copied because the next read reuses the buffer. Chunks follow
                    // TCP reads, not message boundaries.
                    byte[] chunk = buffer.Take(count).ToArray();
                    lock (this.received)
                    {
                        this.received.AddRange(chunk);
                    }

                    // Answer runs outside the lock, on this connection's thread, once per chunk.
                    byte[] answer = this.Answer?.Invoke(chunk);
                    if ((null != answer) && (0 < answer.Length))
                    {
                        connection.GetStream().Write(answer, 0, answer.Length);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
