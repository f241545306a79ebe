namespace NMEA.OSP
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// This class is used to decorate OspMessage-derived, concrete, classes that represent
    /// specific types of messages.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class OspMessageTypeAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OspMessageTypeAttribute"/> class.
        /// </summary>
        /// <param name="ospType">The OSP Type which identify the current OSP message.</param>
        public OspMessageTypeAttribute(string ospType)
        {
            this.OspType = ospType;
        }

        /// <summary>
        /// Gets the OSP Type which identify the current OSP message.
        /// </summary>
        public string OspType { get; private set; }
    }

    /// <summary>
    /// Provides a base class for all OSP Messages and a factory method for parsing OSP messages.
    /// </summary>
    public abstract class OspMessage
    {
        private static Dictionary<string, System.Reflection.ConstructorInfo> messageTypes;

        /// <summary>
        /// Frame bytes around the payload: 2 preamble, 2 length, 2 checksum and 2 postamble. A
        /// payload of N bytes needs N + 8 bytes in total.
        /// </summary>
        private const int OSP_OVERHEAD = 8;

        /// <summary>
        /// Initializes a new instance of the <see cref="OspMessage"/> class.
        /// </summary>
        /// <param name="mid">The Message ID of current OSP message.</param>
        /// <param name="data">The byte array containing the OSP message data (payload).</param>
        protected OspMessage(byte mid, byte[] data)
        {
            this.Mid = mid;
            this.Data = data;
        }

        static OspMessage()
        {
            // Scan the assembly for OspMessage types and create a cache
            OspMessage.messageTypes = new Dictionary<string, ConstructorInfo>();

            // Runs once per AppDomain. It only finds OspMessage subclasses declared in this
            // assembly.
            IEnumerable<TypeInfo> messageClasses = typeof(OspMessage).GetTypeInfo().Assembly.DefinedTypes.Where(t => t.IsSubclassOf(typeof(OspMessage)));
            foreach (TypeInfo typeInfo in messageClasses)
            {
                OspMessageTypeAttribute typeAttribute = typeInfo.GetCustomAttribute<OspMessageTypeAttribute>(false);
                // Only an attribute declared on the class itself counts, because inherited ones
                // are not looked up. Abstract classes are skipped.
                if ((typeAttribute != null) && !typeInfo.IsAbstract)
                {
                    // Now find the constructor we're looking for
                    foreach (ConstructorInfo constructorInfo in typeInfo.DeclaredConstructors)
                    {
                        var parameters = constructorInfo.GetParameters();
                        // Only a constructor taking (string, string[]) is registered. Classes
                        // without one are left out of the cache.
                        if ((parameters.Length == 2) && (parameters[0].ParameterType == typeof(string)) && (parameters[1].ParameterType == typeof(string[])))
                        {
                            // Add throws on a duplicate OspType. The static constructor then
                            // fails, and every later use of OspMessage throws
                            // TypeInitializationException.
                            OspMessage.messageTypes.Add(typeAttribute.OspType, constructorInfo);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the Message ID of the current OSP Message.
        /// </summary>
        public byte Mid { get; }

        /// <summary>
        /// Gets the byte array containing the OSP Message data (payload).
        /// </summary>
        public byte[] Data { get; }

        /// <summary>
        /// Gets the checksum for the current OSP Message.
        /// The checksum SHALL be the 16-bit sum of the payload bytes
        /// (including the message id).
        /// </summary>
        /// <value>
        /// The checksum for the current OSP Message.
        /// </value>
        public short Checksum
        {
            get
            {
                // Recomputed from Mid and Data on each read, so it always matches the current
                // contents.
                return CalculateChecksum(this.Mid, this.Data);
            }
        }

        /// <summary>
        /// OSP Message factory method.
        /// </summary>
        /// <param name="OspMessageBytes">The OSP Message bytes.</param>
        /// <returns>
        /// An OSP message object corresponding to the given message data.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="OspMessageBytes"/> is null.</exception>
        /// <exception cref="System.ArgumentException">Invalid OSP message: Invalid length.</exception>
        /// <exception cref="System.ArgumentException">Invalid OSP message: Missing preamble.</exception>
        /// <exception cref="System.ArgumentException">Invalid OSP message: Invalid length.</exception>
        /// <exception cref="System.ArgumentException">Invalid OSP message: Invalid length.</exception>
        /// <exception cref="System.ArgumentException">Invalid OSP message: Checksum failure.</exception>
        /// <exception cref="System.ArgumentException">Invalid OSP message: Missing postamble.</exception>
        public static OspMessage Parse(byte[] OspMessageBytes)
        {
            if (OspMessageBytes == null)
            {
                throw new ArgumentNullException("OspMessageBytes");
            }

            // Four bytes are enough to read the preamble and the length. The full frame size is
            // checked once the length is known.
            if (OspMessageBytes.Length < 4)
            {
                throw new ArgumentException("Invalid OSP message: Invalid length");
            }

            // Advances through the frame. After the postamble it equals length + 8, and any bytes
            // past that are ignored.
            int position = 0;

            // check start of sequence and sentence length
            ushort checksum = 0;
            ushort length;
            if (0xA0 != OspMessageBytes[position++] || 0xA2 != OspMessageBytes[position++])
            {
                throw new ArgumentException("Invalid OSP message: Missing preamble 0xA0 0xA2");
            }
            else
            {   // Message Length (2 bytes)
                length = OspMessageBytes[position++];
                // The length is big-endian. For example, bytes 0x00 0x03 give 3, which is the MID
                // plus two data bytes.
                length = (ushort)((ushort)(length << 8) + OspMessageBytes[position++]);
                // Only lengths from 1 to 0x7FFF are accepted, so the payload always holds at least
                // the MID byte.
                if (0 == length || 0x7FFF < length)
                {
                    throw new ArgumentException("Invalid OSP message: Invalid Length");
                }
                else if (OspMessageBytes.Length < (length + OSP_OVERHEAD))
                {
                    throw new ArgumentException("Invalid OSP message: Invalid Length");
                }

                // Payload (length bytes)
                for (int i = 0; i < length; ++i)
                {
                    // The sum starts at offset 4 and includes the MID byte. The ushort wraps past
                    // 0xFFFF before the 15-bit mask is applied.
                    checksum += OspMessageBytes[position++];
                }

                // Message CheckSum (2 bytes)
                checksum &= 0x7FFF;
                ushort msgCheckSum = OspMessageBytes[position++];
                // The checksum is also big-endian. For payload bytes 0x02 and 0xFF the expected
                // pair is 0x01 0x01.
                msgCheckSum = (ushort)((ushort)(msgCheckSum << 8) + OspMessageBytes[position++]);
                if (checksum != msgCheckSum)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Invalid OSP message: Checksum failure. Got {0:X2}, Expected {1:X2}", msgCheckSum, checksum));
                }

                // check for end of sequence
                if (0xB0 != OspMessageBytes[position++] || 0xB3 != OspMessageBytes[position++])
                {
                    throw new ArgumentException("Invalid OSP message: Missing postamble 0xB0 0xB3");
                }
            }

            // parse data from payload
            byte mid = OspMessageBytes[4];
            // Data excludes the MID, so it holds length - 1 bytes starting at offset 5. With a
            // length of 1 it is empty.
            byte[] data = OspMessageBytes.Skip(5).Take(length - 1).ToArray();
            if (2 == mid)
            { // Navigation Data Output Message
                return new MID2NavDataInd(mid, data);
            }
            else if (0x06 == mid)
            { // Software Version (Response Only)
                return new MID6SwVerResp(mid, data);
            }
            else if (0x0B == mid)
            { // Acknowledge
                return new MID11Ack(mid, data);
            }
            else if (0x0C == mid)
            { // Not Acknowledged
                return new MID12NAck(mid, data);
            }
            else if (0x12 == mid)
            { // OkToSend
                return new MID18OkToSend(mid, data);
            }
            else if (0x29 == mid)
            { // Geodetic Navigation Data
                return new MID41(mid, data);
            }
            else if (0x33 == mid)
            { // MID51
                return new MID51(mid, data);
            }
            else if (0x42 == mid)
            { // Dop Values
                return new MID66DopValues(mid, data);
            }
            else if (0x43 == mid)
            { // Multi Constellation Output
                // data[0] selects the sub-message. When data is empty, this indexing throws
                // IndexOutOfRangeException.
                if (0x01 == data[0])
                {  // Multi-Constellation Navigation Data
                    return new MID67NavData(mid, data);
                }
                else if (0x10 == data[0])
                { // Multi-Constellation Satellite Data
                    return new MID67SatelliteData(mid, data);
                }

                // A 0x43 message with any other sub-id falls back to the generic message.
                return new UnknownOspMessage(mid, data);
            }
            else if (0x5a == mid)
            { // Power Mode Response
                return new MID90PowerModesResp(mid, data);
            }
            else if (0x81 == mid)
            { // MID129
                return new MID129(mid, data);
            }
            else if (0xCD == mid)
            { // Shutdown
                return new MID205Shutdown(mid, data);
            }
            else if (0xDE == mid)
            { // Location technology
                return new MID222LocationTechnology(mid, data);
            }

            return new UnknownOspMessage(mid, data);
        }

        /// <summary>
        /// Calculates the checksum for the OSP message.
        /// </summary>
        /// <param name="payload">The OSP payload.</param>
        /// <returns>The checksum.</returns>
        public static short CalculateChecksum(byte[] payload)
        {
            // The sum can wrap past 16 bits. Masking keeps the low 15 bits, so the result is never
            // negative.
            short checksum = 0;
            for (int i = 0; i < payload.Length; i++)
            {
                checksum += payload[i];
            }

            checksum &= 0x7FFF;

            return checksum;
        }

        /// <summary>
        /// Calculates the checksum for the OSP message.
        /// </summary>
        /// <param name="payload">The OSP payload.</param>
        /// <returns>The checksum.</returns>
        public static short CalculateChecksum(byte mid, byte[] payload)
        {
            // Starting from the MID makes this equal to the value Parse compares, since Parse sums
            // the MID as the first payload byte.
            short checksum = mid;
            for (int i = 0; i < payload.Length; i++)
            {
                checksum += payload[i];
            }

            checksum &= 0x7FFF;

            return checksum;
        }

        /// <summary>
        /// Calculates the checksum for the OSP message.
        /// </summary>
        /// <param name="payload">The OSP payload.</param>
        /// <returns>The checksum.</returns>
        public static string CalculateChecksum(string payload)
        {
            // The payload is a hex string. The result is the checksum written as big-endian hex.
            return ByteASCIIConverter.ConvertToHexString(CalculateChecksum(ByteASCIIConverter.ConvertHexStringToByteArray(payload)), ByteASCIIConverter.Endianness.BIG_ENDIAN);
        }

        /// <summary>
        /// Creates a string representation of the OSP Message.
        /// </summary>
        /// <returns>The created string representation of the OSP Message.</returns>
        public override string ToString()
        {
            return this.GetCommandString();
        }

        /// <summary>
        /// Gets the command string to send.
        /// </summary>
        public string GetCommandString()
        {
            string data = ByteASCIIConverter.ConvertToHexString(this.Data);

            // The length field counts the MID as part of the payload. For example, 3 data bytes
            // with MID 0x02 produce "A0A2000402…" followed by the checksum and "B0B3".
            return string.Format(CultureInfo.InvariantCulture, "A0A2{0:X4}{1:X2}{2}{3:X4}B0B3", 1 + this.Data.Length, this.Mid, data, this.Checksum);
        }
    }

    /// <summary>
    /// Used for OSP Messages not yet implemented.
    /// </summary>
    public class UnknownOspMessage : OspMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnknownOspMessage"/> class.
        /// </summary>
        /// <param name="mid">The Message ID of current OSP message.</param>
        /// <param name="payload">The byte array containing the OSP message data (payload).</param>
        internal UnknownOspMessage(byte mid, byte[] payload) : base(mid, payload)
        {
        }

        /// <summary>
        /// Gets a OSP message data(payload) bytes.
        /// </summary>
        /// <value>
        /// OSP message byte list.
        /// </value>
        public IReadOnlyList<byte> Values
        {
            get
            {
                // Returns the same array that backs Data, not a copy.
                return this.Data;
            }
        }

        /// <summary>
        /// Creates a string representation of the UnknownOspMessage.
        /// </summary>
        /// <returns>The created string representation of the UnknownOspMessage.</returns>
        public override string ToString()
        {
            // BitConverter.ToString writes dash-separated hex pairs, such as "01-FF". The MID is
            // printed in decimal.
            return "Unknown OSP Message: MID: " + this.Mid.ToString() + " payload: " + BitConverter.ToString(this.Data);
        }
    }
}
