namespace NMEA
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Interface of the main view.
    /// </summary>
    internal interface IMainView
    {
        /// <summary>
        /// Gets a list of given comPort names.
        /// </summary>
        string[] ComPortNames { get; set; }

        /// <summary>
        /// Gets the selected comport name.
        /// </summary>
        string SelectedComPortName { get; }

        /// <summary>
        /// Gets a list of supported baudrates.
        /// </summary>
        string[] ComPortBaudRates { get; set; }

        /// <summary>
        /// Gets or sets the selected baudrate.
        /// </summary>
        int? SelectedComPortBaudRate { get; set; }

        /// <summary>
        /// Carries no data; the fresh port list is handed back by assigning ComPortNames.
        /// </summary>
        event EventHandler<EventArgs> UpdateComPortNames;

        /// <summary>
        /// Carries no data; any cleanup a handler needs must finish before returning, since nothing
        /// else signals the close.
        /// </summary>
        event EventHandler<EventArgs> CloseApp;

        /// <summary>
        /// Neither the port nor the baud rate travels with the event. Both are read from
        /// SelectedComPortName and SelectedComPortBaudRate. The baud rate is nullable, so a missing
        /// selection arrives as null.
        /// </summary>
        event EventHandler<EventArgs> ToggleComPort;

        /// <summary>
        /// Enables or disables the main view.
        /// </summary>
        /// <param name="enable">True to enable the view, false to disable.</param>
        void EnableMainView(bool enable);

        /// <summary>
        /// Signals the MainView to show an error message.
        /// </summary>
        /// <param name="errorMessage">The message shown in the error window.</param>
        void ShowError(string errorMessage);

        /// <summary>
        /// Shows the used protocol in the main view.
        /// </summary>
        /// <param name="usedProtocol">The description of the used protocol.</param>
        void ShowUsedProtocol(string usedProtocol);

        /// <summary>
        /// Fills the status text field.
        /// </summary>
        /// <param name="status">The text to show.</param>
        void ShowConnectionStatus(string status);

        /// <summary>
        /// Displays the version number.
        /// </summary>
        /// <param name="version">The version name and number.</param>
        void ShowVersion(string version);

        /// <summary>
        /// Adds a configuration view to the main view's tabs.
        /// </summary>
        /// <param name="configView">A receiver configuration view.</param>
        void AddConfigurationView(Control configView);

        /// <summary>
        /// Adds a satellite view to the main view's tabs.
        /// </summary>
        /// <param name="satelliteView">A satellite view.</param>
        void AddSatelliteView(Control satelliteView);

        /// <summary>
        /// Adds a navigation view to the main view's tabs.
        /// </summary>
        /// <param name="navView">A navigation view.</param>
        void AddNavigationView(Control navView);

        /// <summary>
        /// Adds a measurement view to the main view's tabs.
        /// </summary>
        /// <param name="measurementView">A measurement view.</param>
        void AddMeasurementView(Control measurementView);

        /// <summary>
        /// Adds an about view to the main view's tabs.
        /// </summary>
        /// <param name="aboutView">An about view.</param>
        void AddAboutView(Control aboutView);
    }
}
