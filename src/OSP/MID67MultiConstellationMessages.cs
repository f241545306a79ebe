namespace NMEA.OSP
{
    using NmeaParser.Nmea;
    using System;
    using System.Collections.Generic;
    using System.Device.Location;
    using System.Text;

    /// <summary>
    /// OSP Message 67.1, Multi-constellation Navigation Data
    /// </summary>
    [OspMessageType("67,1")]
    internal class MID67NavData : MID67
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MID67NavData"/> class.
        /// </summary>
        /// <param name="mid">The Message ID of current OSP message.</param>
        /// <param name="data">The byte array containing the OSP message data.</param>
        /// <exception cref="ArgumentNullException"><paramref name="data"/> is null.</exception>
        /// <exception cref="System.ArgumentException">Invalid sub ID of OSP message data.</exception>
        public MID67NavData(byte mid, byte[] data) : base(mid, data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            int i = 0;
            // The first byte is the sub ID and must be 1, matching the "67,1" attribute. Any other
            // value throws before anything more is read.
            if (1 != data[i++])
            {
                throw new ArgumentException("Invalid MID67: wrong sid");
            }

            // all four navigation valid bytes are consumed
            this.NavigationValid = (0 == data[i++] & 0 == data[i++] & 0 == data[i++] & 0 == data[i++]);
            // Three more bytes are skipped before the fix mode.
            i += 3;

            byte fixMode = data[i++];
            // Only the low three bits count: 3 or 5 is 2D, 4 or 6 is 3D, and anything else stays
            // NotAvailable. 0x0C masks to 4, a 3D fix.
            fixMode &= 0x07;
            this.FixMode = NmeaParser.Nmea.Gsa.Mode.NotAvailable;
            if (0x03 == fixMode || 0x05 == fixMode)
            {
                this.FixMode = NmeaParser.Nmea.Gsa.Mode.Fix2D;
            }
            else if (0x04 == fixMode || 0x06 == fixMode)
            {
                this.FixMode = NmeaParser.Nmea.Gsa.Mode.Fix3D;
            }

            this.ExtendedWeekNumber = data[i++];
            this.ExtendedWeekNumber = (this.ExtendedWeekNumber << 8) + data[i++];

            // Four bytes, big-endian, into an int; a leading byte of 0x80 or more wraps to a
            // negative value.
            this.TimeOfWeek = data[i++];
            this.TimeOfWeek = (this.TimeOfWeek << 8) + data[i++];
            this.TimeOfWeek = (this.TimeOfWeek << 8) + data[i++];
            this.TimeOfWeek = (this.TimeOfWeek << 8) + data[i++];

            i += 8;     // skip tow confidence and clock bias

            // Both branches consume the same eight date bytes, so the offsets that follow do not
            // depend on validity.
            if (this.NavigationValid)
            {
                int year = data[i++];
                year = (year << 8) + data[i++];

                byte month = data[i++];
                byte day = data[i++];
                byte hour = data[i++];
                byte minute = data[i++];
                // Seconds come in milliseconds: 30500 gives 30 s and 500 ms.
                int seconds = data[i++];
                seconds = (seconds << 8) + data[i++];
                int ms = seconds % 1000;
                seconds /= 1000;

                // DateTime throws ArgumentOutOfRangeException for out-of-range fields, such as
                // month 0, even when the valid flags are set.
                this.UtcTime = new DateTime(year, month, day, hour, minute, seconds, ms);
            }
            else
            {
                i += 8;
                this.UtcTime = DateTime.MinValue;
            }

            i += 22;        // skip time accuracy, ECEF X-Pos, ECEF Y-Pos, ECEF Z-Pos, ECEF X-Vel, ECEF Y-Vel, ECEF Z-Vel

            // Additive binds tighter than shift, giving big-endian signed 32-bit values. Latitude
            // and longitude are in 1e-7 degrees; altitudes, speed and course are in hundredths.
            double latitude = Convert.ToDouble((((data[i++] << 8) + data[i++] << 8) + data[i++] << 8) + data[i++]) / 1.0e7;
            double longitude = Convert.ToDouble((((data[i++] << 8) + data[i++] << 8) + data[i++] << 8) + data[i++]) / 1.0e7;
            double altitude = Convert.ToDouble((((data[i++] << 8) + data[i++] << 8) + data[i++] << 8) + data[i++]) / 1.0e2;
            double msl = Convert.ToDouble((((data[i++] << 8) + data[i++] << 8) + data[i++] << 8) + data[i++]) / 1.0e2;

            double speed = Convert.ToDouble((data[i++] << 8) + data[i++]) / 1.0e2;
            double course = Convert.ToDouble((data[i++] << 8) + data[i++]) / 1.0e2;

            this.Location = new GeoCoordinate(latitude, longitude, altitude, 0, 0, speed, course);

            i += 12;    // Local target coordinates??
            i += 12;    // Local target velocity??
            i += 3;     // Map datum!

            this.NumberOfSatellitesUsed = data[i++];

            // The capacity is only a hint. Entries come from the masks below, so the list count
            // can differ from NumberOfSatellitesUsed.
            List<int> usedSatelliteList = new List<int>(this.NumberOfSatellitesUsed);

            // Channel usage GPS lower 32 being bit mask
            {
                // Bit j maps to ID j + 1: mask 0x00000005 adds 1 and 3. Bit 31 still tests
                // correctly because 1 << 31 is int.MinValue.
                int mask = data[i++];
                mask = (mask << 8) + data[i++];
                mask = (mask << 8) + data[i++];
                mask = (mask << 8) + data[i++];
                if (0 != mask)
                {
                    for (int j = 0; j < 32; j++)
                    {
                        if (0 != (mask & (0x00000001 << j)))
                        {
                            usedSatelliteList.Add(j + 1);
                        }
                    }
                }
            }

            // Channel usage SBAS, bit mask starting with 'SBAS PRN 33'
            {
                int mask = data[i++];
                mask = (mask << 8) + data[i++];
                mask = (mask << 8) + data[i++];
                mask = (mask << 8) + data[i++];
                if (0 != mask)
                {
                    // Only the low 18 bits are read: bit 0 is 33 and bit 17 is 50.
                    for (int j = 0; j < 18; j++)
                    {
                        if (0 != (mask & (0x01 << j)))
                        {
                            usedSatelliteList.Add(33 + j);
                        }
                    }
                }
            }

            // Channel usage GLONASS lower 24 being bit mask
            {
                int mask = data[i++];
                mask = (mask << 8) + data[i++];
                mask = (mask << 8) + data[i++];
                mask = (mask << 8) + data[i++];
                if (0 != mask)
                {
                    // Bit 0 is 65 and bit 23 is 88; higher bits are ignored.
                    for (int j = 0; j < 24; j++)
                    {
                        if (0 != (mask & (0x01 << j)))
                        {
                            usedSatelliteList.Add(65 + j);
                        }
                    }
                }
            }

            // Channel usage Galileo bit mask
            {
                int mask = data[i++];
                mask = (mask << 8) + data[i++];
                mask = (mask << 8) + data[i++];
                mask = (mask << 8) + data[i++];
                if (0 != mask)
                {
                    // Only bits 10 to 14 are read, giving IDs 148 to 152; all other bits are
                    // ignored.
                    for (int j = 10; j < 15; j++)
                    {
                        if (0 != (mask & (0x01 << j)))
                        {
                            usedSatelliteList.Add(138 + j);
                        }
                    }
                }
            }

            // Channel usage Beidou bit mask
            {
                int mask = data[i++];
                mask = (mask << 8) + data[i++];
                mask = (mask << 8) + data[i++];
                mask = (mask << 8) + data[i++];
                if (0 != mask)
                {
                    // Bits 0 to 4 give 153 to 157 and bits 5 to 31 give 121 to 147, so these IDs
                    // are not in ascending order in the list.
                    for (int j = 0; j < 5; j++)
                    {
                        if (0 != (mask & (0x01 << j)))
                        {
                            usedSatelliteList.Add(153 + j);
                        }
                    }
                    for (int j = 5; j < 32; j++)
                    {
                        if (0 != (mask & (0x01 << j)))
                        {
                            usedSatelliteList.Add(116 + j);
                        }
                    }
                }
            }

            // IDs are listed mask by mask, in the order GPS, SBAS, GLONASS, Galileo, Beidou.
            this.SatellitesUsed = usedSatelliteList;
        }

        /// <summary>
        /// Gets navigation validity.
        /// </summary>
        public bool NavigationValid { get; }

        /// <summary>
        /// Gets fix mode.
        /// </summary>
        public NmeaParser.Nmea.Gsa.Mode FixMode { get; }

        /// <summary>
        /// Gets extended week number.
        /// </summary>
        public int ExtendedWeekNumber { get; }

        /// <summary>
        /// Gets time of week.
        /// </summary>
        public int TimeOfWeek { get; }

        /// <summary>
        /// Gets UTC time and date.
        /// </summary>
        public DateTime UtcTime { get; }

        /// <summary>
        /// Gets geographical coordinates, including position, course, and speed.
        /// </summary>
        public GeoCoordinate Location { get; }

        /// <summary>
        /// Gets number of satellites used in solution.
        /// </summary>
        public int NumberOfSatellitesUsed { get; }

        /// <summary>
        /// Gets list of the svids of satellites used in solution.
        /// </summary>
        public IReadOnlyList<int> SatellitesUsed { get; }

        /// <summary>
        /// Creates a string representation of the MID67NavData.
        /// </summary>
        /// <returns>The created string representation of the MID67NavData.</returns>
        public override string ToString()
        {
            string mid67line = "Multiconstellation navigation data: " + (this.NavigationValid ? "Valid " : "Invalid ") +
                (DateTime.MinValue == this.UtcTime ? "UTC Date; 00.00.0000 00:00:00:0000" : " UTC Date: " + this.UtcTime.ToLongDateString() + " , " + this.UtcTime.ToLongTimeString()) +
                " Longitude: " + this.Location.Longitude.ToString() + "° Latitude: " + this.Location.Latitude.ToString() + "° Altitude(ellipsoid): " + this.Location.Altitude.ToString() + "m" +
                " Speed : " + this.Location.Speed.ToString() + "m/s Course : " + this.Location.Course.ToString() + "°" +
                " Number of Satellites: " + this.NumberOfSatellitesUsed.ToString() +
                " Fix: " + Enum.GetName(this.FixMode.GetType(), this.FixMode) +
                " Satellites Used: " + string.Join(",", this.SatellitesUsed);

            return mid67line;
        }
    }

    /// <summary>
    /// OSP Message 67.16, Multi-constellation Satellite Data
    /// </summary>
    internal class MID67SatelliteData : MID67
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MID67SatelliteData"/> class.
        /// </summary>
        /// <param name="mid">The Message ID of current OSP message.</param>
        /// <param name="data">The byte array containing the OSP message data.</param>
        /// <exception cref="ArgumentNullException"><paramref name="data"/> is null.</exception>
        /// <exception cref="System.ArgumentException">Invalid sub ID of OSP message data.</exception>
        public MID67SatelliteData(byte mid, byte[] data) : base(mid, data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            int i = 0;
            // The first byte is the sub ID and must be 16.
            if (16 != data[i++])
            {
                throw new ArgumentException("Invalid MID67: wrong sid");
            }

            this.ExtendedWeekNumber = data[i++];
            this.ExtendedWeekNumber = (this.ExtendedWeekNumber << 8) + data[i++];

            int timeOfWeekMs = data[i++];
            timeOfWeekMs = (timeOfWeekMs << 8) + data[i++];
            timeOfWeekMs = (timeOfWeekMs << 8) + data[i++];
            timeOfWeekMs = (timeOfWeekMs << 8) + data[i++];
            // Milliseconds to seconds: 345600500 gives 345600.5.
            this.TimeOfWeek = timeOfWeekMs / 1000.0;

            i += 4;     // skip TowConfidence and TotalClockBias

            i += 2;     // skip ClockDriftBias and ClockDriftBiasConfidence

            i++;        // skip CSID bit mask which is fist bit of Identifier Bits

            byte identifierBits = data[i++];
            // Only the exact values 1 to 4 map to a system; any other byte, including zero, gives
            // Unknown.
            switch (identifierBits)
            {
                case 0x01:
                    this.SatelliteSystem = SatelliteVehicle.SatelliteSystem.Gps;
                    break;

                case 0x02:
                    this.SatelliteSystem = SatelliteVehicle.SatelliteSystem.Glonass;
                    break;

                case 0x03:
                    this.SatelliteSystem = SatelliteVehicle.SatelliteSystem.Galileo;
                    break;

                case 0x04:
                    this.SatelliteSystem = SatelliteVehicle.SatelliteSystem.Beidou;
                    break;

                default:
                    this.SatelliteSystem = SatelliteVehicle.SatelliteSystem.Unknown;
                    break;
            }

            byte part = data[i++];
            // The high nibble is the total and the low nibble the zero-based order: 0x31 is
            // message 1 of 3. Both range from 0 to 15.
            this.MessageTotal = (part & 0xf0) >> 4;
            this.MessageOrder = (part & 0x0f);

            byte numberSatellitesInMessage = data[i++];

            // message body is then followed by Sv velocity and clock information blocks (12 bytes)
            // Only 15 blocks per message! Unused blocks are padded with 0's. Default is 15
            // For number of non-zero blocks see numberSatellitesInMessage, It don't need to be 15
            List<SatelliteVehicle> svs = new List<SatelliteVehicle>(15);

            // Up to 15 blocks are read while at least 12 bytes remain. Zero-padded blocks are
            // kept, so SVs can hold empty entries, and numberSatellitesInMessage does not limit
            // the count.
            for (int j = 0; j < 15; j++)
            {
                if (12 <= (data.Length - i))
                {
                    svs.Add(new SatelliteVehicle(data, i));
                    i += 12;
                }
            }

            this.SVs = svs.ToArray();
        }

        /// <summary>
        /// Gets extended week number.
        /// </summary>
        public int ExtendedWeekNumber { get; }

        /// <summary>
        /// Gets time of week.
        /// </summary>
        public double TimeOfWeek { get; }

        /// <summary>
        /// Gets total number of messages expected.
        /// </summary>
        public int MessageTotal { get; }

        /// <summary>
        /// Gets number of current message. It starts at 0.
        /// </summary>
        public int MessageOrder { get; }

        /// <summary>
        /// Gets list of Sv information.
        /// </summary>
        public IReadOnlyList<SatelliteVehicle> SVs { get; }

        /// <summary>
        /// Gets gNSS type.
        /// </summary>
        public SatelliteVehicle.SatelliteSystem SatelliteSystem { get; }

        /// <summary>
        /// Creates a string representation of the MID67SatelliteData.
        /// </summary>
        /// <returns>The created string representation of the MID67SatelliteData.</returns>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("Multiconstellation satellite data: Message " + this.MessageOrder.ToString() + " of " + this.MessageTotal.ToString() + ": ");

            for (int i = 0; i < this.SVs.Count; ++i)
            {
                stringBuilder.Append(this.SVs[i].ToString());
            }

            return stringBuilder.ToString();
        }
    }
}
