namespace NMEA
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The interface of the configuration view.
    /// </summary>
    internal interface IConfigurationView
    {
        /// <summary>
        /// Sets a selection of possible module configuration baud rates to the view.
        /// </summary>
        string[] ModuleConfigurationBaudRates { get; set; }

        /// <summary>
        /// Returns the selected module configuration baud rate
        /// </summary>
        int? SelectedModuleConfigurationBaudRate { get; }

        /// <summary>
        /// Sets a selection of possible custom commands to the view.
        /// </summary>
        string[] CustomCommandNames { get; set; }

        /// <summary>
        /// Gets name of the selected custom command.
        /// </summary>
        string SelectedCustomCommandName { get; }

        /// <summary>
        /// Gets name of the selected module.
        /// </summary>
        string SelectedModuleName { get; }

        /// <summary>
        /// Gets or sets the reset mode which is displayed.
        /// </summary>
        string ResetMode { get; set; }

        /// <summary>
        /// Sets selection of supported reset modes to the view.
        /// </summary>
        string[] SupportetResetModes { get; set; }

        /// <summary>
        /// Sets or gets the seleted message type frequency.
        /// </summary>
        int SelectedFrequencyMessage { get; set; }

        /// <summary>
        /// Gets name of last selected message type.
        /// </summary>
        string LastSelectedMessageTypeName { get; }

        /// <summary>
        /// Gets state of last selected message type.
        /// </summary>
        bool LastSelectedMessageTypeStatus { get; }

        /// <summary>
        /// Sets modue selection of qualification tab.
        /// </summary>
        string[] QualificationModuleSelection { get; set; }

        /// <summary>
        /// Sets / Gets selected qualification module.
        /// </summary>
        string QualificationSelectedModule { get; set; }

        /// <summary>
        /// Signals the MainView to show an error message.
        /// </summary>
        /// <param name="errorMessage">The message shown in the error window.</param>
        void ShowError(string errorMessage);

        /// <summary>
        /// Output to the configuration NMEA log window
        /// </summary>
        /// <param name="nmeaMessage">NMEA Message for display</param>
        void ConfigurationRxOutput(string nmeaMessage);

        /// <summary>
        /// Output to the configuration Receive log window
        /// </summary>
        /// <param name="nmeaMessage">NMEA Message for display</param>
        void ConfigurationTxOutput(string nmeaMessage);

        /// <summary>
        /// Output a status message to the configuration status window
        /// </summary>
        /// <param name="status">Status message</param>
        void ConfigurationStatusOutput(string status);

        /// <summary>
        /// Gets an output window selection.
        /// </summary>
        string GetSelectedConfigurationOutput();

        /// <summary>
        /// Shows the tab corresponding to the given protocol.
        /// </summary>
        /// <param name="enable">If true NMEA messages are shown, otherwise OSP messages.</param>
        void EnableNmeaView(bool enable, CommunicationModel.Protocol protocol);

        /// <summary>
        /// Shows the Qualification view.
        /// </summary>
        /// <param name="show">True to show, false to hide the view.</param>
        void ShowQualificationView(bool show);

        /// <summary>
        /// Enables input for both, NMEA Sentences an OSP messages.
        /// </summary>
        /// <param name="enable">Switches user input on or off.</param>
        /// <param name="protocol">Determents which protocol message to enable</param>
        void EnableInput(bool enable, CommunicationModel.Protocol protocol);

        /// <summary>
        /// En- or disable raw output (NMEA messages).
        /// </summary>
        /// <param name="enable">True to anable, false to disable.</param>
        void EnableConfigurationOutput(bool enable);

        /// <summary>
        /// En- or disable interprete output (interpreted NMEA message).
        /// </summary>
        /// <param name="enable">True to anable, false to disable.</param>
        void EnableConfigurationInterpreteOutput(bool enable);

        /// <summary>
        /// Sets a list of supported message types to the ToggleMessage checkbox.
        /// </summary>
        void SetAvailableMessageTypes(string[] availableMessageTypes);

        /// <summary>
        /// Resets all known message types to default.
        /// </summary>
        /// <param name="defaultMessageTypes">Defined message types.</param>
        void ResetMessageTypes(string[] defaultMessageTypes);

        /// <summary>
        /// Enable the Thyone configuration view
        /// </summary>
        void ShowThyoneConfig(bool showThyoneConfig);

        /// <summary>
        /// Raised with empty EventArgs, so the handler has to read SelectedCustomCommandName to
        /// learn which command to send.
        /// </summary>
        event EventHandler<EventArgs> SendSelectedCustomMessage;

        /// <summary>
        /// Carries no data; the request itself is the whole message.
        /// </summary>
        event EventHandler<EventArgs> ShutDownModule;

        /// <summary>
        /// Carries no data, and this view exposes no power mode value, so the mode to apply must
        /// come from elsewhere.
        /// </summary>
        event EventHandler<EventArgs> SetPowerMode;

        /// <summary>
        /// The baud rate reaches the handler only through SelectedModuleConfigurationBaudRate,
        /// which is nullable, so a handler must cope with no rate being selected.
        /// </summary>
        event EventHandler<EventArgs> SetModuleCommunication;

        /// <summary>
        /// The only frequency this view exposes is SelectedFrequencyMessage, which the handler
        /// reads after this event.
        /// </summary>
        event EventHandler<EventArgs> SetMesageFrequency;

        /// <summary>
        /// The chosen module is read back through QualificationSelectedModule, because the args
        /// carry nothing.
        /// </summary>
        event EventHandler<EventArgs> SetQualificationSelectedModule;

        /// <summary>
        /// The handler needs both LastSelectedMessageTypeName and LastSelectedMessageTypeStatus:
        /// the name says which type changed and the status whether it is now on or off.
        /// </summary>
        event EventHandler<EventArgs> ToggleMessageType;

        /// <summary>
        /// The mode to reset with is read from ResetMode after the event fires.
        /// </summary>
        event EventHandler<EventArgs> Reset;

        /// <summary>
        /// The event does not carry the new state; the result is pushed back to the view through
        /// EnableConfigurationOutput.
        /// </summary>
        event EventHandler<EventArgs> ToggleOutput;

        /// <summary>
        /// Counterpart of ToggleOutput for the interpreted window; its result goes through
        /// EnableConfigurationInterpreteOutput.
        /// </summary>
        event EventHandler<EventArgs> ToggleInterpreteOutput;

        /// <summary>
        /// No text travels with the event; the selection is fetched through
        /// GetSelectedConfigurationOutput.
        /// </summary>
        event EventHandler<EventArgs> CopySelectionToClipboard;

        /// <summary>
        /// The settings to apply are read from Thyone_Hardware and Thyone_Config.
        /// </summary>
        event EventHandler<EventArgs> ConfigureThyone;

        /// <summary>
        /// Getter only: the view owns these values and a presenter can read them but never set
        /// them.
        /// </summary>
        string Thyone_Hardware { get; }
        string Thyone_Config { get; }
    }
}
