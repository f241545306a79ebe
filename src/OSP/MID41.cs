/*
 * Decodes a geodetic navigation payload at fixed big-endian offsets. The result is a validity
 * flag, a week and time of week, a UTC date-time, and a GeoCoordinate holding latitude, longitude,
 * ellipsoid altitude, speed and course. Skipped ranges move the offset without reading. ToString
 * prints a placeholder date when UtcDateTime is DateTime.MinValue.
 */
namespace NMEA.OSP {
    using System;

    [OspMessageType("41")]
    public class MID41 : OspMessage
    {
        public MID41(byte mid, byte[] data) : base(mid, data) {
            int offset = 0;

            // The non-short-circuit & evaluates both comparisons, so offset always moves past
            // bytes 0 and 1. Valid means both bytes are zero.
            this.NavigationValid = ((data[offset++] == 0x00) & (data[offset++] == 0x00));
            offset += 2; // hide some undefined bits

            this.ExtendedWeekNumber = data[offset++];
            this.ExtendedWeekNumber <<= 8;
            this.ExtendedWeekNumber += data[offset++];

            this.TimeOfWeek = data[offset++];
            this.TimeOfWeek <<= 8;
            this.TimeOfWeek += data[offset++];
            this.TimeOfWeek <<= 8;
            this.TimeOfWeek += data[offset++];
            this.TimeOfWeek <<= 8;
            this.TimeOfWeek += data[offset++];

            int year = data[offset++];
            year <<= 8;
            year += data[offset++];

            int month = data[offset++];
            int day = data[offset++];
            int hour = data[offset++];
            int minute = data[offset++];

            // Bytes 16–17 carry seconds in milliseconds, so 45123 splits into 45 s and 123 ms for
            // the DateTime constructor.
            int milliseconds = data[offset++];
            milliseconds <<= 8;
            milliseconds += data[offset++];
       
            int seconds = milliseconds / 1000;
            milliseconds %= 1000;

            // The DateTime is built only when NavigationValid is true, because the DateTime
            // constructor throws on out-of-range fields such as month 0. Otherwise MinValue stands
            // for no date.
            if (this.NavigationValid)
            {
                this.UtcDateTime = new DateTime(year, month, day, hour, minute, seconds, milliseconds);
            }
            else
            {
                this.UtcDateTime = DateTime.MinValue;
            }
            offset += 4; // GPS Second Fraction and Clock Drift not shown

            // Convert Latitude
            double latitude = Convert.ToDouble(((((data[offset++] << 8) + data[offset++] << 8) + data[offset++] << 8) + data[offset++]));
            latitude = latitude / 10000000;

            // Convert Longitude
            double longitude = Convert.ToDouble(((((data[offset++] << 8) + data[offset++] << 8) + data[offset++] << 8) + data[offset++]));
            longitude = longitude / 10000000;

            // Convert altitude at ellipsoidal height
            double altitude = Convert.ToDouble(((((data[offset++] << 8) + data[offset++] << 8) + data[offset++] << 8) + data[offset++]));
            altitude = altitude / 100;
            
            double altitudeMSL = Convert.ToDouble(((((data[offset++] << 8) + data[offset++] << 8) + data[offset++] << 8) + data[offset++]));
            altitudeMSL = altitudeMSL / 100;
            offset++; //BatteryStatus. Map occupancy, not used in current firmware

            // Speed and course are unsigned 16-bit values scaled by 1/100, read from bytes 39–40
            // and 41–42, so the payload needs 43 bytes.
            double speed2d = Convert.ToDouble((data[offset++] << 8) + data[offset++]) / 100;
            double course = Convert.ToDouble((data[offset++] << 8) + data[offset++]) / 100;

           this.Location = new System.Device.Location.GeoCoordinate(latitude, longitude, altitude, 0d, 0d, speed2d, course);
        }

        public Boolean NavigationValid { get; }

        public Int32 ExtendedWeekNumber { get; }

        public Int32 TimeOfWeek { get; }

        public DateTime UtcDateTime { get; }

        public System.Device.Location.GeoCoordinate Location { get; }

        public override string ToString()
        {
            return "Geodedic Navigation Data: " + (this.NavigationValid ? "Valid" : "Invalid") +
                (this.UtcDateTime == DateTime.MinValue ? "UTC Date; 00.00.0000 00:00:00:0000" : " UTC Date: " + this.UtcDateTime.ToLongDateString() + " , " + this.UtcDateTime.ToLongTimeString()) +
                " Longitude: " + this.Location.Longitude.ToString() + "°" + " Latitude: " + this.Location.Latitude.ToString() + "°" + " Altitude: " + this.Location.Altitude.ToString() + "m" +
                " Speed : " + this.Location.Speed.ToString() + "m/s" + " Course : " + this.Location.Course.ToString() + "°";
        }
    }
}
