/*
 * Builds a location-technology frame from a fixed prefix, one byte naming the primary satellite
 * system, and the enabled-technology flags as a big-endian 16-bit field. Zero padding, a checksum
 * over all but the first eight hex characters, and B0B3 follow.
 */
using System;

namespace NMEA.OSP
{
    class MID222LocationTechnology : OspMessage
    {
        public MID222LocationTechnology(byte mid, byte[] data) : base(mid, data) { }
        /// <summary>
        /// Values combine with |; for example, GPS | GLONASS | SBAS is 0x0013.
        /// </summary>
        [Flags]
        public enum GNSSTechnology : ushort
        {
            /// <summary> GPS</summary>
            GPS = 0x0001,
            /// <summary> GLONASS </summary>
            GLONASS = 0x0002,
            /// <summary> GALILEO</summary>
            GALILEO = 0x0004,
            /// <summary> BDS_II </summary>
            BDS_II = 0x0008,
            /// <summary> SBAS </summary>
            SBAS = 0x0010,
            /// <summary> QZSS </summary>
            QZSS = 0x0020,
            /// <summary> QZSS-IMES </summary>
            QZSS_IMES = 0x0040,
            /// <summary> GPS_L1C </summary>
            GPS_L1C = 0x0080,
            /// <summary> BDS_III </summary>
            BDS_III = 0x0100,
            /// <summary> GNSS_EXT </summary>
            GNSS_EXT = 0x8000
        }

        public static string CreateMID222LocationTechnology(SatelliteVehicle.SatelliteSystem primarySystem, MID222LocationTechnology.GNSSTechnology enabledTechnologys)
        {
            string command = "A0A2000EDE1000000000";

            // Gps, Glonass, Galileo and Beidou map to 00 through 03 in that order.
            switch (primarySystem)
            {
                case SatelliteVehicle.SatelliteSystem.Gps:
                    {
                        command += "00";
                        break;
                    }
                case SatelliteVehicle.SatelliteSystem.Glonass:
                    {
                        command += "01";
                        break;
                    }
                case SatelliteVehicle.SatelliteSystem.Galileo:
                    {
                        command += "02";
                        break;
                    }
                case SatelliteVehicle.SatelliteSystem.Beidou:
                    {
                        command += "03";
                        break;
                    }
            }

            // The ushort flags are cast to short, which keeps the 16-bit pattern, so GNSS_EXT
            // (0x8000) becomes -32768 with the same bits.
            command += ByteASCIIConverter.ConvertToHexString((short)enabledTechnologys, ByteASCIIConverter.Endianness.BIG_ENDIAN);

            command += "00000000000000";
            command += OspMessage.CalculateChecksum(command.Substring(8));
            command += "B0B3";

            return command;
        }

    }
}
