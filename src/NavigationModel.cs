namespace NMEA
{
    using System;
    using System.Collections.Generic;
    using System.Device.Location;
    using System.Linq;
    using NmeaParser.Nmea;

    /// <summary>
    /// Keeps the receiver's state: location, fix, dilution of precision, time and the satellites in view.
    /// Used from the receiving thread and the UI thread at once.
    /// </summary>
    internal class NavigationModel : INavigationModel
    {
        /// <summary>
        /// Guards the satellite lists.
        /// </summary>
        private readonly object satelliteLock = new object();

        /// <summary>
        /// The satellites in view per satellite system.
        /// </summary>
        private readonly Dictionary<SatelliteVehicle.SatelliteSystem, List<SatelliteVehicle>> satellites = new Dictionary<SatelliteVehicle.SatelliteSystem, List<SatelliteVehicle>>();

        /// <summary>
        /// The numbers of the satellites used in the fix.
        /// </summary>
        private IReadOnlyList<int> satellitesUsed = new int[0];

        /// <summary>
        /// The fix mode.
        /// </summary>
        private Gsa.Mode fixMode = Gsa.Mode.NotAvailable;

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationModel"/> class; every value is unknown.
        /// </summary>
        public NavigationModel()
        {
            // The default GeoCoordinate, NaN DOPs and DateTime.MinValue mark values not yet
            // reported.
            this.Location = new GeoCoordinate();
            this.VerticalDOP = double.NaN;
            this.HorizontalDOP = double.NaN;
            this.PositionDOP = double.NaN;
            this.UtcDateTime = DateTime.MinValue;
        }

        /// <summary>
        /// Raised when the fix mode changes.
        /// </summary>
        public event EventHandler<EventArgs> FixModeChanged;

        /// <summary>
        /// Raised when a complete update of the satellites in view arrived.
        /// </summary>
        public event EventHandler<EventArgs> SatelliteInfoChanged;

        /// <summary>
        /// Gets or sets the number of satellites used.
        /// </summary>
        public int NumberOfSatellitesUsed { get; set; }

        /// <summary>
        /// Gets the geographical location of the receiver; speed in m/s.
        /// </summary>
        public GeoCoordinate Location { get; private set; }

        /// <summary>
        /// Gets or sets the fix mode; a change raises <see cref="FixModeChanged"/>.
        /// </summary>
        public Gsa.Mode FixMode
        {
            get
            {
                return this.fixMode;
            }

            set
            {
                // Only a real change raises the event. MeasurementPresenter resets this to
                // NotAvailable so that a repeated fix mode is reported again.
                if (value != this.fixMode)
                {
                    this.fixMode = value;
                    // The field is set before raising, so handlers read the new mode through the
                    // getter.
                    EventHelper.InvokeEventsInThread(this.FixModeChanged, this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vertical dilution of precision.
        /// </summary>
        public double VerticalDOP { get; set; }

        /// <summary>
        /// Gets or sets the horizontal dilution of precision.
        /// </summary>
        public double HorizontalDOP { get; set; }

        /// <summary>
        /// Gets or sets the position dilution of precision.
        /// </summary>
        public double PositionDOP { get; set; }

        /// <summary>
        /// Gets or sets the UTC date and time.
        /// </summary>
        public DateTime UtcDateTime { get; set; }

        /// <summary>
        /// Updates the satellites of one satellite system.
        /// </summary>
        /// <param name="satellites">The satellites in view.</param>
        /// <param name="satelliteSystem">The system they belong to.</param>
        /// <param name="clearBeforUpdate">If true the system's former satellites are dropped first.</param>
        /// <param name="updateComplete">If true <see cref="SatelliteInfoChanged"/> is raised.</param>
        public void UpdateSatelliteInformation(IReadOnlyList<SatelliteVehicle> satellites, SatelliteVehicle.SatelliteSystem satelliteSystem, bool clearBeforUpdate, bool updateComplete)
        {
            lock (this.satelliteLock)
            {
                // The first update of a system creates its list even without clearing. A split
                // update clears on its first part and appends the rest.
                if (clearBeforUpdate || !this.satellites.ContainsKey(satelliteSystem))
                {
                    this.satellites[satelliteSystem] = new List<SatelliteVehicle>();
                }

                foreach (SatelliteVehicle satellite in satellites)
                {
                    // Satellites arriving after UpdateUsedSatellites are marked against the stored
                    // list. The |= keeps a flag already set on the incoming object.
                    satellite.UsedInNavivigation |= this.satellitesUsed.Contains(satellite.PrnNumber);
                    this.satellites[satelliteSystem].Add(satellite);
                }
            }

            // Raised after the lock is released, so handlers never run while it is held.
            if (updateComplete)
            {
                EventHelper.InvokeEventsInThread(this.SatelliteInfoChanged, this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets all satellites in view.
        /// </summary>
        /// <returns>A read-only list of the satellites.</returns>
        public IReadOnlyList<SatelliteVehicle> GetSatelliteInformation()
        {
            lock (this.satelliteLock)
            {
                // Copied inside the lock, so callers iterate a snapshot. The satellite objects
                // themselves are shared.
                return this.satellites.Values.SelectMany(list => list).ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Marks the satellites used in the fix.
        /// </summary>
        /// <param name="satellitesUsed">The numbers of the satellites used.</param>
        public void UpdateUsedSatellites(IReadOnlyList<int> satellitesUsed)
        {
            lock (this.satelliteLock)
            {
                this.satellitesUsed = satellitesUsed;
                foreach (SatelliteVehicle satellite in this.satellites.Values.SelectMany(list => list))
                {
                    // Plain assignment clears the flag on satellites no longer used.
                    satellite.UsedInNavivigation = satellitesUsed.Contains(satellite.PrnNumber);
                }
            }
        }

        /// <summary>
        /// Updates latitude and longitude, leaves the altitude unchanged.
        /// </summary>
        /// <param name="latitude">The latitude.</param>
        /// <param name="longitude">The longitude.</param>
        public void UpdateLocation(double latitude, double longitude)
        {
            this.UpdateLocation(latitude, longitude, this.Location.Altitude);
        }

        /// <summary>
        /// Updates latitude, longitude and altitude, leaves course and speed unchanged.
        /// </summary>
        /// <param name="latitude">The latitude.</param>
        /// <param name="longitude">The longitude.</param>
        /// <param name="altitude">The altitude.</param>
        public void UpdateLocation(double latitude, double longitude, double altitude)
        {
            GeoCoordinate location = this.Location;
            // Accuracies become NaN while speed and course are carried over. Out-of-range latitude
            // or longitude makes the constructor throw.
            this.Location = new GeoCoordinate(latitude, longitude, altitude, double.NaN, double.NaN, location.Speed, location.Course);
        }

        /// <summary>
        /// Replaces the location.
        /// </summary>
        /// <param name="location">The new location.</param>
        public void UpdateLocation(GeoCoordinate location)
        {
            this.Location = location;
        }

        /// <summary>
        /// Updates course and speed, leaves the position unchanged.
        /// </summary>
        /// <param name="course">The course in degrees.</param>
        /// <param name="speedInKmh">The speed in km/h.</param>
        public void UpdateDirection(double course, double speedInKmh)
        {
            GeoCoordinate location = this.Location;
            // km/h to m/s: 36 km/h gives 10 m/s. A negative speed or a course outside 0 to 360
            // makes the constructor throw.
            this.Location = new GeoCoordinate(location.Latitude, location.Longitude, location.Altitude, double.NaN, double.NaN, speedInKmh / 3.6, course);
        }
    }
}
