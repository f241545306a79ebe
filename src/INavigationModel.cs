namespace NMEA
{
    using System;
    using System.Collections.Generic;
    using System.Device.Location;
    using NmeaParser.Nmea;

    /// <summary>
    /// Interface for the navigation model.
    /// </summary>
    internal interface INavigationModel
    {
        /// <summary>
        /// Updates satellite information.
        /// </summary>
        /// <param name="satellites">New list of satellite vehicles information.</param>
        /// <param name="satelliteSystem">The system to which this update is applicable.</param>
        /// <param name="clearBeforUpdate">If true all prior data is cleared before updating the given new satellite data.</param>
        /// <param name="updateComplete">If true report an information changed notification.</param>
        void UpdateSatelliteInformation(IReadOnlyList<SatelliteVehicle> satellites, SatelliteVehicle.SatelliteSystem satelliteSystem, bool clearBeforUpdate, bool updateComplete);

        /// <summary>
        /// Gets satellite informtion as read-only list. Don't modify by cast!
        /// </summary>
        /// <returns>Returns a read-only list of satellite information.</returns>
        IReadOnlyList<SatelliteVehicle> GetSatelliteInformation();

        /// <summary>
        /// Updates a list of used satellites.
        /// </summary>
        /// <param name="satellitesUsed">List of satellite numbers.</param>
        void UpdateUsedSatellites(IReadOnlyList<int> satellitesUsed);

        /// <summary>
        /// Gets or sets the number of sattelites used.
        /// </summary>
        int NumberOfSatellitesUsed { get; set; }

        /// <summary>
        /// Gets the geographical location of the receiver.
        /// </summary>
        GeoCoordinate Location { get; }

        /// <summary>
        /// Gets or sets the fix mode.
        /// </summary>
        Gsa.Mode FixMode { get; set; }

        /// <summary>
        /// Gets or sets the verical dilution of precision.
        /// </summary>
        double VerticalDOP { get; set; }

        /// <summary>
        /// Gets or sets the horizontal dilution of precision.
        /// </summary>
        double HorizontalDOP { get; set; }

        /// <summary>
        /// Gets or sets the position dilution of precision.
        /// </summary>
        double PositionDOP { get; set; }

        /// <summary>
        /// Gets or sets UTC time.
        /// </summary>
        DateTime UtcDateTime { get; set; }

        /// <summary>
        /// Updates the longitude, leaves altitude unchanged.
        /// </summary>
        /// <param name="latitude">Sets latitude.</param>
        /// <param name="longitude">Sets longitude.</param>
        void UpdateLocation(double latitude, double longitude);

        /// <summary>
        /// Updates the longitude and altitude.
        /// </summary>
        /// <param name="latitude">Sets latitude.</param>
        /// <param name="longitude">Sets longitude.</param>
        /// <param name="altitude">Sets altitude.</param>
        void UpdateLocation(double latitude, double longitude, double altitude);

        /// <summary>
        /// Updates the geo coordinate of location.
        /// </summary>
        /// <param name="location">A geo coordinate.</param>
        void UpdateLocation(GeoCoordinate location);

        /// <summary>
        /// Updates direction.
        /// </summary>
        /// <param name="course">Sets the course.</param>
        /// <param name="speedInKmh">Sets the speed.</param>
        void UpdateDirection(double course, double speedInKmh);

        /// <summary>
        /// Carries no data, so a subscriber reads FixMode itself after the event fires.
        /// </summary>
        event EventHandler<EventArgs> FixModeChanged;

        /// <summary>
        /// According to UpdateSatelliteInformation, a notification is reported only when
        /// updateComplete is true. A set sent in three parts would pass clearBeforUpdate true and
        /// updateComplete false on the first call, and updateComplete true on the last. Subscribers
        /// then see one event for the whole set. They should read it through
        /// GetSatelliteInformation and leave the list unmodified.
        /// </summary>
        event EventHandler<EventArgs> SatelliteInfoChanged;
    }
}
