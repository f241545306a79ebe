/*
 * Builds a serial-port settings frame from four parts: the parsed baud rate appended big-endian
 * through ByteASCIIConverter, then fixed setting bytes, then a checksum over all but the first
 * eight hex characters, then B0B3.
 */
using System;

namespace NMEA.OSP
{
    class MID134SerialPortParams : OspMessage
    {
        public MID134SerialPortParams(byte mid, byte[] data) : base(mid, data) { }
        public static string CreateNewMID134SerialPortParams(string baudrateString)
        {
            string command = "A0A2000986";
            int baudrate;

            if (Int32.TryParse(baudrateString, out baudrate))
                command += ByteASCIIConverter.ConvertToHexString(baudrate, ByteASCIIConverter.Endianness.BIG_ENDIAN);

            command += "08" + "01" + "0000";
            command += OspMessage.CalculateChecksum(command.Substring(8));
            command += "B0B3";

            return command;
        }


    }
}
