/*
 * Builds the hex text of an initialize-data-source frame: a fixed header with a zero-filled
 * payload, one reset-mode byte chosen by the switch, a checksum and the B0B3 trailer.
 */
namespace NMEA.OSP
{
    class MID128InitDataSourceReq : OspMessage
    {
        public MID128InitDataSourceReq(byte mid, byte[] data) : base(mid, data) { }

        public static string CreateMID128InitDataSourceReq(CommunicationModel.ResetMode resetMode)
        {
            string command = "A0A2001980000000000000000000000000000000" +
                             "000000000000000C";

            switch (resetMode)
            {
                case CommunicationModel.ResetMode.UNKNOWN:
                    {
                        // UNKNOWN returns the bare text "00" at once, with no header, checksum or
                        // trailer.
                        return "00";
                    }
                case CommunicationModel.ResetMode.COLD_START:
                    {
                        command += "04";
                        break;
                    }
                case CommunicationModel.ResetMode.WARM_START:
                    {
                        command += "02";
                        break;
                    }
                case CommunicationModel.ResetMode.HOT_START:
                    {
                        command += "00";
                        break;
                    }
                case CommunicationModel.ResetMode.FACTORY_RESET:
                    {
                        command += "3A"; // Clear eph, pos, time, navbit, alm ->3A !!! TS3.03
                        break;
                    }

            }

            // Substring(8) drops the first eight hex characters (A0A2 and the two bytes after it),
            // so only the rest is checksummed. The mode byte must be appended before this line.
            command += OspMessage.CalculateChecksum(command.Substring(8));
            command += "B0B3";

            return command;
        }

    }
}
