/*
 * Builds a mode-control frame in which one byte, picked from the requested ControlMode, sits
 * between a fixed prefix and a fixed tail. The checksum and B0B3 follow.
 */
namespace NMEA.OSP
{
    class MID136ModeControlReq : OspMessage
    {
        public MID136ModeControlReq(byte mid, byte[] data) : base(mid, data) { }
        public static string CreateMID136ModeControlReq(NmeaParser.Nmea.Psrf.PSRF103.ControlMode controlMode)
        {
            string command = "A0A2000E88000004";

            // Turn5HzOn writes 04 and Turn10HzOn writes 20. Both Off values write 00, so the off
            // frame is the same whichever rate was on.
            switch (controlMode)
            {
                case NmeaParser.Nmea.Psrf.PSRF103.ControlMode.Turn5HzOn:
                    {
                        command += "04";
                        break;
                    }
                case NmeaParser.Nmea.Psrf.PSRF103.ControlMode.Turn10HzOn:
                    {
                        command += "20";
                        break;
                    }
                case NmeaParser.Nmea.Psrf.PSRF103.ControlMode.Turn5HzPOff:
                case NmeaParser.Nmea.Psrf.PSRF103.ControlMode.Turn10HzOff:
                    {
                        command += "00";
                        break;
                    }
            }

            command += "000000000000000F1A";
            command += OspMessage.CalculateChecksum(command.Substring(8));
            command += "B0B3";

            return command;

        }

    }
}
