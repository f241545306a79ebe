/*
 * Links the custom-command view to checksum helpers: the constructor subscribes to the view's two
 * calculation events, and each handler reads the typed command from the view and writes the
 * checksum back, plus a ready-to-send frame. For OSP it also writes the length. The view is both
 * input and output, so the presenter keeps no state between calls.
 */
using NmeaParser;
using NmeaParser.Nmea;
using System;

namespace NMEA
{
    internal class CustomCommandsPresenter
    {
        private readonly ICustomCommandsView customCommandView;

        public CustomCommandsPresenter(ICustomCommandsView customCommandView)
        {
            this.customCommandView = customCommandView;
            this.customCommandView.CalcNmeaChecksum += this.CalcNmeaChecksum;
            this.customCommandView.CalcOSPChecksum += this.CalcOSPChecksum;
        }

        private void CalcNmeaChecksum(object sender, EventArgs e)
        {
            string customStringCommand = this.customCommandView.CustomNmeaCommand;
            string nmeaChecksum = NmeaMessage.CalcChecksumFromString(customStringCommand);
            // An empty result blanks only the checksum field and leaves the previous full frame in
            // the view.
            if (nmeaChecksum != "")
            {
                this.customCommandView.CustomNmeaChecksum = "*" + nmeaChecksum;
                this.customCommandView.CustomCommandFullFrame = customStringCommand + "*" + nmeaChecksum + "\r\n";
            }
            else
            {
                this.customCommandView.CustomNmeaChecksum = string.Empty;
            }
        }

        private void CalcOSPChecksum(object sender, EventArgs e)
        {
            // Spaces are stripped, so "A0 02" and "A002" both give 4 hex characters. An odd count
            // cannot form whole bytes, so no checksum is computed and the view is left unchanged.
            string customStringCommand = this.customCommandView.CustomOSPCommand.Replace(" ", "");
            string ospCheckSum = "";
            if (customStringCommand.Length % 2 == 0)
            {
                short checkSum = OSP.OspMessage.CalculateChecksum(ByteASCIIConverter.ConvertHexStringToByteArray(customStringCommand));
                ospCheckSum = (checkSum >> 8).ToString("X2") + (checkSum & 0xFF).ToString("X2");
            }

            if (ospCheckSum != "")
            {
                // Length counts payload bytes, two hex characters each, written high byte first as
                // four hex digits: 10 characters give 5, shown as "0005".
                short length = (short)(customStringCommand.Length / 2);
                string lengthSt = (length >> 8).ToString("X2") + (length & 0xFF).ToString("X2");
                this.customCommandView.CustomOSPLength = lengthSt;
                this.customCommandView.CustomOSPChecksum = ospCheckSum;
                this.customCommandView.CustomCommandFullFrame = "A0A2" + lengthSt + customStringCommand + ospCheckSum + "B0B3";
            }
        }
    }
}
