/*
 * Decodes a DOP payload of at least 14 bytes. It holds a 32-bit time of week in milliseconds and
 * then five 16-bit DOP values in tenths, each read big-endian in turn. A DOP of zero or above 49
 * is stored as NaN instead of a number.
 */
namespace NMEA.OSP {
    using System;

    [OspMessageType("66")]
    public class MID66DopValues : OspMessage {
        public MID66DopValues(byte mid, byte[] data):base(mid, data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            int offset = 0;

            int value = data[offset++];

            value <<= 8;
            value += data[offset++];
            value <<= 8;
            value += data[offset++];
            value <<= 8;
            value += data[offset++];

            // Milliseconds divided by 1000, so 345600500 becomes 345600.5 s.
            GPS_TOW = value / 1000d;

            System.Int16 value16 = data[offset++];
            value16 <<= 8;
            value16 += data[offset++];
            // Values are in tenths: 0x000F gives 1.5, while 501 gives 50.1, which is above 49 and
            // becomes NaN, as does 0.
            GeometricDOP = value16 / 10d;
			if(GeometricDOP == 0 || GeometricDOP > 49)
				GeometricDOP = double.NaN;
			// The read order is geometric, position, horizontal, vertical, time. The properties
			// are declared in a different order, so this read order is the one that must match the
			// payload.
			value16 = data[offset++];
            value16 <<= 8;
            value16 += data[offset++];
            PositionDOP = value16 / 10d;
			if(PositionDOP == 0 || PositionDOP > 49)
				PositionDOP = double.NaN;

			value16 = data[offset++];
            value16 <<= 8;
            value16 += data[offset++];
            HorizontalDOP = value16 / 10d;
			if(HorizontalDOP == 0 || HorizontalDOP > 49)
				HorizontalDOP = double.NaN;

			value16 = data[offset++];
            value16 <<= 8;
            value16 += data[offset++];
            VerticalDOP = value16 / 10d;
			if(VerticalDOP == 0 || VerticalDOP > 49)
				VerticalDOP = double.NaN;

			value16 = data[offset++];
            value16 <<= 8;
            value16 += data[offset++];
            TimeDOP = value16 / 10d;
			if(TimeDOP == 0 || TimeDOP > 49)
				TimeDOP = double.NaN;
		}

        public double GPS_TOW { get; }

        public double GeometricDOP { get; }

        public double TimeDOP { get; }

        public double VerticalDOP { get; }

        public double HorizontalDOP { get; }

        public double PositionDOP { get; }
        
        public override string ToString() {
            return "DOP Values Indication: GPS TOW: " + GPS_TOW.ToString() + " Geometric DOP: " + GeometricDOP.ToString() + " Position DOP: " + PositionDOP.ToString() + " Vertical DOP: " + VerticalDOP.ToString() + " Horizontal DOP: " + HorizontalDOP.ToString() + " Time DOP: " + TimeDOP.ToString();
        }
    }
}
