/*
 * Decodes a navigation-data payload read big-endian at fixed offsets. It holds three 32-bit ECEF
 * positions, three 16-bit velocities scaled by 1/8, an HDOP byte scaled by 1/5, a 16-bit week, and
 * a 32-bit time of week in milliseconds that is turned into seconds. The constructor needs at
 * least 28 bytes and sets these values once; ToString only formats them.
 */
namespace NMEA.OSP {
    using System;
    [OspMessageType("2")]
    internal class MID2NavDataInd : OspMessage
    {
        public MID2NavDataInd(byte mid, byte[] data) : base(mid, data) {
            if (data == null || data.Length < 28)
            {
                throw new System.ArgumentNullException("data");
            }

            int offset = 0;

            // Bytes 0–11 hold X, Y and Z, each built by shifting in four bytes. Shifting the first
            // byte into the top of an Int32 makes values with its high bit set come out negative,
            // as two's complement.
            this.PositionX = data[offset++];
            this.PositionX <<= 8;
            this.PositionX += data[offset++];
            this.PositionX <<= 8;
            this.PositionX += data[offset++];
            this.PositionX <<= 8;
            this.PositionX += data[offset++];

            this.PositionY = data[offset++];
            this.PositionY <<= 8;
            this.PositionY += data[offset++];
            this.PositionY <<= 8;
            this.PositionY += data[offset++];
            this.PositionY <<= 8;
            this.PositionY += data[offset++];

            this.PositionZ = data[offset++];
            this.PositionZ <<= 8;
            this.PositionZ += data[offset++];
            this.PositionZ <<= 8;
            this.PositionZ += data[offset++];
            this.PositionZ <<= 8;
            this.PositionZ += data[offset++];

            // fixLoc is a short, so the compound <<= and += truncate back to 16 bits and the value
            // is signed. For example, 0xFF, 0xF8 gives -8, which divided by 8 is -1.0 m/s.
            short fixLoc = data[offset++];
            fixLoc <<= 8;
            fixLoc += data[offset++];
            this.VelocityX = Convert.ToDouble(fixLoc) / 8.0;

            fixLoc = data[offset++];
            fixLoc <<= 8;
            fixLoc += data[offset++];
            this.VelocityY = Convert.ToDouble(fixLoc) / 8.0;

            fixLoc = data[offset++];
            fixLoc <<= 8;
            fixLoc += data[offset++];
            this.VelocityZ = Convert.ToDouble(fixLoc) / 8.0;

            offset++; // sidt xyz solution
            // Byte 19 is HDOP in steps of 0.2, so 7 becomes 1.4; bytes 18 and 20 are skipped.
            byte tmp = data[offset++];
            this.HDOP = Convert.ToDouble(tmp) / 5;
            offset++; // gdop

            // Bytes 21–22 hold the week and bytes 23–26 the time of week, so 345600123 ms becomes
            // 345600.123 s.
            this.GpsWeek = data[offset++]; 
            this.GpsWeek <<= 8;
            this.GpsWeek += data[offset++];

            int fix32 = data[offset++];
            fix32 <<= 8;
            fix32 += data[offset++];
            fix32 <<= 8;
            fix32 += data[offset++];
            fix32 <<= 8;
            fix32 += data[offset++];
            this.GpsTow = Convert.ToDouble(fix32) / 1000;
        }

        public Int32 PositionX { get; }
        public Int32 PositionY { get; }
        public Int32 PositionZ { get; }

        public Double VelocityX { get; }
        public Double VelocityY { get; }
        public Double VelocityZ { get; }

        public Double HDOP { get; }

        public Int32 GpsWeek { get; }

        public Double GpsTow { get; }
        public Int32 NumberUsedSatellites { get; }
        public Int32[] SatellitesUsedIds { get; }

        public override string ToString()
        {
            return "Measure Navigation Data Indication" +
                        " ECEF Pos X: " + this.PositionX.ToString() + "m " +
                        " , Y: " + this.PositionY.ToString() + "m " +
                        " , Z: " + this.PositionZ.ToString() + "m" +
                        " ECEF Vel X: " + VelocityX.ToString() + "m/s " +
                        " , Y: " + VelocityY.ToString() + "m/s " +
                        " , Z: " + VelocityZ.ToString() + "m/s" +
                        " HDOP: : " + this.HDOP.ToString() +
                        " GPS week: " + this.GpsWeek.ToString() +
                        " GPS TOW: " + this.GpsTow.ToString() +
                        " Satellites used (" + this.NumberUsedSatellites.ToString() + "):";
        }
    }
}
