/*
 * Builds power-mode command frames as hex text. CreateMID218PowerMode picks one private encoder
 * per mode, and each encoder turns an int array into payload hex. The result is wrapped in the
 * A0A2 prefix, a fixed 42 written as a big-endian short, the DA06 bytes, a checksum and the B0B3
 * trailer. The encoders check ranges field by field, and a value outside its range adds no
 * characters at all. Each encoder reads its own layout of the parameters array, and the array
 * order differs from the order in which fields are written.
 */
namespace NMEA.OSP {
    using System;

    internal class MID218PowerModes : OspMessage
    {
        public MID218PowerModes(byte mid, byte[] data):base(mid, data) { }
        /// <summary>
        /// These numeric values are the ones this class uses; MID90PowerModesResp maps its own
        /// response codes onto these names.
        /// </summary>
        public enum POWER_MODES : int
        {
            /// <summary>
            /// Maximum performance mode. No duty cycling used, continous solution output, full acquisition and earlier warm start
            /// </summary>
            FULL_POWER = 0,
            /// <summary>
            /// Superceded by PUSH_TO_FIXII. PTF performed as many attempts as necessary within the given time limit.
            /// After a Fix was achieved the GPS receiver stops.
            /// </summary>
            PUSH_TO_FIX = 1,
            /// <summary>
            /// PTF will be performed exactly once within the given time limit. If no fix could be obtained within 
            /// the time limit the GPS receiver stops in every case.
            /// </summary>
            PUSH_TO_FIXII = 2,
            TRICKLE = 3, // trickle power mode
            LOW_POWER = 4, // low power mode
            ERROR = 5,
            UNKNOWN = 0xFF
        }

        /// <summary>
        /// Returns String.Empty for UNKNOWN and for ERROR, the only mode with no case. Every other
        /// mode gets the same 42 and DA06 bytes and differs only in the encoder used.
        /// </summary>
        public static string CreateMID218PowerMode(POWER_MODES selectedMode, int[] parameters)
        {
            string command = String.Empty;

            if (POWER_MODES.UNKNOWN != selectedMode)
            {
                command = "A0A2";

                switch (selectedMode)
                {
                    case POWER_MODES.TRICKLE:
                        {
                            command += ByteASCIIConverter.ConvertToHexString((short)42, ByteASCIIConverter.Endianness.BIG_ENDIAN);
                            // mid 218/DA
                            command += "DA06";
                            command += TricklePowerParameters(parameters);
                            break;
                        }
                    case POWER_MODES.PUSH_TO_FIX:
                    // Both push-to-fix modes call the same encoder and pass nothing mode-specific,
                    // so equal parameters give identical frames.
                    case POWER_MODES.PUSH_TO_FIXII:
                        {
                            command += ByteASCIIConverter.ConvertToHexString((short)42, ByteASCIIConverter.Endianness.BIG_ENDIAN);

                            command += "DA06";
                            command += PTFPowerParameters(parameters);
                            break;
                        }
                    case POWER_MODES.LOW_POWER:
                        {
                            command += ByteASCIIConverter.ConvertToHexString((short)42, ByteASCIIConverter.Endianness.BIG_ENDIAN);

                            command += "DA06";
                            command += LowPowerParameters(parameters);
                            break;
                        }
                    case POWER_MODES.FULL_POWER:
                        {
                            command += ByteASCIIConverter.ConvertToHexString((short)42, ByteASCIIConverter.Endianness.BIG_ENDIAN);

                            command += "DA06";
                            command += FullPowerParameters(parameters);
                            break;
                        }
                    default:
                        return String.Empty;
                }

                // Substring(8) skips A0A2 and the two bytes written from 42, so the checksum
                // covers DA06 and the parameter hex. It must run after the encoder output is
                // appended.
                command += OspMessage.CalculateChecksum(command.Substring(8));
                command += "B0B3";

            }
            return command;
        }

        /// <summary>
        /// Expects exactly four values: [0] update rate, [1] off duration, [2] on duration and [3]
        /// acquisition timeout. Any other count returns an empty string. Fields are written in the
        /// order [0], [3], [2], [1], so {5, 200, 300, 120} comes out as 5, 120, 300, 200 among the
        /// fixed bytes.
        /// </summary>
        private static string TricklePowerParameters(int[] parameters)
        {
            string str = string.Empty;
            if (4 == parameters.Length)
            {
                // Byte 04 - 07: Location Update Rate
                str += "010000";
                // Only 1–10 is accepted. For those values the masked top byte is always 0, so the
                // field is 00 followed by the value as a 16-bit big-endian number.
                if (0 < parameters[0] && parameters[0] < 11)
                {
                    byte temp1 = (byte)((parameters[0] & 0xFF000000) >> 24);
                    str += temp1.ToString("X2");
                    short tmp = (short)((parameters[0] & 0x0000FFFF));
                    str += ByteASCIIConverter.ConvertToHexString(tmp, ByteASCIIConverter.Endianness.BIG_ENDIAN);
                }


                // Byte 08 - 09: Acquisition Timeout
                str += "0001";
                if (10 <= parameters[3] && parameters[3] <= 7200)
                {
                    str += ByteASCIIConverter.ConvertToHexString((short)parameters[3], ByteASCIIConverter.Endianness.BIG_ENDIAN);
                }
                // Byte 10 - 11: On Duration
                if (1 <= parameters[2] && parameters[2] <= 7200)
                {
                    str += ByteASCIIConverter.ConvertToHexString((short)parameters[2], ByteASCIIConverter.Endianness.BIG_ENDIAN);
                }
                str += "000000000000";
                // Byte 18 - 19: Off Duration
                if (parameters[1] % 100 == 0 && 100 <= parameters[1] && parameters[1] <= 900)
                {
                    str += ByteASCIIConverter.ConvertToHexString((short)parameters[1], ByteASCIIConverter.Endianness.BIG_ENDIAN);
                }
                str += "0000000400000000000000000000000000000000";
            }
            return str;
        }

        /// <summary>
        /// Also needs exactly four values: [0] limit, [1] off duration, [2] on duration, and [3] a
        /// byte written with no range check. [2] is written before [1].
        /// </summary>
        private static string PTFPowerParameters(int[] parameters)
        {
            string command = string.Empty;

            if (4 == parameters.Length)
            {
                // Byte 4 - 7: Limit
                command += "010000";
                // The limit spans 6–86400 and is written as three bytes: bits 16–23, then the low
                // 16 bits. So 86400 (0x015180) gives 01, then 5180.
                if (6 <= parameters[0] && parameters[0] <= 86400)
                {
                    byte temp1 = (byte)((parameters[0] & 0x00FF0000) >> 16);
                    command += temp1.ToString("X2");
                    short tmp = (short)((parameters[0] & 0x0000FFFF));
                    command += ByteASCIIConverter.ConvertToHexString(tmp, ByteASCIIConverter.Endianness.BIG_ENDIAN);
                }

                // Byte 8 - 11: Both PTF points to PushToFixII mode
                command += "0005";

                // Byte 12 - 13: On Duration
                if (10 <= parameters[2] && parameters[2] <= 7200)
                {
                    command += ByteASCIIConverter.ConvertToHexString((short)parameters[2], ByteASCIIConverter.Endianness.BIG_ENDIAN);
                }
                // Byte 14 - 15: Off Duration
                if (1 <= parameters[1] && parameters[1] <= 7200)
                {
                    command += ByteASCIIConverter.ConvertToHexString((short)parameters[1], ByteASCIIConverter.Endianness.BIG_ENDIAN);
                }

                // Byte 16 - 25: Zero Bytes
                command += "00000000000000000000"; // Zero bytes other settings not handled

                // Byte 26: 1 == Gnss  3= GNSS + Manual   // Initial Position Method
                command += ((byte)parameters[3]).ToString("X2");

                // Remaining fields: zero bytes
                command += "0000000000000000000000000000000000";
            }
            return command;
        }

        /// <summary>
        /// Has no length check and indexes [0] through [10], so the array needs at least eleven
        /// elements or an IndexOutOfRangeException is thrown. It begins directly with the
        /// device-status byte.
        /// </summary>
        private static string LowPowerParameters(int[] parameters)
        {
            string command = string.Empty;

            // The (byte) cast keeps only the low eight bits before the 0/1 check, so 257 passes as
            // 1 while 2 is dropped.
            byte devStatus = (byte)parameters[0]; // Fix Min. Device Status

            if (devStatus == 0 || 1 == devStatus)
            {
                command += devStatus.ToString("X2");
            }

            byte smartGnssMode = (byte)parameters[1];
            if (smartGnssMode == 0 || 2 == smartGnssMode || 6 == smartGnssMode)
            {
                command += smartGnssMode.ToString("X2");
            }


            // This byte is written only when the value is exactly 0; any other value adds nothing.
            if (parameters[2] == 0)
                command += "00";

            //Nominal On Time
            byte temp1 = (byte)((parameters[3] & 0x00FF0000) >> 16);
            command += temp1.ToString("X2");
            short tmp = (short)((parameters[3] & 0x0000FFFF));
            command += ByteASCIIConverter.ConvertToHexString(tmp, ByteASCIIConverter.Endianness.BIG_ENDIAN);

            // Nominal off time
            short fieldValue = (short)(parameters[4] & 0x0000FFFF);
            command += ByteASCIIConverter.ConvertToHexString(fieldValue, ByteASCIIConverter.Endianness.BIG_ENDIAN);

            // Search Window
            fieldValue = (short)(parameters[5] & 0x0000FFFF);
            command += ByteASCIIConverter.ConvertToHexString(fieldValue, ByteASCIIConverter.Endianness.BIG_ENDIAN);


            // Off Time
            fieldValue = (short)(parameters[6] & 0x0000FFFF);
            command += ByteASCIIConverter.ConvertToHexString(fieldValue, ByteASCIIConverter.Endianness.BIG_ENDIAN);


            //Power Settings
            command += ((byte)parameters[7]).ToString("X2");

            // Timing Settings
            command += ((byte)parameters[8]).ToString("X2");

            // Extended Search Window
            command += "00000000";

            //Fixes to be avaraged (single fix)
            #region 1 or 3

            fieldValue = (short)(parameters[9] & 0x0000FFFF);
            command += ByteASCIIConverter.ConvertToHexString(fieldValue, ByteASCIIConverter.Endianness.BIG_ENDIAN);

            #endregion 1 or 3

            // Reserved
            command += "0000";

            // Fix Type
            command += ((byte)parameters[10]).ToString("X2");

            // Remaining zero bytes
            command += "0000000000000000000000000000000000";

            return command;
        }

        /// <summary>
        /// Starts with 00 and adds the [0] byte only when its low eight bits are 0, 2 or 6, then
        /// appends a fixed tail. Only parameters[0] is read.
        /// </summary>
        private static string FullPowerParameters(int[] parameters)
        {
            string command = "00";

            byte value = (byte)parameters[0]; // Fix Min. Device Status

            if (value == 0 || 2 == value || 6 == value)
            {
                command += value.ToString("X2");
            }

            command += "0000000A00050078001E00000000000000" +
                       "C80000000400000000000000000000000000000000"; ;

            return command;
        }

    }
}
