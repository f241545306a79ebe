/*
 * Decodes a 23-byte configuration payload into a debug mode, ten rate/checksum pairs held in
 * NmeaCfgField objects, and a baud rate. The bytes are consumed strictly in order through one
 * running offset.
 */
namespace NMEA.OSP {
    using System;

    [OspMessageType("129")]
    public class MID129 : OspMessage
    {
        public enum DebugMode
        {
            EnableNMEADebug = 0,
            DisableNMEADebug = 1,  // Or NMEA Normal
            DoNotChange = 2,
            NaN = 0xFF
        }
        public MID129(byte mid, byte[] data):base(mid,data)
        {
            if (data == null || data.Length < 23)
                throw new System.ArgumentException("Invalid MID129", "data");

            int offset = 0;
            DebugMode tmpMode = DebugMode.NaN;
            // Mode bytes above 2 become NaN instead of an undefined enum value.
            if (data[offset] > 2)
                tmpMode = DebugMode.NaN;
            else
                tmpMode = (DebugMode)data[offset];
            offset++;
            this.Mode = tmpMode;
            this.NmeaCfg = new NmeaCfgField[10];
            // Each of the ten entries takes two bytes, a rate and then a flag that counts as true
            // only when it is exactly 1, so this loop uses bytes 1 through 20.
            for (int i = 0; i < this.NmeaCfg.Length; i++)
            {
                this.NmeaCfg[i] = new NmeaCfgField(0, false);
                this.NmeaCfg[i].Rate = data[offset++];
                this.NmeaCfg[i].ChecksumPresent = (data[offset++] == 1);
            }

            // Bytes 21–22 form the baud rate big-endian, so 0x12, 0xC0 give 4800.
            this.Baudrate = data[offset++];
            this.Baudrate = (this.Baudrate << 8) + data[offset++];
        }

        public DebugMode Mode { get; }

        public NmeaCfgField[] NmeaCfg { get; }

        public Int32 Baudrate { get; }

        public static string CreateNewMID129Command(DebugMode mode, NmeaCfgField [] nmeaCfg, int baudrate)
        {
            return "";
        }
    }

    public class NmeaCfgField
    {
        public NmeaCfgField(byte rate, bool checksumPresent)
        {
            this.Rate = rate;
            this.ChecksumPresent = checksumPresent;
        }
        public byte Rate { get; set; }

        public bool ChecksumPresent { get; set; }
    }
}
