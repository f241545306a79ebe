namespace NMEA
{
    using System;

    /// <summary>
    /// Interface of the navigation view.
    /// </summary>
    internal interface INavigationView
    {
        /// <summary>
        /// Signals the MainView to show an error message.
        /// </summary>
        /// <param name="errorMessage">The message shown in the error window.</param>
        void ShowError(string errorMessage);

        /// <summary>
        /// Shows the interpreted nmea message.
        /// </summary>
        /// <param name="text">Interpreted NMEA Message.</param>
        void NavOutput(string text);

        /// <summary>
        /// CopySelectionToClipboard carries no text, so this is where a handler fetches the
        /// selected output.
        /// </summary>
        string GetSelectedNavigationOutput();

        /// <summary>
        /// Displays the location in decimal and google maps format.
        /// </summary>
        /// <param name="latitude">The latitude string.</param>
        /// <param name="longitude">The longitude string.</param>
        /// <param name="altitude">The altitude string.</param>
        void ShowLocation(string latitude, string longitude, string altitude);

        /// <summary>
        /// Displayes course and speed information.
        /// </summary>
        /// <param name="course">The course in degrees.</param>
        /// <param name="speedInKmH">The speed value including unit in the following format: km/h.</param>
        void ShowDirection(string course, string speedInKmH);

        /// <summary>
        /// Shows or hides the raw-NMEA output window.
        /// </summary>
        /// <param name="enable">True to enable output, false to disable.</param>
        void EnableNavOutput(bool enable);

        /// <summary>
        /// Shows or hides the interpreted-NMEA output window.
        /// </summary>
        /// <param name="enable">True to enable output, false to disable.</param>
        void EnableNavInterpreteOutput(bool enable);

        /// <summary>
        /// Shows a number of satellites in a given list box.
        /// </summary>
        /// <param name="numberOfSatellites">Number of satellites.</param>
        void ShowNumberOfSatellites(int numberOfSatellites);

        /// <summary>
        /// Shows the fix mode in a view label.
        /// </summary>
        /// <param name="fixMode">The fix mode.</param>
        void ShowFixMode(string fixMode);

        /// <summary>
        /// Shows UTC date and time.
        /// </summary>
        /// <param name="date">UTC date</param>
        /// <param name="time">UTC time</param>
        void ShowDateTime(string date, string time);

        /// <summary>
        /// Shows link quality
        /// </summary>
        /// <param name="linkQuality">the link quality</param>
        void ShowLinkQuality(string linkQuality);

        /// <summary>
        /// Shows DOP values.
        /// </summary>
        /// <param name="verticalDOP">Vertical DOP</param>
        /// <param name="horizontalDOP">Horizontal DOP</param>
        /// <param name="positionDOP">Position DOP</param>
        void ShowDOP(string verticalDOP, string horizontalDOP, string positionDOP);

        /// <summary>
        /// No coordinates travel with this event. The view only ever receives location as display
        /// strings through ShowLocation, so the handler must supply the position itself.
        /// </summary>
        event EventHandler<EventArgs> ShowLocatioOnMaps;

        /// <summary>
        /// Counterpart of ViewDeactivated; neither carries data. Together they let a handler tie
        /// its work to whether the view is shown.
        /// </summary>
        event EventHandler<EventArgs> ViewActivated;

        event EventHandler<EventArgs> ViewDeactivated;

        /// <summary>
        /// The new state is not carried. It is applied back through EnableNavOutput.
        /// </summary>
        event EventHandler<EventArgs> ToggleOutput;

        /// <summary>
        /// Counterpart of ToggleOutput for the interpreted window, applied through
        /// EnableNavInterpreteOutput.
        /// </summary>
        event EventHandler<EventArgs> ToggleInterpreteOutput;

        event EventHandler<EventArgs> CopySelectionToClipboard;
    }
}
