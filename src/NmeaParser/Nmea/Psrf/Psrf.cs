namespace NmeaParser.Nmea.Psrf
{
    using System.Globalization;

    /// <summary>
    /// PSRF150: OK to send, sent by the SiRF receiver when it turns on or is about to go off.
    /// </summary>
    public class Psrf150 : NmeaMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Psrf150"/> class.
        /// </summary>
        /// <param name="sentence">The checked sentence without CR LF.</param>
        internal Psrf150(string sentence) : base(sentence)
        {
            // Part(0) is the first field after the identifier. Codes that differ by 4 map to the
            // same state: 0 and 4, 1 and 5, 2 and 6. Any other text, including an empty field,
            // gives Undefined.
            switch (this.Part(0))
            {
                case "0":
                case "4":
                    this.OkToSend = PSRF150_OkToSend.Nok;
                    break;
                case "1":
                case "5":
                    this.OkToSend = PSRF150_OkToSend.ReceiverOn;
                    break;
                case "2":
                case "6":
                    this.OkToSend = PSRF150_OkToSend.Ok;
                    break;
                default:
                    this.OkToSend = PSRF150_OkToSend.Undefined;
                    break;
            }
        }

        /// <summary>
        /// States of the receiver, as in OSP MID 18.
        /// </summary>
        public enum PSRF150_OkToSend
        {
            /// <summary>
            /// Unknown state.
            /// </summary>
            Undefined,

            /// <summary>
            /// The module is about to go off.
            /// </summary>
            Nok,

            /// <summary>
            /// The module is ready.
            /// </summary>
            Ok,

            /// <summary>
            /// The receiver is on, the module is initializing.
            /// </summary>
            ReceiverOn,
        }

        /// <summary>
        /// Gets the state of the receiver.
        /// </summary>
        public PSRF150_OkToSend OkToSend { get; }

        /// <summary>
        /// Creates a short interpreted text of the message.
        /// </summary>
        /// <returns>The interpreted text; the sentence where the state is undefined.</returns>
        public override string ToString()
        {
            // Undefined has no text of its own, so the default branch returns the sentence itself.
            switch (this.OkToSend)
            {
                case PSRF150_OkToSend.Ok:
                    return "Module is ready";
                case PSRF150_OkToSend.ReceiverOn:
                    return "Receiver is on. Module initializing";
                case PSRF150_OkToSend.Nok:
                    return "Module is about to go off.";
                default:
                    return this.GetCommandString();
            }
        }
    }

    /// <summary>
    /// PSRF195: Software version, the response to PSRF125.
    /// </summary>
    public class Psrf195 : NmeaMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Psrf195"/> class.
        /// </summary>
        /// <param name="sentence">The checked sentence without CR LF.</param>
        internal Psrf195(string sentence) : base(sentence)
        {
            // Rejoining the fields with commas gives back the version text as sent. A version that
            // itself contains commas therefore stays one string.
            this.VersionString = string.Join(",", this.MessageParts);
        }

        /// <summary>
        /// Gets the software version: the fields after the identifier, joined by commas.
        /// </summary>
        public string VersionString { get; }

        /// <summary>
        /// Creates a short interpreted text of the message.
        /// </summary>
        /// <returns>The interpreted text.</returns>
        public override string ToString()
        {
            return "Software version: " + this.VersionString;
        }
    }

    /// <summary>
    /// PSRF100: Set serial port.
    /// </summary>
    public static class Psrf100
    {
        /// <summary>
        /// Protocols of the serial port.
        /// </summary>
        public enum PSRF100Protocol
        {
            /// <summary>
            /// SiRF binary protocol (OSP).
            /// </summary>
            OSP = 0,

            /// <summary>
            /// NMEA protocol.
            /// </summary>
            NMEA = 1,
        }

        /// <summary>
        /// Creates the command setting protocol and baud rate, with 8 data bits, 1 stop bit and no parity.
        /// </summary>
        /// <param name="protocol">The protocol.</param>
        /// <param name="baudrate">The baud rate, e.g. "9600".</param>
        /// <returns>The sentence with checksum, without CR LF.</returns>
        public static string CreateNewPsrf100Command(PSRF100Protocol protocol, string baudrate)
        {
            // The enum is written as its number, with invariant culture, so the digits never
            // depend on the thread culture. The baud rate text is inserted unchecked. For example,
            // NMEA with "9600" gives "$PSRF100,1,9600,8,1,0".
            string command = "$PSRF100," + ((int)protocol).ToString(CultureInfo.InvariantCulture) + "," + baudrate + ",8,1,0";
            // The checksum is computed over the text built so far and joined to it by "*".
            // Anything appended after this line would not be covered.
            return command + "*" + NmeaMessage.CalcChecksumFromString(command);
        }
    }

    /// <summary>
    /// PSRF101: Navigation initialization (reset).
    /// </summary>
    public static class PSRF101
    {
        /// <summary>
        /// Creates the reset command: no position, clock offset 96000, 12 channels.
        /// </summary>
        /// <param name="resetMode">The reset mode; hot start for modes without reset configuration.</param>
        /// <returns>The sentence with checksum, without CR LF.</returns>
        public static string CreateNewPsrf101Command(NMEA.CommunicationModel.ResetMode resetMode)
        {
            int resetCfg;
            // Reset configuration values: warm start 2, cold start 4, factory reset 8. Hot start,
            // and any other mode including unknown, fall back to 1.
            switch (resetMode)
            {
                case NMEA.CommunicationModel.ResetMode.WARM_START:
                    resetCfg = 2;
                    break;
                case NMEA.CommunicationModel.ResetMode.COLD_START:
                    resetCfg = 4;
                    break;
                case NMEA.CommunicationModel.ResetMode.FACTORY_RESET:
                    resetCfg = 8;
                    break;
                default:
                    resetCfg = 1;
                    break;
            }

            // For example, COLD_START gives "$PSRF101,0,0,0,96000,0,0,12,4" before the checksum is
            // added.
            string command = "$PSRF101,0,0,0,96000,0,0,12," + resetCfg.ToString(CultureInfo.InvariantCulture);
            return command + "*" + NmeaMessage.CalcChecksumFromString(command);
        }
    }

    /// <summary>
    /// PSRF103: Query/rate control of NMEA output messages.
    /// </summary>
    public static class PSRF103
    {
        /// <summary>
        /// Output messages, numbered as in the SiRF NMEA reference.
        /// </summary>
        public enum ControlMessageType
        {
            /// <summary>
            /// GGA.
            /// </summary>
            GGA = 0,

            /// <summary>
            /// GLL.
            /// </summary>
            GLL = 1,

            /// <summary>
            /// GSA.
            /// </summary>
            GSA = 2,

            /// <summary>
            /// GSV.
            /// </summary>
            GSV = 3,

            /// <summary>
            /// RMC.
            /// </summary>
            RMC = 4,

            /// <summary>
            /// VTG.
            /// </summary>
            VTG = 5,

            /// <summary>
            /// EPE.
            /// </summary>
            EPE = 7,

            /// <summary>
            /// ZDA.
            /// </summary>
            ZDA = 8,

            /// <summary>
            /// GNS.
            /// </summary>
            GNS = 9,

            /// <summary>
            /// No message.
            /// </summary>
            NaN = 0xFF,
        }

        /// <summary>
        /// Control modes, numbered as in the SiRF NMEA reference.
        /// </summary>
        public enum ControlMode
        {
            /// <summary>
            /// Sets the output rate of the message.
            /// </summary>
            SetRate = 0,

            /// <summary>
            /// Queries the message once.
            /// </summary>
            Query = 1,

            /// <summary>
            /// Enables 5 Hz navigation.
            /// </summary>
            Turn5HzOn = 6,

            /// <summary>
            /// Disables 5 Hz navigation.
            /// </summary>
            Turn5HzPOff = 7,

            /// <summary>
            /// Enables 10 Hz navigation. The SiRF NMEA reference has no such mode (OSP switches it
            /// with MID 136): the value lies outside the modes it numbers, so that no receiver takes it for another mode.
            /// </summary>
            Turn10HzOn = 0x10,

            /// <summary>
            /// Disables 10 Hz navigation; like <see cref="Turn10HzOn"/> a value outside the SiRF modes.
            /// </summary>
            Turn10HzOff = 0x11,

            /// <summary>
            /// No mode.
            /// </summary>
            NaN = 0xFF,
        }

        /// <summary>
        /// Creates the command with checksum enabled.
        /// </summary>
        /// <param name="type">The output message.</param>
        /// <param name="mode">The control mode.</param>
        /// <param name="rate">The output rate in seconds, 0 turns the message off.</param>
        /// <returns>The sentence with checksum, without CR LF.</returns>
        public static string CreateNewPsrf103Command(ControlMessageType type, ControlMode mode, int rate)
        {
            // "00" sets a minimum width, not a fixed one. GGA, Query and rate 0 give
            // "$PSRF103,00,01,00,01". Turn10HzOn (0x10) prints as "16", NaN as "255" and a rate of
            // 120 as "120". The trailing 01 requests the checksum on the output message.
            string command = string.Format(CultureInfo.InvariantCulture, "$PSRF103,{0:00},{1:00},{2:00},01", (int)type, (int)mode, rate);
            return command + "*" + NmeaMessage.CalcChecksumFromString(command);
        }
    }

    /// <summary>
    /// PSRF117: System turn off.
    /// </summary>
    public static class Psrf117
    {
        /// <summary>
        /// Creates the command turning the receiver off.
        /// </summary>
        /// <returns>The sentence "$PSRF117,16*0B", without CR LF.</returns>
        public static string CreateNewPsrf117Command()
        {
            string command = "$PSRF117,16";
            return command + "*" + NmeaMessage.CalcChecksumFromString(command);
        }
    }

    /// <summary>
    /// PSRF125: Software version request.
    /// </summary>
    public static class PSRF125
    {
        /// <summary>
        /// Creates the command requesting the software version (answered by PSRF195).
        /// </summary>
        /// <returns>The sentence "$PSRF125*21", without CR LF.</returns>
        public static string CreateNewPsrf125Command()
        {
            // The sentence has no fields, so the checksum covers the identifier alone.
            string command = "$PSRF125";
            return command + "*" + NmeaMessage.CalcChecksumFromString(command);
        }
    }
}
