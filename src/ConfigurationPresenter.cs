/*
 * Connects a configuration view, a communication model and a pin-control interface for a
 * navigation module. View events become NMEA or OSP command strings sent through the model, and
 * the model's response callbacks turn replies into text in the view's Rx, Tx and status outputs.
 * The constructor loads custom commands from an XML file, subscribes to model and view events and
 * fills the view. In qualification mode, commands are replayed on a background thread for one or
 * all of eight multiplexed modules; a shared auto-reset wait handle, released by response handlers
 * or set directly by commands that await no reply, lets each module's command finish before the
 * next channel is switched. Separate paths configure a ThyoneI device and a power-mode dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NmeaParser.Nmea.Psrf;
using NMEA.OSP;

namespace NMEA
{
    /// <summary>
    /// Dispose removes the two communication model subscriptions, hides the power mode view and
    /// closes the wait handle shared by all instances.
    /// </summary>
    class ConfigurationPresenter : IDisposable
    {
        /* SiRFNav module configuration (default 4800 baud) */
        private readonly String[] availableNMEAMessageTypes = { "EPE", "GGA", "GLL", "GNS", "GSA", "GSV", "RMC", "VTG", "ZDA" };

        /* Activated message typed by default (default settings of module are GGA, GLL, GSA, GSV, RMCand VTG */
        private readonly String[] defaultNMEAActivatedMessageTypes = new string[] { "RMC", "GGA", "GNS", "GSA", "GSV", "VTG" };

        private readonly String[] availableOPSSatelliteSystems = { "GPS", "GLO", "GAL", "BDS" };

        private readonly String[] defaultOPSSatelliteSystems = new String[] { };

        /// <summary>
        /// Display texts for reset modes; each must equal a case in Reset, which turns the text
        /// chosen in the view into a ResetMode. The first entry is offered only in qualification
        /// mode, because InitializeConfigurationView drops it with Skip(1) otherwise.
        /// </summary>
        private readonly String[] supportedResetModes = { "Pin Reset", "Hot Start", "Warm Start", "Cold Start", "Factory Reset" };

        /* Constructor */

        public ConfigurationPresenter(IConfigurationView configView, INavigationModel navigationModel, ICommunicationModel communicationModel, bool startQualification, bool showThyoneConfig)
        {
            // The view must be stored first: ReadNMEACommands and ReadOSPCommands report errors
            // through it, and InitializeConfigurationView reads the flags set below.
            this.configView = configView;
            this.navigationModel = navigationModel;
            this.communicationModel = communicationModel;
            this.pinInterface = communicationModel.PinInterface;
            this.powerModeView = new PowerModeView();

            // The starting value of 1 Hz matches the 1 Hz that InitializeConfigurationView selects
            // in the view, so SetMessageFrequency computes its on or off command from the same
            // baseline.
            this.currentMessageFrequency = 1;
            this.OutputEnabled = true;
            this.InterpreteOutputData = true;

            // Must be set before InitializeConfigurationView, which uses it to choose the
            // reset-mode list and to show the qualification panel.
            QualificationIsRunning = startQualification;
            this.thyoneConfigRunning = false;
            this.showThyoneConfig = showThyoneConfig;

            // "0" is neither "All" nor a valid module number. Until CommunicationOpenChanged or a
            // module selection replaces it, RunCommandThread parses it to 0, SwitchChannel reports
            // an invalid number, and the action then runs on whatever channel is active.
            this.selectedModule = "0";

            /* Setup map for custom commands --> create command at time and store in file instead of storing all commands */
            string[] commandDataArray;
            // Both readers open the same file. On a read error or an incompatible file their out
            // arrays can stay null, in which case no map is created below and the names remain
            // null.
            this.ReadNMEACommands("Custom_Commands.xml", out this.nmeaCommandNames, out commandDataArray);

            if ((commandDataArray != null) && (this.nmeaCommandNames != null))
            {
                this.nmeaCommandMap = new Dictionary<string, String>(commandDataArray.Length);
                for (int i = 0; i < commandDataArray.Length; i++)
                {
                    // Names and data are paired by index, so the name array must be at least as
                    // long as the data array; a duplicate name makes Add throw, and that exception
                    // leaves the constructor.
                    this.nmeaCommandMap.Add(this.nmeaCommandNames[i], commandDataArray[i]);
                }
            }

            // commandDataArray is reused as the out target; the NMEA data is already in its map at
            // this point.
            this.ReadOSPCommands("Custom_Commands.xml", out this.ospCommandNames, out commandDataArray);
            if ((commandDataArray != null) && (ospCommandNames != null))
            {
                this.ospCommandMap = new Dictionary<string, String>(commandDataArray.Length);
                for (int i = 0; i < commandDataArray.Length; i++)
                {
                    this.ospCommandMap.Add(this.ospCommandNames[i], commandDataArray[i]);
                }
            }

            // Subscribed here, but the view receives the custom command names only when
            // UsedProtocolChanged fires, not during construction.
            communicationModel.UsedProtocolChanged += UsedProtocolChanged;
            communicationModel.CommunicationOpenChanged += CommunicationOpenChanged;

            this.InitializeConfigurationView();

            this.InitializePowerModeView();
        }

        /// <summary>
        /// Setup configuration view: Set display content of configuration view, connect event handlers
        /// </summary>
        private void InitializeConfigurationView()
        {
            // The same SupportedBaudrates list is checked with Contains in
            // SetModuleCommunicationFunc, so the choices offered match the accepted values as long
            // as the model's list does not change.
            configView.ModuleConfigurationBaudRates = this.communicationModel.SupportedBaudrates;

            /* open/close module configuration tab depending on module connection status */
            configView.EnableNmeaView(this.communicationModel.CommunicationOpen, this.communicationModel.UsedProtocol);

            /* create module selection list for qualification mode*/
            String[] moduleSelection = new String[9];
            // Builds "1" to "8" followed by "All". Each pass writes its number and then "All" into
            // the next slot, which the following pass overwrites; after i = 8, j is 8, so slot 8
            // keeps "All". Size 9 is the eight module numbers plus "All".
            int j = 0;
            for (int i = MinModuleNumber; i <= MaxModuleNumber; i++)
            {
                moduleSelection[j++] = i.ToString();
                moduleSelection[j] = "All";
            }

            configView.QualificationModuleSelection = moduleSelection;
            configView.ShowQualificationView(this.QualificationIsRunning);
            configView.ShowThyoneConfig(showThyoneConfig);

            /* module output (rx and tx) */
            configView.EnableConfigurationOutput(this.OutputEnabled);
            configView.EnableConfigurationInterpreteOutput(this.InterpreteOutputData);

            /* set default frequency 1Hz, so NMEA message can be enabled and disable even if it is currently 5Hz or 10 Hz */
            configView.SelectedFrequencyMessage = 1;
            // Marks the default message types as enabled in the view only; no command is sent to
            // the module here.
            configView.ResetMessageTypes(this.defaultNMEAActivatedMessageTypes);

            /* get different reset modes depending on the qualification mode */
            if (this.QualificationIsRunning)
            {
                configView.SupportetResetModes = this.supportedResetModes;
            }
            else
            {
                // Example: outside qualification mode the list becomes Hot Start, Warm Start, Cold
                // Start and Factory Reset, so the first entry picked below is Hot Start.
                configView.SupportetResetModes = this.supportedResetModes.Skip(1).ToArray();
            }
            /* Set default reset mode for each mode (pin reset for qualification mode, hot start (because of NMEA) for normal mode */
            configView.ResetMode = configView.SupportetResetModes[0];
            configView.ResetMode = configView.SupportetResetModes[0];


            /* Connect event handlers */
            configView.SendSelectedCustomMessage += SendSelectedCustomMessage;
            // Threading differs per handler. SendSelectedCustomMessage, SetModuleCommunication,
            // SetMessageType and the dialog's SetPowerMode go through RunFunction. PowerOnOff,
            // Reset, SetMessageFrequency and ConfigureThyone run directly on the thread that
            // raises the view event.
            configView.ShutDownModule += PowerOnOff;
            configView.SetPowerMode += this.OpenPowerMode;
            configView.SetModuleCommunication += SetModuleCommunication;
            configView.Reset += Reset;
            configView.SetMesageFrequency += SetMessageFrequency;
            configView.ToggleMessageType += SetMessageType;
            configView.SetQualificationSelectedModule += SetQualificationSelectedModule;
            configView.ToggleInterpreteOutput += ToggleInterpreteOutput;
            configView.ToggleOutput += ToggleOutput;
            configView.CopySelectionToClipboard += this.CopySelectionToClipboard;
            configView.ConfigureThyone += this.ConfigureThyone;

        }

        /// <summary>
        /// Setup power mode view: connect event handlers
        /// </summary>
        private void InitializePowerModeView()
        {
            // SetPowerMode sends the dialog's settings. The dialog is shown only through
            // OpenPowerMode and is hidden again when a Mid 90 reply arrives.
            this.powerModeView.SelectPowerMode += this.SelectPowerMode;
            this.powerModeView.SetPowerMode += this.SetPowerMode;
        }



        /// <summary>
        /// Called when communication protocol (NMEA, OSP) is changed or communication channel is opened/closed
        /// Opens/closes configuration view depending on module connection status
        /// Updates customer commands in configuration view depending on protocol
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UsedProtocolChanged(object sender, EventArgs e)
        {
            // Names are refreshed before the view is enabled, so the command list matches the new
            // protocol by the time the view opens.
            this.UpdateCustomCommands(this.communicationModel.UsedProtocol);

            this.configView.EnableNmeaView(this.communicationModel.CommunicationOpen, this.communicationModel.UsedProtocol);
        }

        /// <summary>
        /// Updates customer commands in configuration view depending on protocol
        /// </summary>
        /// <param name="protocol"></param>
        private void UpdateCustomCommands(CommunicationModel.Protocol protocol)
        {
            // Any protocol other than NMEA or OSP leaves the previously shown names in place. The
            // arrays passed on are null if the command file could not be read.
            switch (protocol)
            {
                case CommunicationModel.Protocol.NMEA:
                    this.configView.CustomCommandNames = this.nmeaCommandNames;
                    break;
                case CommunicationModel.Protocol.OSP:
                    this.configView.CustomCommandNames = this.ospCommandNames;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads NMEA custom commands from file to get command names and data
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="nmeaCommandNames"></param>
        /// <param name="nmeaCommandData"></param>
        private void ReadNMEACommands(String fileName, out String[] nmeaCommandNames, out String[] nmeaCommandData)
        {
            nmeaCommandNames = null;
            nmeaCommandData = null;
            try
            {
                // The new parser replaces any earlier one in xmlParser; ReadOSPCommands later
                // replaces it again with its own parser for the same file.
                this.xmlParser = new XMLParser(fileName);
                if (!this.xmlParser.GetNMEACommandNodes(out nmeaCommandNames, out nmeaCommandData))
                {
                    this.configView.ShowError("Error: Incompatible NMEA Command File.");
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown in full through ShowError instead of propagating, so a
                // bad command file does not stop construction.
                this.configView.ShowError(ex.ToString());
            }
        }

        /// <summary>
        /// Reads OSP custom commands from file to get command names and data
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="ospCommandNames"></param>
        /// <param name="ospCommandData"></param>
        private void ReadOSPCommands(String fileName, out String[] ospCommandNames, out String[] ospCommandData)
        {

            ospCommandNames = null;
            ospCommandData = null;
            try
            {
                this.xmlParser = new XMLParser(fileName);
                // Same flow as ReadNMEACommands but for the OSP command nodes, with its own error
                // text so the two protocols' failures can be told apart.
                if (!this.xmlParser.GetOspCommandNodes(out ospCommandNames, out ospCommandData))
                {
                    this.configView.ShowError("Error: Incompatible OSP Command File.");
                }
            }
            catch (Exception ex)
            {
                this.configView.ShowError(ex.ToString());
            }
        }

        /// <summary>
        /// Called when connection to module was opened or closed
        /// Disables module configuration in qualification tool if module name is invalid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CommunicationOpenChanged(Object sender, EventArgs e)
        {
            // Acts only in qualification mode and only while the connection is open; a close, or
            // any change in normal mode, does nothing here.
            if ((this.QualificationIsRunning) && (this.communicationModel.CommunicationOpen))
            {
                CommunicationModel.ModuleName nameConnectedModule = CommunicationModel.ModuleName.Unknown;
                try
                {
                    // Enum.Parse throws for text that names no member, and the empty catch then
                    // keeps Unknown. The model's NameConnectedModule is updated only when parsing
                    // succeeds.
                    nameConnectedModule = (CommunicationModel.ModuleName)Enum.Parse(typeof(CommunicationModel.ModuleName), this.configView.SelectedModuleName);
                    this.communicationModel.NameConnectedModule = nameConnectedModule;
                }
                catch
                {
                }

                // Unknown, whether parsed from the view or left by a failed parse, closes the
                // connection that was just opened.
                if (nameConnectedModule == CommunicationModel.ModuleName.Unknown)
                {
                    this.configView.ShowError("No valid module name selected");
                    this.communicationModel.CloseConnection();
                }
                else if ((nameConnectedModule == CommunicationModel.ModuleName.ErinomeI) || (nameConnectedModule == CommunicationModel.ModuleName.ErinomeII))
                {
                    // The RTS level depends on the module type: true for the two names tested
                    // above, and false for every other valid name.
                    this.pinInterface.PinSetRts(true);
                }
                else
                {
                    this.pinInterface.PinSetRts(false);
                }

                // Runs even after an invalid name has closed the connection, so the module choice
                // from the view is still stored for RunCommandThread.
                this.selectedModule = this.configView.QualificationSelectedModule;
            }
        }

        /// <summary>
        /// Confite Thyone LTU
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConfigureThyone(object sender, EventArgs e)
        {
            // Rejects a second configuration while one is running; every exit path below clears
            // the flag before returning.
            if (this.thyoneConfigRunning)
            {
                configView.ShowError("Thyone configuration already running. Please wait fo the current configuration to be done and try again");
                return;
            }
            this.thyoneConfigRunning = true;
            ThyoneI thyone = new ThyoneI();

            // Substring tests on the view's texts choose the flow. The config text decides whether
            // the ETX, baud-rate and final transparent-mode steps run, and the hardware text
            // decides whether the plug-specific pin steps run.
            bool setModuleToTransparentMode = configView.Thyone_Config.Contains("IXTATRO");
            bool useThyonePlug = configView.Thyone_Hardware.Contains("Plug");

            this.configView.ConfigurationStatusOutput("Start ThyoneI configuration");
            this.configView.ConfigurationStatusOutput("Searching for Thyone ...");

            if (useThyonePlug)
            {
                // The plug is first opened only to drive its operating pin false, which the status
                // text calls command mode. It is closed again before the regular Open below.
                if (!thyone.OpenPlugForConfig())
                {
                    this.configView.ConfigurationStatusOutput("Could not open Thyone-Plug for configuration");
                    this.configView.ConfigurationStatusOutput("Configuration failed");
                    this.thyoneConfigRunning = false;
                    return;
                }

                if (thyone.ThyonePlug_SetOpPin(false))
                {
                    this.configView.ConfigurationStatusOutput("Thyone-Plug set to command mode");
                    thyone.Close();
                }
                else
                {
                    this.configView.ConfigurationStatusOutput("Thyone-Plug could not be set to command mode");
                    this.configView.ConfigurationStatusOutput("Configuration failed");
                    thyone.Close();
                    this.thyoneConfigRunning = false;
                    return;
                }
            }

            try
            {
                // Open reports failure by exception; the catch drops the instance and ends the
                // configuration.
                thyone.Open();
            }
            catch
            {
                thyone = null;
                this.configView.ConfigurationStatusOutput("Could not open connection to Thyone!");
                this.configView.ConfigurationStatusOutput("Configuration failed");
                this.thyoneConfigRunning = false;
                return;
            }

            if (thyone != null)
            {
                // The serial number is printed in hexadecimal; for example, 48879 shows as BEEF.
                this.configView.ConfigurationStatusOutput("Serial number of Thyone: " + thyone.SerialNumber.ToString("X"));

                // A failed factory reset is retried exactly once, after closing and reopening the
                // connection. A failed reopen or a second failed reset ends the configuration.
                if (thyone.FactoryReset())
                {
                    this.configView.ConfigurationStatusOutput("Thyone factory reset success");
                }
                else
                {
                    /* Try to re-establish connection and factory reset again */
                    thyone.Close();
                    try
                    {
                        thyone.Open();
                    }
                    catch
                    {
                        thyone.Close();
                        this.configView.ConfigurationStatusOutput("Connection to Thyone lost.");
                        this.configView.ConfigurationStatusOutput("Configuration failed");
                        this.thyoneConfigRunning = false;
                        return;
                    }

                    if (thyone.FactoryReset())
                    {
                        this.configView.ConfigurationStatusOutput("Thyone factory reset success");
                    }
                    else
                    {
                        this.configView.ConfigurationStatusOutput("Thyone factory reset could not be performed");
                        this.configView.ConfigurationStatusOutput("Configuration failed.");
                        thyone.Close();
                        this.thyoneConfigRunning = false;
                        return;
                    }
                }

                if (setModuleToTransparentMode)
                {
                    /* Set the ETX configurated in Thyone to 0x02 that will be send with each command response 
                     * and is used to determine if the data came from the module or the thyone */
                    byte[] value = new byte[1] { 2 };
                    // The one-byte buffer holds the value written and is also the buffer passed to
                    // Get below; the status line prints value[0] after Get returns true.
                    if (thyone.Set(ThyoneI.ThyoneI_UserSettings_t.ThyoneI_USERSETTING_INDEX_TRANS_ETX_CONFIG, value))
                    {
                        /* get etx to test set was really successful */
                        if (thyone.Get(ThyoneI.ThyoneI_UserSettings_t.ThyoneI_USERSETTING_INDEX_TRANS_ETX_CONFIG, value))
                        {
                            this.configView.ConfigurationStatusOutput("ETX config set to " + value[0].ToString());
                        }
                        else
                        {
                            this.configView.ConfigurationStatusOutput("Could not get etx config");
                            this.configView.ConfigurationStatusOutput("Configuration failed");
                            thyone.Close();
                            this.thyoneConfigRunning = false;
                            return;
                        }
                    }
                    else
                    {
                        this.configView.ConfigurationStatusOutput("Could not set ETX config");
                        this.configView.ConfigurationStatusOutput("Configuration failed");
                        thyone.Close();
                        this.thyoneConfigRunning = false;
                        return;
                    }

                    /* The Blueguiga protocol in the Thyone always works at 4800 baud. The baud rate of module has to be adapted to 4800 baud
                     * (if it is set to a different value) so the module can communicate with the Thyone */
                    if (!useThyonePlug)
                    {
                        // Reached only for the non-plug path and only in transparent-mode
                        // configuration, since this block sits inside that branch.
                        if (thyone.ChangeBaudrate())
                        {
                            this.configView.ConfigurationStatusOutput("Baudrate changed to 4800 baud");
                        }
                        else
                        {
                            this.configView.ConfigurationStatusOutput("Could not set baudrate");
                            this.configView.ConfigurationStatusOutput("Configuration failed");
                            thyone.Close();
                            this.thyoneConfigRunning = false;
                            return;
                        }
                    }
                }

                // With the plug, transparent mode is entered last by driving the operating pin
                // true, after the ETX steps succeeded. Without transparent mode, the pin stays at
                // the false level set at the start.
                if ((useThyonePlug) && (setModuleToTransparentMode))
                {
                    if (thyone.ThyonePlug_SetOpPin(setModuleToTransparentMode))
                    {
                        this.configView.ConfigurationStatusOutput("Thyone-Plug set to transparent mode");
                    }
                    else
                    {
                        this.configView.ConfigurationStatusOutput("Thyone-Plug could not be set to transparent mode");
                        this.configView.ConfigurationStatusOutput("Configuration failed");
                        thyone.Close();
                        this.thyoneConfigRunning = false;
                        return;
                    }
                }

                // On the success path the flag is cleared before Close, as on every failure path.
                this.configView.ConfigurationStatusOutput("Configuration done");
                this.thyoneConfigRunning = false;

                thyone.Close();
            }
        }



        /// <summary>
        /// Static auto-reset handle shared by every presenter instance; it starts signalled, so the
        /// first WaitOne passes at once. Each WaitOne consumes one signal. Set is called by
        /// ResponseReceived in qualification mode, or directly by commands that await no reply. As
        /// a result, RunCommandThread and WorkaroundThread move to the next module only after the
        /// previous command has finished or timed out.
        /// </summary>
        private static EventWaitHandle qualificationFuncRunning = new EventWaitHandle(true, EventResetMode.AutoReset);

        private void ResponseReceived()
        {
            // Response handlers call this only for the reply type they expect. Outside
            // qualification mode only the model is told, and the wait handle stays as it is.
            this.communicationModel.AwaitedReponseReceived();
            if (this.QualificationIsRunning)
            {
                qualificationFuncRunning.Set();
            }
        }

        #region Write to view + output data from module

        internal void NmeaRxOutput(String output)
        {
            // This is the only output path here that checks OutputEnabled; apart from
            // ResponseSetPowerMode, the response handlers write to ConfigurationRxOutput directly.
            if (OutputEnabled)
            {
                this.configView.ConfigurationRxOutput(output);
            }
        }

        /// <summary>
        /// Called in case of timeout of awaited module response
        /// </summary>
        private void ResponseTimeout()
        {
            // Timeouts also go through ResponseReceived, so in qualification mode a missing reply
            // still releases the next module once the wait time given at sending has passed.
            configView.ConfigurationStatusOutput("Request timeout.");
            ResponseReceived();
        }


        #endregion Write to view + output data from module

        private void CopySelectionToClipboard(object sender, EventArgs e)
        {
            // Copies whatever text the view reports as selected, stored as string data.
            String selectedConfigurationOutput = this.configView.GetSelectedConfigurationOutput();
            System.Windows.Forms.Clipboard.SetData(System.Windows.Forms.DataFormats.StringFormat, selectedConfigurationOutput);
        }

        #region QUALIFICATION RELATED


        /// <summary>
        /// Module numbers 1 to 8 bound the selection list, the channel loops and the range check in
        /// SwitchChannel.
        /// </summary>
        private const Int32 MinModuleNumber = 1;
        private const Int32 MaxModuleNumber = 8;

        /// <summary>
        /// Holds "All", a module number as text, or the initial "0"; RunCommandThread reads it to
        /// decide which channels a command runs on.
        /// </summary>
        private String selectedModule;

        /* Setting the module ro a defined my GPIO is a workaround to guarantee a defined module hardware state depending on the start-up mode of the qualification tool */

        #region Power232 switches off module (put off) and configures module at 4800 baud

        /// <summary>
        /// Power off module and reconfigure at 4800 (prpcessing in thread)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PowerOnOff(object sender, EventArgs e)
        {
            this.PowerOnOffFunc();
        }

        /// <summary>
        /// Power off module and reconfigure at 4800 //processing in thread
        /// </summary>
        private void PowerOnOffFunc()
        {
            // In qualification mode with pin access, PowerOnOffResponse is registered with a 2000
            // ms wait before RTS is toggled, so the reply or timeout releases the wait handle.
            // Otherwise the shutdown is sent as a protocol command.
            if ((this.QualificationIsRunning) && (this.pinInterface != null))
            {
                this.communicationModel.WaitForReponse(this.PowerOnOffResponse, 2000);
                if (this.QualificationIsRunning)
                {
                    this.pinInterface.PinToggleRts();
                    Thread.Sleep(10); /* wait for hardware state change (otherwise processes can continue (in cold start mode when module reconfigures to 4800 baud) */
                }
                else
                {
                    this.pinInterface.PinOnOffToggle();
                }
            }
            else
            {
                this.PowerOnOffCmdOnlyFunc();
            }
        }

        /// <summary>
        /// Power off module and reconfigure at 4800 baud
        /// If qualification tool is used to control power hardware is used which sets dtr line
        /// </summary>
        private void PowerOnOffCmdOnlyFunc()
        {
            // Both strings start empty, so with an unsupported protocol nothing is sent and the
            // output is the failure text in either output mode.
            String sentCmd = "";
            String output = "";

            bool cmdSent = false;

            switch (this.communicationModel.UsedProtocol)
            {
                case CommunicationModel.Protocol.NMEA:
                    sentCmd = Psrf117.CreateNewPsrf117Command();
                    // The reply gets 4000 ms; PowerOnOffResponse handles both the reply and the
                    // timeout.
                    cmdSent = this.communicationModel.SendNmeaSentence(sentCmd, this.PowerOnOffResponse, 4000);
                    break;
                case CommunicationModel.Protocol.OSP:
                    sentCmd = MID205Shutdown.CreateNewMID205Command();
                    cmdSent = this.communicationModel.SendOSPSentence(sentCmd, this.PowerOnOffResponse, 4000);
                    break;
                default:
                    break;
            }

            if (this.InterpreteOutputData)
            {
                // Interpreted output shows a sentence; raw output shows the exact command string,
                // or the failure text if sending failed.
                output = cmdSent ? "Shut down module" : "Could not shut down module";
            }
            else
            {
                output = cmdSent ? sentCmd : "Could not shut down module";
            }
            this.configView.ConfigurationTxOutput(output);

        }

        private void PowerOnOffResponse(object sender, ResponseReceivedEventArgs e)
        {
            String output = "";
            // Undefined marks that no PSRF150 reply was parsed. The NMEA branch prints only when
            // the parsed OkToSend holds another value, while ResponseReceived is already called
            // for any PSRF150.
            Psrf150.PSRF150_OkToSend okToSend = Psrf150.PSRF150_OkToSend.Undefined;



            // On timeout, ResponseTimeout prints a status line and releases the wait handle.
            if (!e.ReponseReceivedSuccess)
            {
                this.ResponseTimeout();
            }
            else if ((this.communicationModel.UsedProtocol == CommunicationModel.Protocol.NMEA) && (e.NmeaMessage != null))
            {
                // Any other NMEA sentence is ignored: no output, and ResponseReceived is not
                // called.
                if ("PSRF150" == e.NmeaMessage.MessageType)
                {
                    okToSend = ((Psrf150)e.NmeaMessage).OkToSend;
                    this.ResponseReceived();
                }

                /*This is received in response to PSRF117 (reset CPU) if module has the know state NMEA 4800 baud and is in OK to send state (PSRF150 1)) */
                if (Psrf150.PSRF150_OkToSend.Undefined != okToSend)
                {
                    if (this.InterpreteOutputData)
                    {
                        output = e.NmeaMessage.ToString();
                    }
                    else
                    {
                        output = e.NmeaMessage.GetCommandString();
                    }
                }
            }
            else if ((this.communicationModel.UsedProtocol == CommunicationModel.Protocol.OSP) && (e.OspMessage != null))
            {
                /*This is received in response to OSP Message 18 (shut down CPU) if OSP Protocol is active and module is in OK to send state (OSP Mid18 1)) */
                if (18 == e.OspMessage.Mid)
                {
                    // Mid 18 is the only OSP reply accepted here, and the cast expects the model
                    // to deliver it as MID18OkToSend. Unlike the NMEA branch, output is printed
                    // whatever the OkToSend value.
                    okToSend = ((MID18OkToSend)e.OspMessage).OkToSend;
                    this.ResponseReceived();

                    if (this.InterpreteOutputData)
                    {
                        output = e.OspMessage.ToString();
                    }
                    else
                    {
                        output = e.OspMessage.GetCommandString();
                    }
                }
            }

            // Empty output means no accepted reply arrived, so nothing is written.
            if (0 < output.Length)
            {
                this.configView.ConfigurationRxOutput(output);
            }
        }





        #endregion Power232 switches off module (put off) and configures module at 4800 baud
        #region Reset module

        /// <summary>
        /// Execute current selected reset command if module is off
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Reset(object sender, EventArgs e)
        {
            // The text must equal one of supportedResetModes. Any other text keeps UNKNOWN, which
            // ResetFunc passes unchanged to the command builders.
            string mode = this.configView.ResetMode;
            CommunicationModel.ResetMode resetMode = CommunicationModel.ResetMode.UNKNOWN;
            switch (mode)
            {

                case "Pin Reset":
                    resetMode = CommunicationModel.ResetMode.PIN_RESET;
                    break;

                case "Hot Start":
                    resetMode = CommunicationModel.ResetMode.HOT_START;
                    break;

                case "Warm Start":
                    resetMode = CommunicationModel.ResetMode.WARM_START;
                    break;

                case "Cold Start":
                    resetMode = CommunicationModel.ResetMode.COLD_START;
                    break;

                case "Factory Reset":
                    resetMode = CommunicationModel.ResetMode.FACTORY_RESET;
                    break;
            }

            this.ResetFunc(resetMode);
        }

        private void ResetFunc(CommunicationModel.ResetMode resetMode)
        {
            String output = "";

            bool cmdSent = false;
            String sentCmd = "";

            // The hardware pin reset happens only in qualification mode. A PIN_RESET outside it
            // falls to the protocol branch and goes to the command builders like any other mode.
            if ((CommunicationModel.ResetMode.PIN_RESET == resetMode) && (this.QualificationIsRunning))
            {
                if (this.pinInterface != null)
                {
                    // PowerOnOffResponse is registered for 5000 ms before DTR is pulsed. A reply
                    // arriving after the reset, or the timeout, then releases the wait handle that
                    // SetQualificationSelectedModule blocks on.
                    this.communicationModel.WaitForReponse(this.PowerOnOffResponse, 5000);
                    output = "Reset module";
                    sentCmd = "Pin reset";
                    // cmdSent reflects only whether DTR could be raised; lowering it is not
                    // checked. Without a pin interface nothing happens, and cmdSent and sentCmd
                    // keep their defaults.
                    cmdSent = this.pinInterface.PinSetDtr(true);      /*RESET*/
                    Thread.Sleep(10);               /*wait for hardware state*/
                    this.pinInterface.PinSetDtr(false);     /*NO RESET*/
                    Thread.Sleep(10);               /*wait fahradware state change*/
                }


            }

            else
            {
                switch (this.communicationModel.UsedProtocol)
                {
                    case CommunicationModel.Protocol.NMEA:
                        sentCmd = PSRF101.CreateNewPsrf101Command(resetMode);
                        cmdSent = this.communicationModel.SendNmeaSentence(sentCmd, this.PowerOnOffResponse, 4000);                        
                        break;
                    case CommunicationModel.Protocol.OSP:
                        sentCmd = MID128InitDataSourceReq.CreateMID128InitDataSourceReq(resetMode);
                        cmdSent = this.communicationModel.SendOSPSentence(sentCmd, this.PowerOnOffResponse, 4000);
                        break;
                    default:
                        break;
                }
            }

            // Every earlier output value is replaced here. Example: raw output after a pin reset
            // prints "Pin reset". When nothing was built, raw output is the empty sentCmd, which
            // the length check below suppresses, while interpreted output reports "Command could
            // not be sent".
            if (this.InterpreteOutputData)
            {
                output = cmdSent ? "Reset module" : "Command could not be sent";
            }
            else
            {
                output = sentCmd;
            }

            if (output.Length > 0)
            {
                this.configView.ConfigurationTxOutput(output);
            }
        }



        #endregion

        #region Module power settings (power mode and update periodically)

        /// <summary>
        /// Initiate module power mode view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenPowerMode(object sender, EventArgs e)
        {
            // The dialog opens only while OSP is the used protocol; in NMEA mode an error is shown
            // instead.
            if (CommunicationModel.Protocol.OSP == this.communicationModel.UsedProtocol)
            {
                this.powerModeView.EnableView(true);
            }
            else
            {
                this.configView.ShowError("Not supported in NMEA mode. Switch to OSP.");
            }

        }

        /// <summary>
        /// Read power mode settings from power mode view and send to module
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetPowerMode(object sender, EventArgs e)
        {
            this.RunFunction(this.SetPowerModeFunc);
        }

        /// <summary>
        /// Read power mode settings from power mode view and send to module
        /// </summary>
        private void SetPowerModeFunc()
        {
            // The mode and parameter array come straight from the dialog and are turned into one
            // MID218 command string.
            MID218PowerModes.POWER_MODES mode = this.powerModeView.SelectedPowerMode;
            int[] parameters = this.powerModeView.Parameters;
            String cmd = MID218PowerModes.CreateMID218PowerMode(mode, parameters);
            String output = null;
            if (this.InterpreteOutputData)
            {
                output = "Set power mode " + Enum.GetName(typeof(MID218PowerModes.POWER_MODES), mode);
            }
            else
            {
                output = cmd;
            }
            // The Tx line is written before sending, whatever the send result.
            this.configView.ConfigurationTxOutput(output);
            // A 500 ms reply window. Only a Mid 90 reply hides the dialog, so after a timeout it
            // stays open.
            this.communicationModel.SendOSPSentence(cmd, this.ResponseSetPowerMode, 500);
        }

        private void ResponseSetPowerMode(object sender, ResponseReceivedEventArgs e)
        {
            if (!e.ReponseReceivedSuccess)
            {
                this.ResponseTimeout();
            }
            else if ((e.OspMessage != null) && (90 == e.OspMessage.Mid))
            {
                // Only Mid 90 counts as the reply; other OSP messages neither release the wait
                // handle nor close the dialog.
                this.ResponseReceived();

                MID90PowerModesResp mid90PowerModesResp = (MID90PowerModesResp)e.OspMessage;
                this.powerModeView.EnableView(false);

                if (this.InterpreteOutputData)
                {
                    // Goes through NmeaRxOutput, so this reply is not shown while output is
                    // disabled.
                    this.NmeaRxOutput(mid90PowerModesResp.ToString());
                }
                else
                {
                    this.NmeaRxOutput(mid90PowerModesResp.GetCommandString());
                }
            }
        }



        /// <summary>
        /// Enables/ disables controls in power mode view depending on selected power mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectPowerMode(object sender, EventArgs e)
        {
            MID218PowerModes.POWER_MODES mode = this.powerModeView.SelectedPowerMode;
            // The mode read from the dialog is written back unchanged unless it is UNKNOWN; any
            // effect comes from the dialog's setter.
            if (MID218PowerModes.POWER_MODES.UNKNOWN != mode)
            {
                this.powerModeView.SelectedPowerMode = mode;
            }
        }



        #endregion



        #region ACCESS SW VERSION


        private void RequestSWVersion()
        {
            // Stays false for a protocol other than NMEA or OSP, in which case the failure line is
            // printed.
            bool swVersionRequestSent = false;

            switch (this.communicationModel.UsedProtocol)
            {
                case CommunicationModel.Protocol.NMEA:
                    String psrf125Cmd = PSRF125.CreateNewPsrf125Command();
                    // Both requests get 2000 ms. ResponseSWVersion accepts PSRF195 for NMEA and
                    // Mid 6 for OSP.
                    swVersionRequestSent = this.communicationModel.SendNmeaSentence(psrf125Cmd, this.ResponseSWVersion, 2000);
                    break;
                case CommunicationModel.Protocol.OSP:
                    String mid132Cmd = MID132SwVerReq.CreateMID132SwVerReqCommand();
                    swVersionRequestSent = this.communicationModel.SendOSPSentence(mid132Cmd, this.ResponseSWVersion, 2000);
                    break;
                default:
                    break;
            }

            if (swVersionRequestSent)
            {
                this.configView.ConfigurationTxOutput("<< SW version requested <<");
            }
            else
            {
                this.configView.ConfigurationTxOutput("<< SW version could not be requested <<");
            }
        }

        private void ResponseSWVersion(object sender, ResponseReceivedEventArgs e)
        {
            // An empty string marks that no accepted reply arrived; only a non-empty version is
            // printed.
            string swVersion = String.Empty;
            if (!e.ReponseReceivedSuccess)
            {
                this.ResponseTimeout();
            }
            else if ((this.communicationModel.UsedProtocol == CommunicationModel.Protocol.NMEA) && (e.NmeaMessage != null))
            {
                if ("PSRF195" == e.NmeaMessage.MessageType)
                {
                    swVersion = ((Psrf195)e.NmeaMessage).VersionString;
                    this.ResponseReceived();
                }
            }
            else if ((this.communicationModel.UsedProtocol == CommunicationModel.Protocol.OSP) && (e.OspMessage != null))
            {
                if (6 == e.OspMessage.Mid)
                {
                    swVersion = ((MID6SwVerResp)e.OspMessage).SiRFSoftwareVersionString;
                    this.ResponseReceived();
                }
            }

            if (0 < swVersion.Length)
            {
                this.configView.ConfigurationRxOutput("<< SW Version: " + swVersion);
            }
        }

        #endregion

        #region CHANGE COMMUNCATION PARAMETERS (OSP CHNL REQUEST, BAUDRATE)

        /// <summary>
        /// Sets module communication baudrate (run in thread), only if qualification tool is not running
        /// </summary>
        private void SetModuleCommunication(object sender, EventArgs e)
        {
            this.RunFunction(this.SetModuleCommunicationFunc);
        }

        /// <summary>
        /// Sets module communication baudrate (run in thread), only if qualification tool is not running
        /// </summary>
        private void SetModuleCommunicationFunc()
        {
            // The view value is turned into text for comparison with the model's supported list;
            // an unsupported value sends nothing.
            String newBaudRate = this.configView.SelectedModuleConfigurationBaudRate.ToString();

            String sentCmd = "";
            String output = "";
            bool cmdSent = false;

            // For an unsupported rate cmdSent stays false: interpreted output reports failure, and
            // raw output writes the empty sentCmd.
            if (this.communicationModel.SupportedBaudrates.Contains(newBaudRate))
            {
                switch (this.communicationModel.UsedProtocol)
                {
                    case CommunicationModel.Protocol.NMEA:
                        // The NMEA change awaits no reply, so the local port keeps its old rate
                        // and must be changed by hand, as the status line says.
                        sentCmd = Psrf100.CreateNewPsrf100Command(Psrf100.PSRF100Protocol.NMEA, newBaudRate);
                        cmdSent = this.communicationModel.SendNmeaSentence(sentCmd);
                        qualificationFuncRunning.Set(); // no response awaited: the next module may go on
                        this.configView.ConfigurationStatusOutput("Baud rate of com port can not be changed automatically. Please change it manually");
                        break;
                    case CommunicationModel.Protocol.OSP:
                    // Any protocol other than NMEA, not only OSP, gets the MID134 request. The
                    // local port is switched only when SetModuleCommunicationResponse sees the
                    // module accept it.
                    default:
                        sentCmd = MID134SerialPortParams.CreateNewMID134SerialPortParams(newBaudRate);
                        cmdSent = this.communicationModel.SendOSPSentence(sentCmd, this.SetModuleCommunicationResponse, 3000);
                        this.configView.ConfigurationStatusOutput("Baud rate of com port will be changed automatically once request was successfull");
                        break;
                }
            }

            if (this.InterpreteOutputData)
            {
                output = cmdSent ? "Send command to set baudrate to " + newBaudRate : "Could not send command";
            }
            else
            {
                output = sentCmd;
            }
            this.configView.ConfigurationTxOutput(output);
        }

        private void SetModuleCommunicationResponse(object sender, ResponseReceivedEventArgs e)
        {
            if (!e.ReponseReceivedSuccess)
            {
                this.ResponseTimeout();
            }
            else
            {
                if ((this.communicationModel.UsedProtocol == CommunicationModel.Protocol.OSP) && (e.OspMessage != null))
                {
                    if (11 == e.OspMessage.Mid)
                    {
                        // Mid 11 is treated as success and Mid 12 as refusal, in both cases only
                        // when the first data byte is 134. Other replies produce no output and do
                        // not call ResponseReceived.
                        if (e.OspMessage.Data[0] == 134)
                        {
                            this.ResponseReceived();
                            if (this.InterpreteOutputData)
                            {
                                this.configView.ConfigurationRxOutput("Baudrate of module was set successfully");
                            }
                            else
                            {
                                this.configView.ConfigurationRxOutput(e.OspMessage.GetCommandString());
                            }

                            int baudItem;
                            // The baud rate is read from the view again at reply time, not taken
                            // from the sent command, so a selection changed in between is what the
                            // port takes. A non-numeric selection leaves the port unchanged.
                            if (int.TryParse(this.configView.SelectedModuleConfigurationBaudRate.ToString(), out baudItem))
                            {
                                this.communicationModel.Baudrate = baudItem;
                                this.configView.ConfigurationStatusOutput("Baudrate of com port was changed to " + baudItem.ToString());
                            }
                            else
                            {
                                this.configView.ConfigurationStatusOutput("Baudrate of com port could not be changed. Please change the baudrate manually and close and open the connection");
                            }
                        }
                    }
                    else if (12 == e.OspMessage.Mid)
                    {
                        if (e.OspMessage.Data[0] == 134)
                        {
                            this.ResponseReceived();
                            if (this.InterpreteOutputData)
                            {
                                this.configView.ConfigurationRxOutput("Baudrate could not be set");
                            }
                            else
                            {
                                this.configView.ConfigurationRxOutput(e.OspMessage.GetCommandString());
                            }
                        }
                    }
                }
            }
        }



        #endregion

        #region CONTROL MSG FREQUENCY RELATED

        /// <summary>
        /// Send message to set message frequency
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetMessageFrequency(object sender, EventArgs e)
        {
            // NaN means no command is sent. It stays NaN when 1 Hz is chosen while already at 1
            // Hz, and for any frequency other than 1, 5 or 10.
            PSRF103.ControlMode controlMode = PSRF103.ControlMode.NaN;
            int selectedFrequency = this.configView.SelectedFrequencyMessage;

            // Going down to 1 Hz turns off whichever higher rate is current. Example: current 5
            // and selected 1 gives Turn5HzPOff; current 1 and selected 5 gives Turn5HzOn. Going
            // from 5 to 10 sends only Turn10HzOn.
            if (1 == selectedFrequency) /* 1 Hz */
            {
                if (5 == currentMessageFrequency)
                {
                    controlMode = PSRF103.ControlMode.Turn5HzPOff;
                }
                else if (10 == currentMessageFrequency)
                {
                    controlMode = PSRF103.ControlMode.Turn10HzOff;
                }
            }
            else if (5 == selectedFrequency)
            {
                controlMode = PSRF103.ControlMode.Turn5HzOn;
            }

            else if (10 == selectedFrequency)
            {
                controlMode = PSRF103.ControlMode.Turn10HzOn;
            }

            bool cmdSent = false;

            String sentCmd = "";
            String output = "";

            switch (this.communicationModel.UsedProtocol)
            {
                case CommunicationModel.Protocol.NMEA:
                    if (PSRF103.ControlMode.NaN != controlMode)
                    {
                        // NMEA uses a PSRF103 command with the GGA type and a last argument of 0;
                        // no reply is awaited.
                        sentCmd = PSRF103.CreateNewPsrf103Command(PSRF103.ControlMessageType.GGA, controlMode, 0);
                        cmdSent = this.communicationModel.SendNmeaSentence(sentCmd);
                    }
                    break;
                case CommunicationModel.Protocol.OSP:
                    if (PSRF103.ControlMode.NaN != controlMode)
                    {
                        // OSP builds MID136 from the same control mode, also without awaiting a
                        // reply.
                        sentCmd = MID136ModeControlReq.CreateMID136ModeControlReq(controlMode);
                        cmdSent = this.communicationModel.SendOSPSentence(sentCmd);
                    }
                    break;
                default:
                    break;
            }

            if (cmdSent)
            {
                // The stored frequency follows a successful send, not a module reply, and becomes
                // the baseline for the next call. After a failed send it keeps the old value.
                currentMessageFrequency = selectedFrequency;
            }

            if (this.InterpreteOutputData)
            {
                output = cmdSent ? "Set message frequency to " + selectedFrequency.ToString() + "Hz" : "Could not sent command";
            }
            else
            {
                output = sentCmd;
            }
            this.configView.ConfigurationTxOutput(output);
        }




        #endregion CONTROL MSG FREQUENCY RELATED

        #region ENABE/DISABLE MSG TYPES

        /// <summary>
        /// Send message to enable /disable message type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetMessageType(object sender, EventArgs e)
        {
            this.RunFunction(this.SetMessageTypeFunc);
        }

        /// <summary>
        /// Send message to enable /disable message type
        /// </summary>
        private void SetMessageTypeFunc()
        {
            /*execute only in NMEA mode */
            if (CommunicationModel.Protocol.NMEA == this.communicationModel.UsedProtocol)
            {
                // The last toggled entry in the view names the message type and its new state;
                // checked becomes 1, unchecked 0.
                String messageType = this.configView.LastSelectedMessageTypeName;
                int controlMessageState = this.configView.LastSelectedMessageTypeStatus ? 1 : 0;

                PSRF103.ControlMessageType cType;
                try
                {
                    // The name must match a PSRF103.ControlMessageType member. Otherwise
                    // Enum.Parse throws, and the catch maps the result to NaN, which sends
                    // nothing.
                    cType = (PSRF103.ControlMessageType)Enum.Parse(typeof(PSRF103.ControlMessageType), messageType);
                }
                catch
                {
                    cType = PSRF103.ControlMessageType.NaN;
                }

                bool cmdSent = false;

                String sentCmd = "";
                String output = "";

                if (PSRF103.ControlMessageType.NaN != cType)
                {
                    // The 1 or 0 state is passed as the last argument of a SetRate command; no
                    // reply is awaited.
                    sentCmd = PSRF103.CreateNewPsrf103Command(cType, PSRF103.ControlMode.SetRate, controlMessageState);
                    cmdSent = this.communicationModel.SendNmeaSentence(sentCmd);
                }

                if (this.InterpreteOutputData)
                {
                    output = cmdSent ? "Set message type " + messageType + " to " + controlMessageState.ToString() : "Could not sent command";
                }
                else
                {
                    output = sentCmd;
                }

                this.configView.ConfigurationTxOutput(output);
            }

            // Set even in OSP mode and even when nothing was sent, because no reply will release
            // the handle; RunCommandThread's next WaitOne can then pass.
            qualificationFuncRunning.Set(); // no response awaited: the next module may go on
        }




        #endregion ENABE/DISABLE MSG TYPES
        #endregion QUALIFICATION RELATED

        /* output (rx,tx in module configuraion ui) */


        #region Control Output to configuration view
        public bool OutputEnabled { get; private set; }


        public bool InterpreteOutputData { get; private set; }

        /// <summary>
        /// Enable/disable output in OutputView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToggleOutput(object sender, EventArgs e)
        {
            // Flips the flag and mirrors it to the view; Tx and status lines are written
            // regardless of it.
            this.OutputEnabled = !this.OutputEnabled;
            this.configView.EnableConfigurationOutput(this.OutputEnabled);
        }

        /// <summary>
        /// Enable/disable output in OutputView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToggleInterpreteOutput(object sender, EventArgs e)
        {
            // Read each time an output line is built: true gives readable text, false gives raw
            // command strings. Lines already written do not change.
            this.InterpreteOutputData = !this.InterpreteOutputData;
            this.configView.EnableConfigurationInterpreteOutput(this.InterpreteOutputData);
        }
        #endregion Control Output to configuration view

        #region CREATE MESSAGE AND WRITE IT TO MODULE

        #region Get selected command from view and send it to module

        /// <summary>
        /// Send custom cmd related event function
        /// </summary>
        private void SendSelectedCustomMessage(object sender, EventArgs e)
        {
            this.RunFunction(this.SendSelectedCustomMessageFunc);
        }

        private void SendSelectedCustomMessageFunc()
        {
            // The name chosen in the view is looked up in the map for the active protocol;
            // Dictionary's indexer throws KeyNotFoundException for a name that is not a key.
            String commandName = this.configView.SelectedCustomCommandName;
            String sentCmd = String.Empty;
            bool cmdSent = false;
            switch (this.communicationModel.UsedProtocol)
            {
                case CommunicationModel.Protocol.NMEA:
                    sentCmd = this.nmeaCommandMap[commandName];
                    // A 4000 ms reply window for both protocols, handled by
                    // SendCustomCommandResponse.
                    cmdSent = this.communicationModel.SendNmeaSentence(sentCmd, this.SendCustomCommandResponse, 4000);
                    break;
                case CommunicationModel.Protocol.OSP:
                    sentCmd = this.ospCommandMap[commandName];
                    cmdSent = this.communicationModel.SendOSPSentence(sentCmd, this.SendCustomCommandResponse, 4000);
                    break;
                default:
                    break;
            }

            // Interpreted output has the form name:command followed by sent or not sent; raw
            // output shows only the command string.
            if (this.InterpreteOutputData)
            {
                this.configView.ConfigurationTxOutput(commandName + ":" + sentCmd + (cmdSent ? " sent" : " not sent"));
            }
            else
            {
                this.configView.ConfigurationTxOutput(sentCmd);
            }
        }

        private void SendCustomCommandResponse(object sender, ResponseReceivedEventArgs e)
        {
            String output = "";
            if (!e.ReponseReceivedSuccess)
            {
                this.ResponseTimeout();
            }
            else if ((CommunicationModel.Protocol.NMEA == this.communicationModel.UsedProtocol) && ((e.NmeaMessage != null)))
            {
                // For NMEA, any received sentence counts as the reply and releases the wait
                // handle, whatever its type.
                this.ResponseReceived();
                if (this.InterpreteOutputData)
                {
                    output = e.NmeaMessage.ToString();
                }
                else
                {
                    output = e.NmeaMessage.GetCommandString();
                }
            }
            else if ((CommunicationModel.Protocol.OSP == this.communicationModel.UsedProtocol) && ((e.OspMessage != null)))
            {
                // For OSP, only Mid 11 and Mid 12 count and both are printed the same way; any
                // other OSP message is ignored.
                if (11 == e.OspMessage.Mid)
                {
                    this.ResponseReceived();
                    if (this.InterpreteOutputData)
                    {
                        output = e.OspMessage.ToString();
                    }
                    else
                    {
                        output = e.OspMessage.GetCommandString();
                    }
                }
                else if (12 == e.OspMessage.Mid)
                {
                    this.ResponseReceived();
                    if (this.InterpreteOutputData)
                    {
                        output = e.OspMessage.ToString();
                    }
                    else
                    {
                        output = e.OspMessage.GetCommandString();
                    }
                }
            }
            if (0 < output.Length)
            {
                this.configView.ConfigurationRxOutput(output);
            }
        }






        #endregion

        #region Execute commands as extra thread or break if AcX-qualification is running

        /// <summary>
        /// Run function as extra thread or break if AcX-qualification is running
        /// Reason for breaking: If AcX is running and automatically sends reset or PSRF103 message and if module is configuredvto NMEA11 then module will sent an ACK message.
        /// If not canceled processing of normal AcX NMEA messages will be disturbed.
        /// </summary>
        /// <param name="action"></param>
        private void RunFunction(Action action)
        {
            // Outside qualification mode the action runs at once on the calling thread. In
            // qualification mode it runs on a background thread, so the caller returns while the
            // action is repeated per module.
            if (!this.QualificationIsRunning)
            {
                action();
            }
            else
            {
                // As a background thread it does not keep the process alive at exit; it runs at
                // above-normal priority.
                Thread commandExecuteThread = new Thread(this.RunCommandThread);
                commandExecuteThread.Name = "QualiThread";
                commandExecuteThread.IsBackground = true;
                commandExecuteThread.Priority = ThreadPriority.AboveNormal;
                commandExecuteThread.Start(action);
            }
        }

        /// <summary>
        /// Called if AcX-Qualification is running to execute command in thread for each qualified module
        /// </summary>
        /// <param name="param"></param>
        private void RunCommandThread(Object param)
        {
            // View input stays disabled for the whole run and is re-enabled only after a final
            // 1000 ms pause.
            this.configView.EnableInput(false, this.communicationModel.UsedProtocol);
            Action action = (Action)param;
            if (this.selectedModule.Equals("All"))
            {
                // For "All", the action runs eight rounds, on channels 1 to 8. Each round first
                // waits for the handle, which the previous action releases through its reply, its
                // timeout or an explicit Set.
                for (int i = MinModuleNumber; i <= MaxModuleNumber; i++)
                {
                    qualificationFuncRunning.WaitOne();
                    this.SwitchChannel(i);
                    // Buffers are emptied after switching, so data received earlier is discarded
                    // before the action runs on the new channel.
                    this.communicationModel.EmptyBuffers();
                    action();
                }
            }
            else
            {
                int moduleNumber;
                // A single number runs the action once on that channel. "0" also parses and
                // reaches SwitchChannel, which rejects it, but the action still runs.
                if (int.TryParse(this.selectedModule, out moduleNumber))
                {
                    qualificationFuncRunning.WaitOne();
                    this.SwitchChannel(moduleNumber);
                    this.communicationModel.EmptyBuffers();
                    action();
                }
                else
                {
                    this.configView.ShowError("Invalid module number selected! Selected module: " + this.selectedModule);
                }
            }
            Thread.Sleep(1000);
            this.configView.EnableInput(true, this.communicationModel.UsedProtocol);
        }



        #endregion  Execute commands as extra thread or break if AcX-qualification is running

        #region Qualification: switch channel/module to send command
        /// <summary>
        /// Sets selected qualification module in Qualification part (not used in Standard tool mode) of test software
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetQualificationSelectedModule(object sender, EventArgs e)
        {

            // Starts at 1, so choosing "All" switches the multiplexer to module 1.
            int moduleNumber = 1;

            String item = this.configView.QualificationSelectedModule;


            // Pin reset comes first; in qualification mode with pin access it registers a reply
            // wait. WaitOne then blocks the calling thread until the handle is signalled, either
            // by a signal left from earlier or by the reset reply or its timeout.
            this.ResetFunc(CommunicationModel.ResetMode.PIN_RESET);
            qualificationFuncRunning.WaitOne();

            if ("All" != item)
            {
                if (!int.TryParse(item, out moduleNumber))
                {
                    this.configView.ShowError("Invalid module number selected! Selected module: " + item);
                    return;
                }
                // For a single module, the other seven are shut down on a background thread, so
                // this handler returns at once.
                Thread WorkaroundThread = new Thread(this.WorkaroundThread);
                WorkaroundThread.Name = "workaroundThread";
                WorkaroundThread.IsBackground = true;
                WorkaroundThread.Priority = ThreadPriority.AboveNormal;
                WorkaroundThread.Start(moduleNumber);

            }
            else
            {
                this.SwitchChannel(moduleNumber);
                // "All" is stored right after the channel switch; a single module number is stored
                // by WorkaroundThread when it finishes.
                this.selectedModule = item;
            }


        }

        /// <summary>
        /// Setting the module ro a defined my GPIO is a workaround to guarantee a defined module hardware state depending on the start-up mode of the qualification tool
        /// </summary>
        /// <param name="parameter"></param>
        private void WorkaroundThread(Object parameter)
        {
            // Example for module 3: modules 1, 2 and 4 to 8 each get a shutdown command, seven in
            // total, and each starts only after the previous reply or timeout has released the
            // handle.
            this.configView.EnableInput(false, this.communicationModel.UsedProtocol);

            int moduleNumber = (int)parameter;
            for (int i = MinModuleNumber; i <= MaxModuleNumber; i++)
            {
                if (i != moduleNumber)
                {
                    qualificationFuncRunning.WaitOne();
                    this.SwitchChannel(i);
                    this.communicationModel.EmptyBuffers();
                    this.PowerOnOffCmdOnlyFunc();
                }
            }

            // Waits for the last shutdown's reply or timeout, then sets the handle again at once
            // so the next command is not blocked.
            qualificationFuncRunning.WaitOne();
            qualificationFuncRunning.Set();
            this.SwitchChannel(moduleNumber);
            this.selectedModule = moduleNumber.ToString();
            this.configView.EnableInput(true, this.communicationModel.UsedProtocol);

        }




        /// <summary>
        /// Sets multiplexer channel related to selected module
        /// </summary>
        /// <param name="moduleNumber">1 to 8</param>
        private void SwitchChannel(int moduleNumber)
        {
            // Numbers outside 1 to 8, such as the 0 from the initial selectedModule, only show an
            // error.
            if ((MinModuleNumber <= moduleNumber) && (moduleNumber <= MaxModuleNumber))
            {
                /* signal path: MUX CH_A0 -> CBUS0 : Offset ... CH_B0 -> CBUS4: Offset + 4, CH.. B1, C1, D1  -> CBUS 5,6,7  */
                byte pinState = (byte)(MaxModuleNumber + moduleNumber - 1);

                // pinState is 8 + moduleNumber - 1, for example 8 for module 1 and 15 for module
                // 8, and is passed with 0xff to PinCbusBitBangControl. Without a pin interface
                // nothing is switched or reported.
                if (this.pinInterface != null)
                {
                    bool portCbusChangeSuccess = this.pinInterface.PinCbusBitBangControl(0xff, pinState);
                    if (portCbusChangeSuccess)
                    {
                        // On success the view's module selection is updated to match, and a 10 ms
                        // pause follows before the caller continues.
                        configView.QualificationSelectedModule = moduleNumber.ToString();
                        this.configView.ConfigurationStatusOutput("Multiplexer switched module " + moduleNumber.ToString() + " to channel: " + pinState.ToString());
                        Thread.Sleep(10);
                    }
                    else
                    {
                        this.configView.ConfigurationStatusOutput("Could not switch to module " + moduleNumber.ToString());
                    }


                }                
            }
            else
            {
                this.configView.ShowError("Invalid module number for multiplexer selected");
            }
        }

        #endregion Qualification: switch channel/module



        #endregion CREATE MESSAGE AND WRITE IT TO MODULE

        #region IDisposable Support
        /// <summary>
        /// Makes every Dispose call after the first do nothing.
        /// </summary>
        private bool disposedValue = false; // To detect redundant calls

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    try
                    {
                        // The handle is static, so closing it affects every instance; the catch
                        // swallows the exception raised when an earlier Dispose has already set it
                        // to null.
                        qualificationFuncRunning.Close();
                        qualificationFuncRunning = null;
                    }
                    catch
                    {

                    }
                    if (this.powerModeView != null)
                    {
                        this.powerModeView.EnableView(false);
                    }
                    this.communicationModel.UsedProtocolChanged -= this.UsedProtocolChanged;
                    this.communicationModel.CommunicationOpenChanged -= this.CommunicationOpenChanged;
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }

        #endregion

        //------------------------------------------------------------------
        // member variables - none are serializable
        //
        private readonly IConfigurationView configView;
        private readonly INavigationModel navigationModel;
        private readonly ICommunicationModel communicationModel;
        private readonly IPinControl pinInterface;
        private readonly IPowerModesView powerModeView;
        /// <summary>
        /// Holds the parser from the latest read, which after construction is the OSP read.
        /// </summary>
        private XMLParser xmlParser;
        /// <summary>
        /// Null when the command file could not be read for that protocol.
        /// </summary>
        private Dictionary<String, String> nmeaCommandMap;
        private Dictionary<String, String> ospCommandMap;

        /// <summary>
        /// Assigned once through out parameters in the constructor; if reading failed it is null,
        /// and UpdateCustomCommands passes that null to the view.
        /// </summary>
        private readonly string[] nmeaCommandNames;

        private readonly string[] ospCommandNames;

        /// <summary>
        /// True for the duration of ConfigureThyone, so overlapping runs are rejected.
        /// </summary>
        private bool thyoneConfigRunning;
        private bool showThyoneConfig;

        /// <summary>
        /// Last frequency in Hz sent successfully by SetMessageFrequency: 1, 5 or 10.
        /// </summary>
        private int currentMessageFrequency;

        /// <summary>
        /// The setter is public. Changing the value later switches RunFunction, ResponseReceived
        /// and the reset and power paths between direct execution and the per-module qualification
        /// flow, while the reset-mode list chosen at construction stays as it was.
        /// </summary>
        public bool QualificationIsRunning { get; set; }
    }


}
