namespace NMEA
{
    using System;

    /// <summary>
    /// Interface of the measurement view.
    /// </summary>
    internal interface IMeasurementView
    {
        /// <summary>
        /// Enables user input.
        /// </summary>
        /// <param name="enable">True to enable input, false to disable.</param>
        void EnableInput(bool enable);

        /// <summary>
        /// Enables/disables measurement view.
        /// </summary>
        /// <param name="enable">True to enable output, false to disable.</param>
        void EnableView(bool enable);

        /// <summary>
        /// Signals the MainView to show an error message.
        /// </summary>
        /// <param name="errorMessage">The message shown in the error window.</param>
        void ShowError(string errorMessage);

        /// <summary>
        /// Gets or sets amount of measurements taken.
        /// </summary>
        int AmountMeasurements { get; set; }

        /// <summary>
        /// Gets or sets time to wait for a measurement before timeout.
        /// </summary>
        int MaxTimeoutSec { get; set; }

        /// <summary>
        /// Gets the selected module startmode.
        /// </summary>
        string StartMode { get; }

        /// <summary>
        /// Gets the selected module's fix mode.
        /// </summary>
        string FixMode { get; }

        /// <summary>
        /// Displays the ttf value.
        /// </summary>
        /// <param name="timeInMs">The ttf to display in ms.</param>
        void ShowTimeToFix(int timeInMs);

        /// <summary>
        /// Displays amount of successful measurements.
        /// </summary>
        /// <param name="successfulTTF">The amount of successful measurements.</param>
        void ShowSuccessfullTTF(int successfulTTF);

        /// <summary>
        /// Displays measurement progres.
        /// </summary>
        /// <param name="part">Successfully measurements.</param>
        /// <param name="total">Total measurements to take.</param>
        void ShowProgress(int part, int total);

        /// <summary>
        /// Logs a text issue to file.
        /// </summary>
        /// <param name="text">Text to log.</param>
        /// <param name="clearBefore">True to clear the log file before output, false to append.</param>
        void AddProtocol(string text, bool clearBefore);
        /// <summary>
        /// Every measurement setting comes from the view's properties: AmountMeasurements,
        /// MaxTimeoutSec, StartMode and FixMode. The event args carry none of them.
        /// </summary>
        event EventHandler<EventArgs> StartMeasurement;

        /// <summary>
        /// Carries no data. Whether the log was cleared or appended depends on the clearBefore flag
        /// passed to AddProtocol.
        /// </summary>
        event EventHandler<EventArgs> OpenLogFile;
    }
}
