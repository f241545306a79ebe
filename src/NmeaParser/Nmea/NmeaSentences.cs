namespace NmeaParser.Nmea
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// GGA: Global positioning system fix data.
    /// </summary>
    public class Gga : NmeaMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Gga"/> class.
        /// </summary>
        /// <param name="sentence">The checked sentence without CR LF.</param>
        internal Gga(string sentence) : base(sentence)
        {
            this.FixTime = ParseTime(this.Part(0));
            this.Latitude = ParseDegrees(this.Part(1), this.Part(2));
            this.Longitude = ParseDegrees(this.Part(3), this.Part(4));
            this.Quality = ParseInt(this.Part(5));
            this.NumberOfSatellites = ParseInt(this.Part(6));
            this.Hdop = ParseDouble(this.Part(7));
            this.Altitude = ParseDouble(this.Part(8));
        }

        /// <summary>
        /// Gets the latitude in degrees, negative south; NaN when empty.
        /// </summary>
        public double Latitude { get; }

        /// <summary>
        /// Gets the longitude in degrees, negative west; NaN when empty.
        /// </summary>
        public double Longitude { get; }

        /// <summary>
        /// Gets the altitude above mean sea level in meters; NaN when empty.
        /// </summary>
        public double Altitude { get; }

        /// <summary>
        /// Gets the number of satellites in use.
        /// </summary>
        public int NumberOfSatellites { get; }

        /// <summary>
        /// Gets the horizontal dilution of precision; NaN when empty.
        /// </summary>
        public double Hdop { get; }

        /// <summary>
        /// Gets the UTC time of the fix.
        /// </summary>
        public TimeSpan FixTime { get; }

        /// <summary>
        /// Gets the fix quality (0 invalid, 1 GPS fix, 2 DGPS fix, 6 estimated).
        /// </summary>
        public int Quality { get; protected set; }

        /// <summary>
        /// Creates a short interpreted text of the message.
        /// </summary>
        /// <returns>The interpreted text.</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "{5}: Latitude {0:0.000000}° Longitude {1:0.000000}° Altitude {2}m Satellites {3} Fix time {4:hh\\:mm\\:ss}",
                this.Latitude,
                this.Longitude,
                this.Altitude,
                this.NumberOfSatellites,
                this.FixTime,
                this.MessageType.Substring(2));
        }
    }

    /// <summary>
    /// GSA: GNSS DOP and active satellites.
    /// </summary>
    public class Gsa : NmeaMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Gsa"/> class.
        /// </summary>
        /// <param name="sentence">The checked sentence without CR LF.</param>
        internal Gsa(string sentence) : base(sentence)
        {
            int mode = ParseInt(this.Part(1));
            this.FixMode = (mode == (int)Mode.Fix2D || mode == (int)Mode.Fix3D) ? (Mode)mode : Mode.NotAvailable;
            this.SVs = Enumerable.Range(2, 12).Select(this.Part).Where(prn => prn.Length > 0).Select(ParseInt).ToList().AsReadOnly();
            this.Pdop = ParseDouble(this.Part(14));
            this.Hdop = ParseDouble(this.Part(15));
            this.Vdop = ParseDouble(this.Part(16));
        }

        /// <summary>
        /// Fix modes.
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// No fix.
            /// </summary>
            NotAvailable = 1,

            /// <summary>
            /// Two-dimensional fix.
            /// </summary>
            Fix2D = 2,

            /// <summary>
            /// Three-dimensional fix.
            /// </summary>
            Fix3D = 3,
        }

        /// <summary>
        /// Gets the fix mode; <see cref="Mode.NotAvailable"/> where the field is empty or unknown.
        /// </summary>
        public Mode FixMode { get; }

        /// <summary>
        /// Gets the PRNs of the satellites used in the solution.
        /// </summary>
        public IReadOnlyList<int> SVs { get; }

        /// <summary>
        /// Gets the position dilution of precision; NaN when empty.
        /// </summary>
        public double Pdop { get; }

        /// <summary>
        /// Gets the horizontal dilution of precision; NaN when empty.
        /// </summary>
        public double Hdop { get; }

        /// <summary>
        /// Gets the vertical dilution of precision; NaN when empty.
        /// </summary>
        public double Vdop { get; }

        /// <summary>
        /// Creates a short interpreted text of the message.
        /// </summary>
        /// <returns>The interpreted text.</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "GSA: Mode {0} Satellites {1} PDOP {2} HDOP {3} VDOP {4}",
                this.FixMode,
                string.Join(",", this.SVs),
                this.Pdop,
                this.Hdop,
                this.Vdop);
        }
    }

    /// <summary>
    /// GSV: GNSS satellites in view, one of several sentences.
    /// </summary>
    public class Gsv : NmeaMessage, IMultiPartMessage, IEnumerable<NMEA.SatelliteVehicle>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Gsv"/> class.
        /// </summary>
        /// <param name="sentence">The checked sentence without CR LF.</param>
        internal Gsv(string sentence) : base(sentence)
        {
            this.TotalMessages = ParseInt(this.Part(0));
            this.MessageNumber = ParseInt(this.Part(1));
            this.SVsInView = ParseInt(this.Part(2));
            switch (this.MessageType.Substring(0, 2))
            {
                case "GP":
                    this.System = NMEA.SatelliteVehicle.SatelliteSystem.Gps;
                    break;
                case "GL":
                    this.System = NMEA.SatelliteVehicle.SatelliteSystem.Glonass;
                    break;
                case "GA":
                    this.System = NMEA.SatelliteVehicle.SatelliteSystem.Galileo;
                    break;
                case "GB":
                case "BD":
                    this.System = NMEA.SatelliteVehicle.SatelliteSystem.Beidou;
                    break;
                default:
                    this.System = NMEA.SatelliteVehicle.SatelliteSystem.Unknown;
                    break;
            }

            var svs = new List<NMEA.SatelliteVehicle>();
            for (int i = 3; i + 3 < this.MessageParts.Count && svs.Count < 4; i += 4)
            {
                if (this.Part(i).Length > 0)
                {
                    double elevation = ParseDouble(this.Part(i + 1));
                    double azimuth = ParseDouble(this.Part(i + 2));
                    svs.Add(new NMEA.SatelliteVehicle(
                        ParseInt(this.Part(i)),
                        double.IsNaN(elevation) ? 0 : elevation,
                        double.IsNaN(azimuth) ? 0 : azimuth,
                        ParseInt(this.Part(i + 3)),
                        this.System));
                }
            }

            this.SVs = svs.AsReadOnly();
        }

        /// <summary>
        /// Gets the number of GSV sentences of this cycle.
        /// </summary>
        public int TotalMessages { get; }

        /// <summary>
        /// Gets the number of this sentence in the cycle, starting at 1.
        /// </summary>
        public int MessageNumber { get; }

        /// <summary>
        /// Gets the number of satellites in view.
        /// </summary>
        public int SVsInView { get; }

        /// <summary>
        /// Gets the satellites of this sentence (0 to 4).
        /// </summary>
        public IReadOnlyList<NMEA.SatelliteVehicle> SVs { get; }

        /// <summary>
        /// Gets the satellite system given by the talker.
        /// </summary>
        public NMEA.SatelliteVehicle.SatelliteSystem System { get; }

        /// <summary>
        /// Returns an enumerator over <see cref="SVs"/>.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<NMEA.SatelliteVehicle> GetEnumerator()
        {
            return this.SVs.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator over <see cref="SVs"/>.
        /// </summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Creates a short interpreted text of the message.
        /// </summary>
        /// <returns>The interpreted text.</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "GSV: {0} message {1} of {2}, {3} in view:{4}",
                this.System,
                this.MessageNumber,
                this.TotalMessages,
                this.SVsInView,
                string.Concat(this.SVs));
        }
    }

    /// <summary>
    /// RMC: Recommended minimum specific GNSS data.
    /// </summary>
    public class Rmc : NmeaMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Rmc"/> class.
        /// </summary>
        /// <param name="sentence">The checked sentence without CR LF.</param>
        internal Rmc(string sentence) : base(sentence)
        {
            string date = this.Part(8);
            int year = date.Length == 6 ? ParseInt(date.Substring(4, 2)) : 0;
            this.FixTime = date.Length == 6
                ? ParseDateTime(year + (year < 80 ? 2000 : 1900), ParseInt(date.Substring(2, 2)), ParseInt(date.Substring(0, 2)), this.Part(0))
                : DateTime.MinValue;
            this.Active = this.Part(1) == "A";
            this.Latitude = ParseDegrees(this.Part(2), this.Part(3));
            this.Longitude = ParseDegrees(this.Part(4), this.Part(5));
            this.Speed = ParseDouble(this.Part(6));
            this.Course = ParseDouble(this.Part(7));
        }

        /// <summary>
        /// Gets the UTC date and time of the fix; <see cref="DateTime.MinValue"/> when date or time is empty.
        /// </summary>
        public DateTime FixTime { get; }

        /// <summary>
        /// Gets a value indicating whether the data is valid (status "A").
        /// </summary>
        public bool Active { get; }

        /// <summary>
        /// Gets the latitude in degrees, negative south; NaN when empty.
        /// </summary>
        public double Latitude { get; }

        /// <summary>
        /// Gets the longitude in degrees, negative west; NaN when empty.
        /// </summary>
        public double Longitude { get; }

        /// <summary>
        /// Gets the speed over ground in knots; NaN when empty.
        /// </summary>
        public double Speed { get; }

        /// <summary>
        /// Gets the true course over ground in degrees; NaN when empty.
        /// </summary>
        public double Course { get; }

        /// <summary>
        /// Creates a short interpreted text of the message.
        /// </summary>
        /// <returns>The interpreted text.</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "RMC: {0} Fix time {1:yyyy-MM-dd HH:mm:ss} Latitude {2:0.000000}° Longitude {3:0.000000}° Speed {4}kn Course {5}°",
                this.Active ? "Active" : "Void",
                this.FixTime,
                this.Latitude,
                this.Longitude,
                this.Speed,
                this.Course);
        }
    }

    /// <summary>
    /// GLL: Geographic position, latitude and longitude.
    /// </summary>
    public class Gll : NmeaMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Gll"/> class.
        /// </summary>
        /// <param name="sentence">The checked sentence without CR LF.</param>
        internal Gll(string sentence) : base(sentence)
        {
            this.Latitude = ParseDegrees(this.Part(0), this.Part(1));
            this.Longitude = ParseDegrees(this.Part(2), this.Part(3));
            this.FixTime = ParseTime(this.Part(4));
            this.DataActive = this.Part(5) == "A";
        }

        /// <summary>
        /// Gets the latitude in degrees, negative south; NaN when empty.
        /// </summary>
        public double Latitude { get; }

        /// <summary>
        /// Gets the longitude in degrees, negative west; NaN when empty.
        /// </summary>
        public double Longitude { get; }

        /// <summary>
        /// Gets the UTC time of the fix.
        /// </summary>
        public TimeSpan FixTime { get; }

        /// <summary>
        /// Gets a value indicating whether the data is valid (status "A").
        /// </summary>
        public bool DataActive { get; }

        /// <summary>
        /// Creates a short interpreted text of the message.
        /// </summary>
        /// <returns>The interpreted text.</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "GLL: {0} Latitude {1:0.000000}° Longitude {2:0.000000}° Fix time {3:hh\\:mm\\:ss}",
                this.DataActive ? "Active" : "Void",
                this.Latitude,
                this.Longitude,
                this.FixTime);
        }
    }

    /// <summary>
    /// VTG: Course over ground and ground speed.
    /// </summary>
    public class Vtg : NmeaMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Vtg"/> class.
        /// </summary>
        /// <param name="sentence">The checked sentence without CR LF.</param>
        internal Vtg(string sentence) : base(sentence)
        {
            this.TrueCourseOverGround = ParseDouble(this.Part(0));
            this.SpeedKnots = ParseDouble(this.Part(4));
            this.SpeedKmh = ParseDouble(this.Part(6));
        }

        /// <summary>
        /// Gets the true course over ground in degrees; NaN when empty.
        /// </summary>
        public double TrueCourseOverGround { get; }

        /// <summary>
        /// Gets the speed over ground in knots; NaN when empty.
        /// </summary>
        public double SpeedKnots { get; }

        /// <summary>
        /// Gets the speed over ground in km/h; NaN when empty.
        /// </summary>
        public double SpeedKmh { get; }

        /// <summary>
        /// Creates a short interpreted text of the message.
        /// </summary>
        /// <returns>The interpreted text.</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "VTG: Course {0}° Speed {1}kn {2}km/h",
                this.TrueCourseOverGround,
                this.SpeedKnots,
                this.SpeedKmh);
        }
    }

    /// <summary>
    /// GNS: GNSS fix data, the fields that the program reads laid out as in GGA, but the quality given as mode letters.
    /// </summary>
    public class Gns : Gga
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Gns"/> class.
        /// </summary>
        /// <param name="sentence">The checked sentence without CR LF.</param>
        internal Gns(string sentence) : base(sentence)
        {
            // One mode letter per system; the first one's N, A, D, P, R, F, E, M, S are the GGA qualities 0 to 8.
            this.Quality = this.Part(5).Length > 0 ? "NADPRFEMS".IndexOf(this.Part(5)[0]) : 0;
        }
    }

    /// <summary>
    /// ZDA: UTC date and time.
    /// </summary>
    public class Zda : NmeaMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Zda"/> class.
        /// </summary>
        /// <param name="sentence">The checked sentence without CR LF.</param>
        internal Zda(string sentence) : base(sentence)
        {
            this.FixDateTime = ParseDateTime(ParseInt(this.Part(3)), ParseInt(this.Part(2)), ParseInt(this.Part(1)), this.Part(0));
        }

        /// <summary>
        /// Gets the UTC date and time; <see cref="DateTime.MinValue"/> when empty.
        /// </summary>
        public DateTime FixDateTime { get; }

        /// <summary>
        /// Creates a short interpreted text of the message.
        /// </summary>
        /// <returns>The interpreted text.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "ZDA: {0:yyyy-MM-dd HH:mm:ss} UTC", this.FixDateTime);
        }
    }

    /// <summary>
    /// A sentence of a type not implemented.
    /// </summary>
    public class UnknownMessage : NmeaMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnknownMessage"/> class.
        /// </summary>
        /// <param name="sentence">The checked sentence without CR LF.</param>
        internal UnknownMessage(string sentence) : base(sentence)
        {
        }

        /// <summary>
        /// Gets the sentence text.
        /// </summary>
        /// <returns>The sentence as received, without CR LF.</returns>
        public override string ToString()
        {
            return this.GetCommandString();
        }
    }
}
