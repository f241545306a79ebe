/*
 * Main window of a serial-port GNSS module tool, acting as a passive view for IConfigurationView
 * and IMainView: properties expose what the controls hold, and user actions become events that
 * other code handles. Most handlers raise their event through EventHelper.InvokeEventsInThread,
 * while the power-mode button and Ctrl+C in the log invoke theirs directly on the UI thread. Other
 * code pushes state back through methods that enable controls per protocol, fill combo boxes, set
 * status-bar text and append timestamped RX, TX and status lines to one shared log list box. No
 * tab page is in the tab control at start, so each Add...View call makes one tab appear, in call
 * order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace NMEA
{
    public class Form1 : Form, IConfigurationView, IMainView
    {
        /// <summary>
        /// Container for designer components; Dispose releases it only when it was created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TabPage configTab = null;
        private TabPage naviTab = null;
        private TabPage satelliteTab = null;
        private TabPage utilityTab = null;
        private TabPage aboutTab = null;
        private ComboBox comboBoxCustomSelectedCmd = null;
        private Button button_SendCmd = null;
        /// <summary>
        /// InitializeComponent adds no pages here, so the tab order is the order in which the
        /// Add...View methods are called.
        /// </summary>
        private TabControl tabControl1 = null;
        private GroupBox groupBoxBaudrate = null;
        private ComboBox comboBoxBaudSet = null;
        private Button buttonSetBaudrate = null;
        private Button buttonShutDown = null;
        private Button buttonFactoryReset = null;
        /// <summary>
        /// AutoCheck is off, so a click only raises ToggleOutput and the tick changes only through
        /// EnableConfigurationOutput.
        /// </summary>
        private CheckBox checkboxEnableOutput;
        private Button BtnClearOutput;
        private CheckBox checkBoxRaw = null;
        private Button btnLowPower = null;
        private Process process1 = null;
        private Panel ConfigMainPanel = null;
        private GroupBox groupBoxModuleConnection;
        private ComboBox cB_Baudrate = null;
        private Button button_Connect;
        private Label labelComPort = null;
        private ComboBox comboBox_COMPort;
        private GroupBox groupBoxQualification;
        private ComboBox comboBoxQualiModules;
        private Label labelSelectedModule;
        private Label labelQualiSelectedModule;
        private Button btnQualiSelectModule;
        private GroupBox groupBoxOutput;
        private GroupBox groupBoxTypes = null;
        private CheckedListBox checkedListMsgTypes = null;
        private GroupBox groupBoxFrequency = null;
        /// <summary>
        /// The three frequency buttons have TabIndex 0, 1 and 2, and SelectedFrequencyMessage maps
        /// those indexes to 1, 5 and 10 Hz.
        /// </summary>
        private RadioButton radioButton10Hz;
        private RadioButton radioButton5Hz;
        private RadioButton radioButton1Hz;
        private GroupBox groupBox1 = null;
        /// <summary>
        /// One log shared by RX, TX and status lines; extended multi-selection lets Ctrl+C copy
        /// several lines at once.
        /// </summary>
        private ListBox listBox_NMEA_RX = null;
        private StatusStrip statusStripMain;
        private ToolStripStatusLabel toolStripStatusLabelOpen;
        private ToolStripStatusLabel toolStripStatusLabelProtocol;
        private ToolStripStatusLabel toolStripStatusSeperator;
        private ToolStripStatusLabel toolStripStatusSeperator2;
        private ToolStripStatusLabel toolStripStatusLabelSwVersion;
        private ComboBox comboBoxModuleName;
        private Label label1;
        private ComboBox comboBoxResetMode;
        private Label label2;
        private Button button1;
        private GroupBox groupBoxThyone;
        private Button buttonThyoneConfig;
        private ComboBox comboBoxThyoneConf;
        private ComboBox comboBoxThyoneHw;

        public Form1()
        {
            InitializeComponent();
            // Turns on double buffering for the log list box, which is appended to while data
            // arrives.
            GuiControl.SetDoubleBuffered(this.listBox_NMEA_RX, true);
            // Assigned after InitializeComponent, so it replaces the title set there.
            this.Text = $"IXTATRO - Priviro Elektronik Navigation and Satellite Software";
        }

        /// <summary>
        /// Every event is raised with this form as sender and EventArgs.Empty, so handlers read the
        /// needed input from this form's properties, e.g. SelectedComPortName and
        /// SelectedComPortBaudRate after ToggleComPort.
        /// </summary>
        public event EventHandler<EventArgs> UpdateComPortNames;
        public event EventHandler<EventArgs> CloseApp;
        public event EventHandler<EventArgs> ToggleComPort;
        public event EventHandler<EventArgs> SendSelectedCustomMessage;
        public event EventHandler<EventArgs> ShutDownModule;
        public event EventHandler<EventArgs> SetPowerMode;
        public event EventHandler<EventArgs> SetModuleCommunication;
        public event EventHandler<EventArgs> SetMesageFrequency;
        public event EventHandler<EventArgs> SetQualificationSelectedModule;
        public event EventHandler<EventArgs> Reset;
        public event EventHandler<EventArgs> ToggleMessageType;
        public event EventHandler<EventArgs> ToggleOutput;
        public event EventHandler<EventArgs> ToggleInterpreteOutput;
        public event EventHandler<EventArgs> CopySelectionToClipboard;
        public event EventHandler<EventArgs> ConfigureThyone;
        public event EventHandler<EventArgs> ConfigureThyonePlug;

        public string[] ComPortNames { get => GuiControl.GetComboBoxValues(this.comboBox_COMPort); set => GuiControl.SetComboboxValues(this.comboBox_COMPort, value); }

        public string SelectedComPortName
        {
            get
            {
                var comPortName = GuiControl.GetSelectedComboBoxValue(this.comboBox_COMPort);
                // Any selection without "COM" yields an empty string, e.g. "COM3" is returned as
                // is.
                return comPortName.Contains("COM") == true ? comPortName : String.Empty;
            }
        }

        public string[] ComPortBaudRates { get => GuiControl.GetComboBoxValues(this.cB_Baudrate); set => GuiControl.SetComboboxValues(this.cB_Baudrate, value); }

        public int? SelectedComPortBaudRate
        {
            get
            {
                var baudrate = 0;
                // A non-numeric or empty selection gives null instead of 0, e.g. "115200" gives
                // 115200.
                return int.TryParse(GuiControl.GetSelectedComboBoxValue(this.cB_Baudrate), out baudrate) == true ? (int?)baudrate : null;
            }
            set => GuiControl.SetSelectedComboBoxValue(this.cB_Baudrate, value.ToString());
        }

        public string[] QualificationModuleSelection { get => GuiControl.GetComboBoxValues(this.comboBoxQualiModules); set => GuiControl.SetComboboxValues(this.comboBoxQualiModules, value); }

        /// <summary>
        /// The getter reads the combo box, but the setter writes only the label text, e.g.
        /// "Selected Module: 2", and leaves the combo selection unchanged.
        /// </summary>
        public string QualificationSelectedModule { get => GuiControl.GetSelectedComboBoxValue(this.comboBoxQualiModules); set => GuiControl.SetControlText(this.labelQualiSelectedModule, $"Selected Module: {value}"); }

        /// <summary>
        /// This combo box is not a drop-down list, so the value may be typed text, not only one of
        /// its four items.
        /// </summary>
        public string SelectedModuleName { get => GuiControl.GetSelectedComboBoxValue(this.comboBoxModuleName); }

        public string[] SupportetResetModes { get => GuiControl.GetComboBoxValues(this.comboBoxResetMode); set => GuiControl.SetComboboxValues(this.comboBoxResetMode, value); }

        public string ResetMode { get => GuiControl.GetSelectedComboBoxValue(this.comboBoxResetMode); set => GuiControl.SetSelectedComboBoxValue(this.comboBoxResetMode, value); }

        /// <summary>
        /// Both combo boxes have fixed items with index 0 preselected, so a selection is present
        /// from the start.
        /// </summary>
        public string Thyone_Hardware { get => GuiControl.GetSelectedComboBoxValue(this.comboBoxThyoneHw); }

        public string Thyone_Config { get => GuiControl.GetSelectedComboBoxValue(this.comboBoxThyoneConf); }

        public void EnableMainView(bool enable)
        {
            // Only the button caption follows the connection state; the controls are switched by
            // EnableInput.
            GuiControl.SetControlText(this.button_Connect, enable == true ? "Disconnect" : "Connect");
        }

        /// <summary>
        /// Kept as a separate entry point but behaves exactly like EnableInput.
        /// </summary>
        public void EnableNmeaView(bool enable, CommunicationModel.Protocol protocol)
        {
            EnableInput(enable, protocol);
        }

        public void ShowQualificationView(bool show)
        {
            GuiControl.SetControlVisible(this.groupBoxQualification, show);
        }

        public void ShowThyoneConfig(bool show)
        {
            GuiControl.SetControlVisible(this.groupBoxThyone, show);
        }

        public void EnableInput(bool enable, CommunicationModel.Protocol protocol)
        {
            //Send Generic NMEA Commands enable (Prefab, Command)
            GuiControl.SetControlEnabled(this.button_SendCmd, enable);
            // These controls follow enable for every known protocol; the branches below add
            // protocol-specific controls.
            GuiControl.SetControlEnabled(this.groupBoxBaudrate, enable);
            GuiControl.SetControlEnabled(this.buttonFactoryReset, enable);
            GuiControl.SetControlEnabled(this.buttonShutDown, enable);
            GuiControl.SetControlEnabled(this.groupBoxFrequency, enable);
            if (CommunicationModel.Protocol.NMEA == protocol)
            {
                // For NMEA the message-type list is switched too, while the power-mode button is
                // left as it was.
                GuiControl.SetControlEnabled(this.groupBoxTypes, enable);
            }
            else if (CommunicationModel.Protocol.OSP == protocol)
            {
                // For OSP the power-mode button is switched, while the message-type list is left
                // as it was.
                GuiControl.SetControlEnabled(this.btnLowPower, enable);
            }
            else
            {
                // Any other protocol disables everything, even when enable is true, overriding the
                // settings made above.
                GuiControl.SetControlEnabled(this.button_SendCmd, false);
                GuiControl.SetControlEnabled(this.groupBoxBaudrate, false);
                GuiControl.SetControlEnabled(this.buttonFactoryReset, false);
                GuiControl.SetControlEnabled(this.buttonShutDown, false);
                GuiControl.SetControlEnabled(this.groupBoxTypes, false);
                GuiControl.SetControlEnabled(this.groupBoxFrequency, false);
                GuiControl.SetControlEnabled(this.btnLowPower, false);
            }
        }

        public string[] CustomCommandNames { get => GuiControl.GetComboBoxValues(this.comboBoxCustomSelectedCmd); set => GuiControl.SetComboboxValues(this.comboBoxCustomSelectedCmd, value); }

        public string SelectedCustomCommandName
        {
            get
            {
                return GuiControl.GetSelectedComboBoxValue(this.comboBoxCustomSelectedCmd);
            }
        }

        public string[] ModuleConfigurationBaudRates { get => GuiControl.GetComboBoxValues(this.comboBoxBaudSet); set => GuiControl.SetComboboxValues(this.comboBoxBaudSet, value); }

        public int? SelectedModuleConfigurationBaudRate
        {
            get
            {
                int baudrate = 0;
                return int.TryParse(GuiControl.GetSelectedComboBoxValue(this.comboBoxBaudSet), out baudrate) == true ? (int?)baudrate : null;
            }
        }

        public int SelectedFrequencyMessage
        {
            get
            {
                // Stays 1 Hz when no button is checked or the checked one has TabIndex 0.
                var messageFrequency = 1;
                var radioButtons = GuiControl.GetControls(this.groupBoxFrequency);
                // The cast in foreach expects every child of the group to be a RadioButton;
                // another control type added there would throw.
                foreach (RadioButton radioButton in radioButtons)
                {
                    if (GuiControl.GetChecked(radioButton) == true)
                    {
                        // TabIndex identifies the button: 1 gives 5 Hz, 2 gives 10 Hz.
                        if (GuiControl.GetTabIndex(radioButton) == 1)
                        {
                            messageFrequency = 5;
                        }
                        else if (GuiControl.GetTabIndex(radioButton) == 2)
                        {
                            messageFrequency = 10;
                        }
                    }
                }
                return messageFrequency;
            }
            set
            {
                // Unsupported values fall back to 1 Hz, e.g. 20 checks the 1 Hz button.
                switch (value)
                {
                    case 1:
                        GuiControl.SetChecked(this.radioButton1Hz, true);
                        break;
                    case 5:
                        GuiControl.SetChecked(this.radioButton5Hz, true);
                        break;
                    case 10:
                        GuiControl.SetChecked(this.radioButton10Hz, true);
                        break;
                    default:
                        GuiControl.SetChecked(this.radioButton1Hz, true);
                        break;
                }
            }
        }

        public string LastSelectedMessageTypeName
        {
            get
            {
                // Returns the text of the highlighted list item, which is the item the user just
                // clicked.
                return GuiControl.GetSelectedItem(this.checkedListMsgTypes).ToString();
            }
        }

        public bool LastSelectedMessageTypeStatus
        {
            get
            {
                // The status is read from the same highlighted index, so name and status describe
                // one item.
                var index = GuiControl.GetSelectedIndex(this.checkedListMsgTypes);
                return GuiControl.GetCheckboxItemChecked(this.checkedListMsgTypes, index);
            }
        }

        private string TimeStampNowString()
        {
            // Local time with milliseconds, e.g. "[14:03:07.125]", prefixed without a space to
            // each log line.
            return DateTime.Now.ToString($"[HH:mm:ss.fff]");
        }

        public void AddConfigurationView(Control configView)
        {
            // Attaches the configuration tab, whose controls InitializeComponent has already
            // built.
            tabControl1.Controls.Add(this.configTab);
        }

        public void AddSatelliteView(Control satelliteView)
        {
            // Docking to Fill makes the view resize with its tab page; the page is added to the
            // tab control only after it holds the view.
            satelliteView.Dock = DockStyle.Fill;
            satelliteTab.Controls.Add(satelliteView);
            tabControl1.Controls.Add(this.satelliteTab);
        }

        public void AddNavigationView(Control navView)
        {
            navView.Dock = DockStyle.Fill;
            naviTab.Controls.Add(navView);
            tabControl1.Controls.Add(this.naviTab);
        }

        public void AddMeasurementView(Control measurementView)
        {
            measurementView.Dock = DockStyle.Fill;
            utilityTab.Controls.Add(measurementView);
            tabControl1.Controls.Add(this.utilityTab);
        }

        public void AddAboutView(Control aboutView)
        {
            aboutView.Dock = DockStyle.Fill;
            aboutTab.Controls.Add(aboutView);
            tabControl1.Controls.Add(this.aboutTab);
        }

        public void ShowError(string errorMessage)
        {
            // Errors go through GuiControl with this form passed along with the message.
            GuiControl.ShowMessageBox(this, errorMessage);
        }

        public void ShowUsedProtocol(string usedProtocol)
        {
            // Status-bar labels are rewritten with a fixed prefix, e.g. "Protocol: NMEA".
            GuiControl.SetToolStripLabelText(this.statusStripMain, this.toolStripStatusLabelProtocol, $"Protocol: {usedProtocol}");
        }

        public void ShowConnectionStatus(string status)
        {
            GuiControl.SetToolStripLabelText(this.statusStripMain, this.toolStripStatusLabelOpen, $"Connection: {status}");
        }

        public void ShowVersion(string version)
        {
            GuiControl.SetToolStripLabelText(this.statusStripMain, this.toolStripStatusLabelSwVersion, $"Firmware Version: {version}");
        }

        public void ConfigurationRxOutput(string text)
        {
            // Produces lines such as "[14:03:07.125]RX: text"; TX and status lines follow the same
            // pattern.
            WriteToListBox($"{TimeStampNowString()}RX: {text}");
        }

        public string GetSelectedConfigurationOutput()
        {
            // Returns the selected log lines as one string for the copy-to-clipboard handler.
            return GuiControl.GetSelectedItemsAsString(this.listBox_NMEA_RX);
        }

        public void EnableConfigurationOutput(bool enable)
        {
            GuiControl.SetCheckboxChecked(this.checkboxEnableOutput, enable);
        }

        public void EnableConfigurationInterpreteOutput(bool enable)
        {
            //a checked raw item means no interpreted output is presented.
            GuiControl.SetCheckboxChecked(this.checkBoxRaw, !enable);
        }

        public void ConfigurationTxOutput(string text)
        {
            WriteToListBox($"{TimeStampNowString()}TX: {text}");
        }

        public void ConfigurationStatusOutput(string text)
        {
            // Status lines use "Status " without a colon, unlike "RX:" and "TX:".
            WriteToListBox($"{TimeStampNowString()}Status {text}");
        }

        public void WriteToListBox(string text)
        {
            // All three output methods end here, so the list box receives every log line through
            // this call.
            GuiControl.WriteToListBox(listBox_NMEA_RX, text, 100);
        }

        public void SetAvailableMessageTypes(string[] availableMessageTypes)
        {
            // Replaces the list's items, including the designer's initial nine message names.
            GuiControl.SetItems(this.checkedListMsgTypes, availableMessageTypes);
        }

        public void ResetMessageTypes(string[] defaultMessageTypes)
        {
            var items = GuiControl.GetItems(this.checkedListMsgTypes);
            // Each item is unchecked first, then rechecked only if its text exactly matches a
            // default name, e.g. defaults {"GGA","RMC"} leave just those two checked.
            for (var idx = 0; idx < items.Count; idx++)
            {
                var item = items[idx].ToString();
                GuiControl.SetCheckboxItemChecked(this.checkedListMsgTypes, idx, false);
                foreach (var defItem in defaultMessageTypes)
                {
                    if (defItem == item)
                    {
                        GuiControl.SetCheckboxItemChecked(this.checkedListMsgTypes, idx, true);
                    }
                }
            }
        }

        private void Button_Connect_Click(object sender, EventArgs e)
        {
            // The same event both opens and closes the port; the handler decides which by the
            // current state.
            EventHelper.InvokeEventsInThread(this.ToggleComPort, this, EventArgs.Empty);
        }

        //### Called when the form is closing
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Raised on every close request, before the form closes.
            EventHelper.InvokeEventsInThread(this.CloseApp, this, EventArgs.Empty);
        }

        private void ButtonUpdateComPorts_Click(object sender, EventArgs e)
        {
            // Asks the handler to rescan ports; the list comes back through ComPortNames.
            EventHelper.InvokeEventsInThread(this.UpdateComPortNames, this, EventArgs.Empty);
        }

        //### Called when "Send command" button is pressed
        private void Button_NMEA_SendCmd_Click(object sender, EventArgs e)
        {
            // The button is disabled before the event is raised and enabled again once the call
            // returns, to block repeated clicks.
            button_SendCmd.Enabled = false;
            EventHelper.InvokeEventsInThread(this.SendSelectedCustomMessage, this, EventArgs.Empty);
            button_SendCmd.Enabled = true;
        }

        //### Called when "set baud rate" button is pressed.
        private void ButtonSetBaudrate_Click(object sender, EventArgs e)
        {
            // The handler reads the new rate from SelectedModuleConfigurationBaudRate.
            EventHelper.InvokeEventsInThread(this.SetModuleCommunication, this, EventArgs.Empty);
        }

        private void ButtonShutDown_Click(object sender, EventArgs e)
        {
            // Shutdown has no options; the handler needs no input from the form.
            EventHelper.InvokeEventsInThread(this.ShutDownModule, this, EventArgs.Empty);
        }

        private void RadioButtonFrequency_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button losing the check and the one gaining it; only
            // the checked one raises the event, so one change gives one event.
            if ((sender as RadioButton).Checked == true)
            {
                EventHelper.InvokeEventsInThread(this.SetMesageFrequency, this, EventArgs.Empty);
            }
        }

        //### Called when "Reset"-button is pressed.
        private void BtnReset_Click(object sender, EventArgs e)
        {
            // The handler reads the chosen mode from ResetMode.
            EventHelper.InvokeEventsInThread(this.Reset, this, EventArgs.Empty);
        }

        //### Called after a checkbox of the checkedListBox is changed.
        private void CheckedListMsgTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler reads LastSelectedMessageTypeName and LastSelectedMessageTypeStatus for
            // the clicked item.
            EventHelper.InvokeEventsInThread(this.ToggleMessageType, this, EventArgs.Empty);
        }

        //### Called when "Clear output"-button is pressed.
        private void BtnClearOutput_Click(object sender, EventArgs e)
        {
            // Clearing is local to the view and raises no event.
            this.listBox_NMEA_RX.Items.Clear();
        }

        //### Called when "Enable output"-box is clicked.
        private void CheckboxEnableOutput_Click(object sender, EventArgs e)
        {
            // The handler decides the new state and sets the tick through
            // EnableConfigurationOutput.
            EventHelper.InvokeEventsInThread(this.ToggleOutput, this, EventArgs.Empty);
        }

        //### Called when "Raw"-box is clicked
        private void CheckBoxRaw_CheckedChanged(object sender, EventArgs e)
        {
            // Raised for every change of the raw box, whether checked or unchecked.
            EventHelper.InvokeEventsInThread(this.ToggleInterpreteOutput, this, EventArgs.Empty);
        }

        //### Called when "Low Power"-button is pressed.
        private void BtnLowPower_Click(object sender, EventArgs e)
        {
            // Invoked directly, so handlers run synchronously on the UI thread.
            this.SetPowerMode?.Invoke(this, EventArgs.Empty);
        }

        private void BtnQualiSelectModule_Click(object sender, EventArgs e)
        {
            // The handler reads QualificationSelectedModule and may echo it back to the label.
            EventHelper.InvokeEventsInThread(this.SetQualificationSelectedModule, this, EventArgs.Empty);
        }

        //### Copy selected NMEA cmds to clip board
        private void ListBox_NMEA_RX_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Ctrl+C triggers the copy; the handler is invoked directly and reads
            // GetSelectedConfigurationOutput.
            if (e.Control && e.KeyCode == Keys.C)
            {
                this.CopySelectionToClipboard?.Invoke(this, EventArgs.Empty);
            }
        }

        private void ButtonThyoneConfig_Click(object sender, EventArgs e)
        {
            // The handler reads Thyone_Hardware and Thyone_Config.
            EventHelper.InvokeEventsInThread(this.ConfigureThyone, this, EventArgs.Empty);
        }

        private void ButtonThyonePlugConfig_Click(object sender, EventArgs e)
        {
            // Raises the separate plug-configuration event with no extra input.
            EventHelper.InvokeEventsInThread(this.ConfigureThyonePlug, this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        //### Initialize the GUI Components
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.configTab = new System.Windows.Forms.TabPage();
            this.groupBoxThyone = new System.Windows.Forms.GroupBox();
            this.comboBoxThyoneConf = new System.Windows.Forms.ComboBox();
            this.comboBoxThyoneHw = new System.Windows.Forms.ComboBox();
            this.buttonThyoneConfig = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxResetMode = new System.Windows.Forms.ComboBox();
            this.buttonShutDown = new System.Windows.Forms.Button();
            this.btnLowPower = new System.Windows.Forms.Button();
            this.buttonFactoryReset = new System.Windows.Forms.Button();
            this.groupBoxOutput = new System.Windows.Forms.GroupBox();
            this.checkboxEnableOutput = new System.Windows.Forms.CheckBox();
            this.checkBoxRaw = new System.Windows.Forms.CheckBox();
            this.BtnClearOutput = new System.Windows.Forms.Button();
            this.groupBoxBaudrate = new System.Windows.Forms.GroupBox();
            this.comboBoxBaudSet = new System.Windows.Forms.ComboBox();
            this.buttonSetBaudrate = new System.Windows.Forms.Button();
            this.groupBoxTypes = new System.Windows.Forms.GroupBox();
            this.checkedListMsgTypes = new System.Windows.Forms.CheckedListBox();
            this.groupBoxFrequency = new System.Windows.Forms.GroupBox();
            this.radioButton10Hz = new System.Windows.Forms.RadioButton();
            this.radioButton5Hz = new System.Windows.Forms.RadioButton();
            this.radioButton1Hz = new System.Windows.Forms.RadioButton();
            this.comboBoxCustomSelectedCmd = new System.Windows.Forms.ComboBox();
            this.button_SendCmd = new System.Windows.Forms.Button();
            this.listBox_NMEA_RX = new System.Windows.Forms.ListBox();
            this.naviTab = new System.Windows.Forms.TabPage();
            this.satelliteTab = new System.Windows.Forms.TabPage();
            this.utilityTab = new System.Windows.Forms.TabPage();
            this.aboutTab = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.process1 = new System.Diagnostics.Process();
            this.ConfigMainPanel = new System.Windows.Forms.Panel();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelOpen = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusSeperator = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelProtocol = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusSeperator2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelSwVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBoxQualification = new System.Windows.Forms.GroupBox();
            this.comboBoxModuleName = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelQualiSelectedModule = new System.Windows.Forms.Label();
            this.btnQualiSelectModule = new System.Windows.Forms.Button();
            this.labelSelectedModule = new System.Windows.Forms.Label();
            this.comboBoxQualiModules = new System.Windows.Forms.ComboBox();
            this.groupBoxModuleConnection = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cB_Baudrate = new System.Windows.Forms.ComboBox();
            this.button_Connect = new System.Windows.Forms.Button();
            this.labelComPort = new System.Windows.Forms.Label();
            this.comboBox_COMPort = new System.Windows.Forms.ComboBox();
            this.configTab.SuspendLayout();
            this.groupBoxThyone.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxOutput.SuspendLayout();
            this.groupBoxBaudrate.SuspendLayout();
            this.groupBoxTypes.SuspendLayout();
            this.groupBoxFrequency.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.ConfigMainPanel.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            this.groupBoxQualification.SuspendLayout();
            this.groupBoxModuleConnection.SuspendLayout();
            this.SuspendLayout();
            // 
            // configTab
            // 
            this.configTab.BackColor = System.Drawing.SystemColors.Control;
            this.configTab.Controls.Add(this.groupBoxThyone);
            this.configTab.Controls.Add(this.groupBox1);
            this.configTab.Controls.Add(this.groupBoxOutput);
            this.configTab.Controls.Add(this.groupBoxBaudrate);
            this.configTab.Controls.Add(this.groupBoxTypes);
            this.configTab.Controls.Add(this.groupBoxFrequency);
            this.configTab.Controls.Add(this.comboBoxCustomSelectedCmd);
            this.configTab.Controls.Add(this.button_SendCmd);
            this.configTab.Controls.Add(this.listBox_NMEA_RX);
            this.configTab.Location = new System.Drawing.Point(4, 22);
            this.configTab.Name = "configTab";
            this.configTab.Padding = new System.Windows.Forms.Padding(3);
            this.configTab.Size = new System.Drawing.Size(876, 496);
            this.configTab.TabIndex = 1;
            this.configTab.Text = "Configuration";
            // 
            // groupBoxThyone
            // 
            this.groupBoxThyone.Controls.Add(this.comboBoxThyoneConf);
            this.groupBoxThyone.Controls.Add(this.comboBoxThyoneHw);
            this.groupBoxThyone.Controls.Add(this.buttonThyoneConfig);
            this.groupBoxThyone.Location = new System.Drawing.Point(680, 17);
            this.groupBoxThyone.Name = "groupBoxThyone";
            this.groupBoxThyone.Size = new System.Drawing.Size(123, 132);
            this.groupBoxThyone.TabIndex = 34;
            this.groupBoxThyone.TabStop = false;
            this.groupBoxThyone.Text = "Thyone config";
            // 
            // comboBoxThyoneConf
            // 
            this.comboBoxThyoneConf.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxThyoneConf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxThyoneConf.FormattingEnabled = true;
            this.comboBoxThyoneConf.Items.AddRange(new object[] {
            "For IXTATRO",
            "Factory Reset"});
            this.comboBoxThyoneConf.Location = new System.Drawing.Point(6, 66);
            this.comboBoxThyoneConf.Name = "comboBoxThyoneConf";
            this.comboBoxThyoneConf.Size = new System.Drawing.Size(111, 21);
            this.comboBoxThyoneConf.TabIndex = 33;
            this.comboBoxThyoneConf.SelectedIndex = 0;
            // 
            // comboBoxThyoneHw
            // 
            this.comboBoxThyoneHw.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxThyoneHw.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxThyoneHw.FormattingEnabled = true;
            this.comboBoxThyoneHw.Items.AddRange(new object[] {
            "Thyone-I",
            "Thyone-I Plug"});
            this.comboBoxThyoneHw.Location = new System.Drawing.Point(6, 28);
            this.comboBoxThyoneHw.Name = "comboBoxThyoneHw";
            this.comboBoxThyoneHw.Size = new System.Drawing.Size(111, 21);
            this.comboBoxThyoneHw.TabIndex = 32;
            this.comboBoxThyoneHw.SelectedIndex = 0;
            // 
            // buttonThyoneConfig
            // 
            this.buttonThyoneConfig.Location = new System.Drawing.Point(6, 98);
            this.buttonThyoneConfig.Name = "buttonThyoneConfig";
            this.buttonThyoneConfig.Size = new System.Drawing.Size(111, 26);
            this.buttonThyoneConfig.TabIndex = 0;
            this.buttonThyoneConfig.Text = "Config Thyone";
            this.buttonThyoneConfig.UseVisualStyleBackColor = true;
            this.buttonThyoneConfig.Click += new System.EventHandler(this.ButtonThyoneConfig_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxResetMode);
            this.groupBox1.Controls.Add(this.buttonShutDown);
            this.groupBox1.Controls.Add(this.btnLowPower);
            this.groupBox1.Controls.Add(this.buttonFactoryReset);
            this.groupBox1.Location = new System.Drawing.Point(10, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(237, 87);
            this.groupBox1.TabIndex = 33;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Module states";
            // 
            // comboBoxResetMode
            // 
            this.comboBoxResetMode.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxResetMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxResetMode.FormattingEnabled = true;
            this.comboBoxResetMode.Location = new System.Drawing.Point(14, 22);
            this.comboBoxResetMode.Name = "comboBoxResetMode";
            this.comboBoxResetMode.Size = new System.Drawing.Size(112, 21);
            this.comboBoxResetMode.TabIndex = 31;
            // 
            // buttonShutDown
            // 
            this.buttonShutDown.Location = new System.Drawing.Point(132, 51);
            this.buttonShutDown.Name = "buttonShutDown";
            this.buttonShutDown.Size = new System.Drawing.Size(84, 24);
            this.buttonShutDown.TabIndex = 26;
            this.buttonShutDown.Text = "Shut down";
            this.buttonShutDown.UseVisualStyleBackColor = true;
            this.buttonShutDown.Click += new System.EventHandler(this.ButtonShutDown_Click);
            // 
            // btnLowPower
            // 
            this.btnLowPower.Location = new System.Drawing.Point(14, 51);
            this.btnLowPower.Name = "btnLowPower";
            this.btnLowPower.Size = new System.Drawing.Size(112, 24);
            this.btnLowPower.TabIndex = 30;
            this.btnLowPower.Text = "Power modes ...";
            this.btnLowPower.UseVisualStyleBackColor = true;
            this.btnLowPower.Click += new System.EventHandler(this.BtnLowPower_Click);
            // 
            // buttonFactoryReset
            // 
            this.buttonFactoryReset.Location = new System.Drawing.Point(132, 21);
            this.buttonFactoryReset.Name = "buttonFactoryReset";
            this.buttonFactoryReset.Size = new System.Drawing.Size(84, 24);
            this.buttonFactoryReset.TabIndex = 25;
            this.buttonFactoryReset.Text = "Reset";
            this.buttonFactoryReset.UseVisualStyleBackColor = true;
            this.buttonFactoryReset.Click += new System.EventHandler(this.BtnReset_Click);
            // 
            // groupBoxOutput
            // 
            this.groupBoxOutput.Controls.Add(this.checkboxEnableOutput);
            this.groupBoxOutput.Controls.Add(this.checkBoxRaw);
            this.groupBoxOutput.Controls.Add(this.BtnClearOutput);
            this.groupBoxOutput.Location = new System.Drawing.Point(10, 99);
            this.groupBoxOutput.Name = "groupBoxOutput";
            this.groupBoxOutput.Size = new System.Drawing.Size(237, 51);
            this.groupBoxOutput.TabIndex = 32;
            this.groupBoxOutput.TabStop = false;
            this.groupBoxOutput.Text = "Output";
            // 
            // checkboxEnableOutput
            // 
            this.checkboxEnableOutput.AutoCheck = false;
            this.checkboxEnableOutput.AutoSize = true;
            this.checkboxEnableOutput.Location = new System.Drawing.Point(12, 25);
            this.checkboxEnableOutput.Name = "checkboxEnableOutput";
            this.checkboxEnableOutput.Size = new System.Drawing.Size(86, 17);
            this.checkboxEnableOutput.TabIndex = 28;
            this.checkboxEnableOutput.Text = "Show output";
            this.checkboxEnableOutput.UseVisualStyleBackColor = true;
            this.checkboxEnableOutput.Click += new System.EventHandler(this.CheckboxEnableOutput_Click);
            // 
            // checkBoxRaw
            // 
            this.checkBoxRaw.AutoSize = true;
            this.checkBoxRaw.Location = new System.Drawing.Point(100, 25);
            this.checkBoxRaw.Name = "checkBoxRaw";
            this.checkBoxRaw.Size = new System.Drawing.Size(43, 17);
            this.checkBoxRaw.TabIndex = 29;
            this.checkBoxRaw.Text = "raw";
            this.checkBoxRaw.UseVisualStyleBackColor = true;
            this.checkBoxRaw.CheckedChanged += new System.EventHandler(this.CheckBoxRaw_CheckedChanged);
            // 
            // BtnClearOutput
            // 
            this.BtnClearOutput.Location = new System.Drawing.Point(149, 21);
            this.BtnClearOutput.Name = "BtnClearOutput";
            this.BtnClearOutput.Size = new System.Drawing.Size(70, 21);
            this.BtnClearOutput.TabIndex = 27;
            this.BtnClearOutput.Text = "Clear";
            this.BtnClearOutput.UseVisualStyleBackColor = true;
            this.BtnClearOutput.Click += new System.EventHandler(this.BtnClearOutput_Click);
            // 
            // groupBoxBaudrate
            // 
            this.groupBoxBaudrate.Controls.Add(this.comboBoxBaudSet);
            this.groupBoxBaudrate.Controls.Add(this.buttonSetBaudrate);
            this.groupBoxBaudrate.Location = new System.Drawing.Point(270, 57);
            this.groupBoxBaudrate.Name = "groupBoxBaudrate";
            this.groupBoxBaudrate.Size = new System.Drawing.Size(111, 93);
            this.groupBoxBaudrate.TabIndex = 24;
            this.groupBoxBaudrate.TabStop = false;
            this.groupBoxBaudrate.Text = "Baud rate";
            // 
            // comboBoxBaudSet
            // 
            this.comboBoxBaudSet.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxBaudSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBaudSet.FormattingEnabled = true;
            this.comboBoxBaudSet.Location = new System.Drawing.Point(9, 26);
            this.comboBoxBaudSet.Name = "comboBoxBaudSet";
            this.comboBoxBaudSet.Size = new System.Drawing.Size(83, 21);
            this.comboBoxBaudSet.TabIndex = 1;
            // 
            // buttonSetBaudrate
            // 
            this.buttonSetBaudrate.Location = new System.Drawing.Point(9, 58);
            this.buttonSetBaudrate.Name = "buttonSetBaudrate";
            this.buttonSetBaudrate.Size = new System.Drawing.Size(83, 24);
            this.buttonSetBaudrate.TabIndex = 0;
            this.buttonSetBaudrate.Text = "set baud rate";
            this.buttonSetBaudrate.UseVisualStyleBackColor = true;
            this.buttonSetBaudrate.Click += new System.EventHandler(this.ButtonSetBaudrate_Click);
            // 
            // groupBoxTypes
            // 
            this.groupBoxTypes.Controls.Add(this.checkedListMsgTypes);
            this.groupBoxTypes.Enabled = false;
            this.groupBoxTypes.Location = new System.Drawing.Point(508, 57);
            this.groupBoxTypes.Name = "groupBoxTypes";
            this.groupBoxTypes.Size = new System.Drawing.Size(149, 93);
            this.groupBoxTypes.TabIndex = 23;
            this.groupBoxTypes.TabStop = false;
            this.groupBoxTypes.Text = "Message types";
            // 
            // checkedListMsgTypes
            // 
            this.checkedListMsgTypes.BackColor = System.Drawing.SystemColors.Control;
            this.checkedListMsgTypes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.checkedListMsgTypes.CheckOnClick = true;
            this.checkedListMsgTypes.ColumnWidth = 70;
            this.checkedListMsgTypes.FormattingEnabled = true;
            this.checkedListMsgTypes.Items.AddRange(new object[] {
            "EPE",
            "GGA",
            "GLL",
            "GNS",
            "GSA",
            "GSV",
            "RMC",
            "VTG",
            "ZDA"});
            this.checkedListMsgTypes.Location = new System.Drawing.Point(6, 15);
            this.checkedListMsgTypes.MultiColumn = true;
            this.checkedListMsgTypes.Name = "checkedListMsgTypes";
            this.checkedListMsgTypes.Size = new System.Drawing.Size(140, 75);
            this.checkedListMsgTypes.TabIndex = 21;
            this.checkedListMsgTypes.SelectedIndexChanged += new System.EventHandler(this.CheckedListMsgTypes_SelectedIndexChanged);
            // 
            // groupBoxFrequency
            // 
            this.groupBoxFrequency.Controls.Add(this.radioButton10Hz);
            this.groupBoxFrequency.Controls.Add(this.radioButton5Hz);
            this.groupBoxFrequency.Controls.Add(this.radioButton1Hz);
            this.groupBoxFrequency.Enabled = false;
            this.groupBoxFrequency.Location = new System.Drawing.Point(387, 57);
            this.groupBoxFrequency.Name = "groupBoxFrequency";
            this.groupBoxFrequency.Size = new System.Drawing.Size(115, 93);
            this.groupBoxFrequency.TabIndex = 22;
            this.groupBoxFrequency.TabStop = false;
            this.groupBoxFrequency.Text = "Message frequency";
            // 
            // radioButton10Hz
            // 
            this.radioButton10Hz.AutoSize = true;
            this.radioButton10Hz.Location = new System.Drawing.Point(6, 65);
            this.radioButton10Hz.Name = "radioButton10Hz";
            this.radioButton10Hz.Size = new System.Drawing.Size(50, 17);
            this.radioButton10Hz.TabIndex = 2;
            this.radioButton10Hz.TabStop = true;
            this.radioButton10Hz.Text = "10Hz";
            this.radioButton10Hz.UseVisualStyleBackColor = true;
            this.radioButton10Hz.CheckedChanged += new System.EventHandler(this.RadioButtonFrequency_CheckedChanged);
            // 
            // radioButton5Hz
            // 
            this.radioButton5Hz.AutoSize = true;
            this.radioButton5Hz.Location = new System.Drawing.Point(6, 42);
            this.radioButton5Hz.Name = "radioButton5Hz";
            this.radioButton5Hz.Size = new System.Drawing.Size(44, 17);
            this.radioButton5Hz.TabIndex = 1;
            this.radioButton5Hz.TabStop = true;
            this.radioButton5Hz.Text = "5Hz";
            this.radioButton5Hz.UseVisualStyleBackColor = true;
            this.radioButton5Hz.CheckedChanged += new System.EventHandler(this.RadioButtonFrequency_CheckedChanged);
            // 
            // radioButton1Hz
            // 
            this.radioButton1Hz.AutoSize = true;
            this.radioButton1Hz.Location = new System.Drawing.Point(6, 19);
            this.radioButton1Hz.Name = "radioButton1Hz";
            this.radioButton1Hz.Size = new System.Drawing.Size(44, 17);
            this.radioButton1Hz.TabIndex = 0;
            this.radioButton1Hz.TabStop = true;
            this.radioButton1Hz.Text = "1Hz";
            this.radioButton1Hz.UseVisualStyleBackColor = true;
            this.radioButton1Hz.CheckedChanged += new System.EventHandler(this.RadioButtonFrequency_CheckedChanged);
            // 
            // comboBoxCustomSelectedCmd
            // 
            this.comboBoxCustomSelectedCmd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomSelectedCmd.FormattingEnabled = true;
            this.comboBoxCustomSelectedCmd.Location = new System.Drawing.Point(270, 17);
            this.comboBoxCustomSelectedCmd.Name = "comboBoxCustomSelectedCmd";
            this.comboBoxCustomSelectedCmd.Size = new System.Drawing.Size(268, 21);
            this.comboBoxCustomSelectedCmd.TabIndex = 20;
            // 
            // button_SendCmd
            // 
            this.button_SendCmd.Location = new System.Drawing.Point(544, 17);
            this.button_SendCmd.Name = "button_SendCmd";
            this.button_SendCmd.Size = new System.Drawing.Size(110, 21);
            this.button_SendCmd.TabIndex = 19;
            this.button_SendCmd.Text = "Send command";
            this.button_SendCmd.UseVisualStyleBackColor = true;
            this.button_SendCmd.Click += new System.EventHandler(this.Button_NMEA_SendCmd_Click);
            // 
            // listBox_NMEA_RX
            // 
            this.listBox_NMEA_RX.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_NMEA_RX.FormattingEnabled = true;
            this.listBox_NMEA_RX.HorizontalScrollbar = true;
            this.listBox_NMEA_RX.Location = new System.Drawing.Point(10, 167);
            this.listBox_NMEA_RX.Name = "listBox_NMEA_RX";
            this.listBox_NMEA_RX.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox_NMEA_RX.Size = new System.Drawing.Size(795, 316);
            this.listBox_NMEA_RX.TabIndex = 16;
            this.listBox_NMEA_RX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListBox_NMEA_RX_KeyDown);
            // 
            // naviTab
            // 
            this.naviTab.Location = new System.Drawing.Point(4, 22);
            this.naviTab.Name = "naviTab";
            this.naviTab.Size = new System.Drawing.Size(826, 485);
            this.naviTab.TabIndex = 3;
            this.naviTab.Text = "Navigation";
            // 
            // satelliteTab
            // 
            this.satelliteTab.Location = new System.Drawing.Point(4, 22);
            this.satelliteTab.Name = "satelliteTab";
            this.satelliteTab.Size = new System.Drawing.Size(826, 485);
            this.satelliteTab.TabIndex = 4;
            this.satelliteTab.Text = "Satellite";
            // 
            // utilityTab
            // 
            this.utilityTab.Location = new System.Drawing.Point(4, 22);
            this.utilityTab.Name = "utilityTab";
            this.utilityTab.Size = new System.Drawing.Size(826, 485);
            this.utilityTab.TabIndex = 5;
            this.utilityTab.Text = "Utilities";
            // 
            // aboutTab
            // 
            this.aboutTab.Location = new System.Drawing.Point(4, 22);
            this.aboutTab.Name = "aboutTab";
            this.aboutTab.Size = new System.Drawing.Size(826, 485);
            this.aboutTab.TabIndex = 5;
            this.aboutTab.Text = "Support";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Location = new System.Drawing.Point(0, 78);
            this.tabControl1.MinimumSize = new System.Drawing.Size(834, 522);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(884, 522);
            this.tabControl1.TabIndex = 0;
            // 
            // process1
            // 
            this.process1.StartInfo.Domain = "";
            this.process1.StartInfo.LoadUserProfile = false;
            this.process1.StartInfo.Password = null;
            this.process1.StartInfo.StandardErrorEncoding = null;
            this.process1.StartInfo.StandardOutputEncoding = null;
            this.process1.StartInfo.UserName = "";
            this.process1.SynchronizingObject = this;
            // 
            // ConfigMainPanel
            // 
            this.ConfigMainPanel.Controls.Add(this.statusStripMain);
            this.ConfigMainPanel.Controls.Add(this.groupBoxQualification);
            this.ConfigMainPanel.Controls.Add(this.groupBoxModuleConnection);
            this.ConfigMainPanel.Controls.Add(this.tabControl1);
            this.ConfigMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ConfigMainPanel.Location = new System.Drawing.Point(0, 0);
            this.ConfigMainPanel.Name = "ConfigMainPanel";
            this.ConfigMainPanel.Size = new System.Drawing.Size(884, 621);
            this.ConfigMainPanel.TabIndex = 1;
            // 
            // statusStripMain
            // 
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelOpen,
            this.toolStripStatusSeperator,
            this.toolStripStatusLabelProtocol,
            this.toolStripStatusSeperator2,
            this.toolStripStatusLabelSwVersion});
            this.statusStripMain.Location = new System.Drawing.Point(0, 599);
            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.Size = new System.Drawing.Size(884, 22);
            this.statusStripMain.TabIndex = 3;
            this.statusStripMain.Text = "statusStrip1";
            // 
            // toolStripStatusLabelOpen
            // 
            this.toolStripStatusLabelOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabelOpen.Name = "toolStripStatusLabelOpen";
            this.toolStripStatusLabelOpen.Size = new System.Drawing.Size(111, 17);
            this.toolStripStatusLabelOpen.Text = "Connection: Closed";
            // 
            // toolStripStatusSeperator
            // 
            this.toolStripStatusSeperator.Name = "toolStripStatusSeperator";
            this.toolStripStatusSeperator.Size = new System.Drawing.Size(10, 17);
            this.toolStripStatusSeperator.Text = "|";
            // 
            // toolStripStatusLabelProtocol
            // 
            this.toolStripStatusLabelProtocol.ForeColor = System.Drawing.Color.Black;
            this.toolStripStatusLabelProtocol.Name = "toolStripStatusLabelProtocol";
            this.toolStripStatusLabelProtocol.Size = new System.Drawing.Size(109, 17);
            this.toolStripStatusLabelProtocol.Text = "Protocol: Unknown";
            // 
            // toolStripStatusSeperator2
            // 
            this.toolStripStatusSeperator2.Name = "toolStripStatusSeperator2";
            this.toolStripStatusSeperator2.Size = new System.Drawing.Size(10, 17);
            this.toolStripStatusSeperator2.Text = "|";
            // 
            // toolStripStatusLabelSwVersion
            // 
            this.toolStripStatusLabelSwVersion.Name = "toolStripStatusLabelSwVersion";
            this.toolStripStatusLabelSwVersion.Size = new System.Drawing.Size(122, 17);
            this.toolStripStatusLabelSwVersion.Text = "SW Version: Unknown";
            this.toolStripStatusLabelSwVersion.Visible = false;
            // 
            // groupBoxQualification
            // 
            this.groupBoxQualification.Controls.Add(this.comboBoxModuleName);
            this.groupBoxQualification.Controls.Add(this.label1);
            this.groupBoxQualification.Controls.Add(this.labelQualiSelectedModule);
            this.groupBoxQualification.Controls.Add(this.btnQualiSelectModule);
            this.groupBoxQualification.Controls.Add(this.labelSelectedModule);
            this.groupBoxQualification.Controls.Add(this.comboBoxQualiModules);
            this.groupBoxQualification.Location = new System.Drawing.Point(402, 3);
            this.groupBoxQualification.Name = "groupBoxQualification";
            this.groupBoxQualification.Size = new System.Drawing.Size(406, 69);
            this.groupBoxQualification.TabIndex = 2;
            this.groupBoxQualification.TabStop = false;
            this.groupBoxQualification.Text = "Qualification DUT";
            // 
            // comboBoxModuleName
            // 
            this.comboBoxModuleName.FormattingEnabled = true;
            this.comboBoxModuleName.Items.AddRange(new object[] {
            "ElaraI",
            "ElaraII",
            "ErinomeI",
            "ErinomeII"});
            this.comboBoxModuleName.Location = new System.Drawing.Point(87, 46);
            this.comboBoxModuleName.Name = "comboBoxModuleName";
            this.comboBoxModuleName.Size = new System.Drawing.Size(121, 21);
            this.comboBoxModuleName.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Module name:";
            // 
            // labelQualiSelectedModule
            // 
            this.labelQualiSelectedModule.AutoSize = true;
            this.labelQualiSelectedModule.Location = new System.Drawing.Point(248, 27);
            this.labelQualiSelectedModule.Name = "labelQualiSelectedModule";
            this.labelQualiSelectedModule.Size = new System.Drawing.Size(90, 13);
            this.labelQualiSelectedModule.TabIndex = 3;
            this.labelQualiSelectedModule.Text = "Selected Module:";
            // 
            // btnQualiSelectModule
            // 
            this.btnQualiSelectModule.Location = new System.Drawing.Point(167, 22);
            this.btnQualiSelectModule.Name = "btnQualiSelectModule";
            this.btnQualiSelectModule.Size = new System.Drawing.Size(75, 21);
            this.btnQualiSelectModule.TabIndex = 2;
            this.btnQualiSelectModule.Text = "Select";
            this.btnQualiSelectModule.UseVisualStyleBackColor = true;
            this.btnQualiSelectModule.Click += new System.EventHandler(this.BtnQualiSelectModule_Click);
            // 
            // labelSelectedModule
            // 
            this.labelSelectedModule.AutoSize = true;
            this.labelSelectedModule.Location = new System.Drawing.Point(6, 27);
            this.labelSelectedModule.Name = "labelSelectedModule";
            this.labelSelectedModule.Size = new System.Drawing.Size(78, 13);
            this.labelSelectedModule.TabIndex = 1;
            this.labelSelectedModule.Text = "Select Module:";
            // 
            // comboBoxQualiModules
            // 
            this.comboBoxQualiModules.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxQualiModules.FormattingEnabled = true;
            this.comboBoxQualiModules.Location = new System.Drawing.Point(87, 22);
            this.comboBoxQualiModules.Name = "comboBoxQualiModules";
            this.comboBoxQualiModules.Size = new System.Drawing.Size(70, 21);
            this.comboBoxQualiModules.TabIndex = 0;
            // 
            // groupBoxModuleConnection
            // 
            this.groupBoxModuleConnection.Controls.Add(this.button1);
            this.groupBoxModuleConnection.Controls.Add(this.label2);
            this.groupBoxModuleConnection.Controls.Add(this.cB_Baudrate);
            this.groupBoxModuleConnection.Controls.Add(this.button_Connect);
            this.groupBoxModuleConnection.Controls.Add(this.labelComPort);
            this.groupBoxModuleConnection.Controls.Add(this.comboBox_COMPort);
            this.groupBoxModuleConnection.Location = new System.Drawing.Point(11, 3);
            this.groupBoxModuleConnection.Name = "groupBoxModuleConnection";
            this.groupBoxModuleConnection.Size = new System.Drawing.Size(385, 62);
            this.groupBoxModuleConnection.TabIndex = 1;
            this.groupBoxModuleConnection.TabStop = false;
            this.groupBoxModuleConnection.Text = "COM settings";
            // 
            // button1
            // 
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Location = new System.Drawing.Point(6, 18);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(33, 33);
            this.button1.TabIndex = 25;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.ButtonUpdateComPorts_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(154, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 24;
            this.label2.Text = "Baud rate:";
            // 
            // cB_Baudrate
            // 
            this.cB_Baudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cB_Baudrate.FormattingEnabled = true;
            this.cB_Baudrate.Location = new System.Drawing.Point(210, 23);
            this.cB_Baudrate.Name = "cB_Baudrate";
            this.cB_Baudrate.Size = new System.Drawing.Size(70, 21);
            this.cB_Baudrate.TabIndex = 22;
            // 
            // button_Connect
            // 
            this.button_Connect.Location = new System.Drawing.Point(291, 22);
            this.button_Connect.Name = "button_Connect";
            this.button_Connect.Size = new System.Drawing.Size(78, 23);
            this.button_Connect.TabIndex = 21;
            this.button_Connect.Text = "Connect";
            this.button_Connect.UseVisualStyleBackColor = true;
            this.button_Connect.Click += new System.EventHandler(this.Button_Connect_Click);
            // 
            // labelComPort
            // 
            this.labelComPort.AutoSize = true;
            this.labelComPort.Location = new System.Drawing.Point(38, 27);
            this.labelComPort.Name = "labelComPort";
            this.labelComPort.Size = new System.Drawing.Size(29, 13);
            this.labelComPort.TabIndex = 20;
            this.labelComPort.Text = "Port:";
            // 
            // comboBox_COMPort
            // 
            this.comboBox_COMPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_COMPort.FormattingEnabled = true;
            this.comboBox_COMPort.Location = new System.Drawing.Point(67, 23);
            this.comboBox_COMPort.Name = "comboBox_COMPort";
            this.comboBox_COMPort.Size = new System.Drawing.Size(81, 21);
            this.comboBox_COMPort.TabIndex = 19;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 621);
            this.Controls.Add(this.ConfigMainPanel);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "IXTATRO 4.7.3324.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.configTab.ResumeLayout(false);
            this.groupBoxThyone.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxOutput.ResumeLayout(false);
            this.groupBoxOutput.PerformLayout();
            this.groupBoxBaudrate.ResumeLayout(false);
            this.groupBoxTypes.ResumeLayout(false);
            this.groupBoxFrequency.ResumeLayout(false);
            this.groupBoxFrequency.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ConfigMainPanel.ResumeLayout(false);
            this.ConfigMainPanel.PerformLayout();
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.groupBoxQualification.ResumeLayout(false);
            this.groupBoxQualification.PerformLayout();
            this.groupBoxModuleConnection.ResumeLayout(false);
            this.groupBoxModuleConnection.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
