// Stand-in for System.Device.Location.GeoCoordinate from System.Device.dll, which Mono lacks.

namespace System.Device.Location
{
    /// <summary>
    /// A geographic position; a value that is unknown is NaN.
    /// </summary>
    public class GeoCoordinate
    {
        /// <summary>
        /// The .NET class overrides Equals to compare Latitude and Longitude; this stub does not,
        /// so two instances with equal values are equal only if they are the same object.
        /// </summary>
        private double latitude = double.NaN;
        private double longitude = double.NaN;
        private double horizontalAccuracy = double.NaN;
        private double verticalAccuracy = double.NaN;
        private double speed = double.NaN;
        private double course = double.NaN;

        /// <summary>
        /// Creates a position with all values unknown.
        /// </summary>
        public GeoCoordinate()
        {
        }

        /// <summary>
        /// Creates a position from latitude and longitude.
        /// </summary>
        /// <param name="latitude">Latitude in degrees, -90 to 90.</param>
        /// <param name="longitude">Longitude in degrees, -180 to 180.</param>
        public GeoCoordinate(double latitude, double longitude)
            : this(latitude, longitude, double.NaN)
        {
        }

        /// <summary>
        /// Creates a position from latitude, longitude and altitude.
        /// </summary>
        /// <param name="latitude">Latitude in degrees, -90 to 90.</param>
        /// <param name="longitude">Longitude in degrees, -180 to 180.</param>
        /// <param name="altitude">Altitude in meters.</param>
        public GeoCoordinate(double latitude, double longitude, double altitude)
            : this(latitude, longitude, altitude, double.NaN, double.NaN, double.NaN, double.NaN)
        {
        }

        /// <summary>
        /// Creates a position with all values.
        /// </summary>
        /// <param name="latitude">Latitude in degrees, -90 to 90.</param>
        /// <param name="longitude">Longitude in degrees, -180 to 180.</param>
        /// <param name="altitude">Altitude in meters.</param>
        /// <param name="horizontalAccuracy">Horizontal accuracy in meters, not negative.</param>
        /// <param name="verticalAccuracy">Vertical accuracy in meters, not negative.</param>
        /// <param name="speed">Speed in meters per second, not negative.</param>
        /// <param name="course">Course in degrees from north, 0 to 360.</param>
        public GeoCoordinate(double latitude, double longitude, double altitude, double horizontalAccuracy, double verticalAccuracy, double speed, double course)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
            this.Altitude = altitude;
            this.HorizontalAccuracy = horizontalAccuracy;
            this.VerticalAccuracy = verticalAccuracy;
            this.Speed = speed;
            this.Course = course;
        }

        /// <summary>
        /// Latitude in degrees, -90 to 90, or NaN.
        /// </summary>
        public double Latitude
        {
            get
            {
                return this.latitude;
            }
            set
            {
                this.latitude = Check(value, -90, 90, nameof(this.Latitude));
            }
        }

        /// <summary>
        /// Longitude in degrees, -180 to 180, or NaN.
        /// </summary>
        public double Longitude
        {
            get
            {
                return this.longitude;
            }
            set
            {
                this.longitude = Check(value, -180, 180, nameof(this.Longitude));
            }
        }

        /// <summary>
        /// Altitude in meters, or NaN.
        /// </summary>
        public double Altitude { get; set; } = double.NaN;

        /// <summary>
        /// Horizontal accuracy in meters, not negative, or NaN.
        /// </summary>
        public double HorizontalAccuracy
        {
            get
            {
                return this.horizontalAccuracy;
            }
            set
            {
                this.horizontalAccuracy = Check(value, 0, double.PositiveInfinity, nameof(this.HorizontalAccuracy));
            }
        }

        /// <summary>
        /// Vertical accuracy in meters, not negative, or NaN.
        /// </summary>
        public double VerticalAccuracy
        {
            get
            {
                return this.verticalAccuracy;
            }
            set
            {
                this.verticalAccuracy = Check(value, 0, double.PositiveInfinity, nameof(this.VerticalAccuracy));
            }
        }

        /// <summary>
        /// Speed in meters per second, not negative, or NaN.
        /// </summary>
        public double Speed
        {
            get
            {
                return this.speed;
            }
            set
            {
                this.speed = Check(value, 0, double.PositiveInfinity, nameof(this.Speed));
            }
        }

        /// <summary>
        /// Course in degrees from north, 0 to 360, or NaN.
        /// </summary>
        public double Course
        {
            get
            {
                return this.course;
            }
            set
            {
                this.course = Check(value, 0, 360, nameof(this.Course));
            }
        }

        /// <summary>
        /// Returns the value if it is NaN or within [min, max]; throws otherwise.
        /// </summary>
        private static double Check(double value, double min, double max, string name)
        {
            if (value < min || value > max)
            {
                throw new ArgumentOutOfRangeException(name, value, name + " must be between " + min + " and " + max + ".");
            }

            return value;
        }
    }
}
