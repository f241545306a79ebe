/*
 * Gathers time-to-fix measurement settings, shows measurement results, and hosts a checksum tool
 * for NMEA and OSP commands. The control does no measuring or checksum math itself. Button clicks
 * raise StartMeasurement, OpenLogFile, CalcNmeaChecksum or CalcOSPChecksum. A listener then reads
 * the parameter and command properties and writes results back through the Show, AddProtocol and
 * Custom setters. Most control access goes through GuiControl helpers, and every property reads a
 * control that InitializeComponent creates, so the constructor must run it first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace NMEA
{
    public class UtilityView : UserControl, IMeasurementView, ICustomCommandsView
    {
        [DllImport("user32.dll")]
        private static extern bool SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Raised by the same button whether its caption reads Start or Abort, so the listener has
        /// to decide which one the click means.
        /// </summary>
        public event EventHandler<EventArgs> StartMeasurement;
        public event EventHandler<EventArgs> OpenLogFile;
        public event EventHandler<EventArgs> CalcNmeaChecksum;
        public event EventHandler<EventArgs> CalcOSPChecksum;

        public UtilityView()
        {
            InitializeComponent();
        }

        public int AmountMeasurements
        {
            get
            {
                int result;
                // Text that is empty or not an integer gives 0, so "abc" and "" both read as 0 and
                // "5" reads as 5. A negative entry such as "-3" passes through unchanged.
                if (Int32.TryParse(GuiControl.GetTextBoxValue(textBoxAmountMeasurement), out result))
                {
                    return result;

                }
                return 0;
            }
            set { GuiControl.SetTextBoxValue(textBoxAmountMeasurement, value.ToString()); }
        }

        public int MaxTimeoutSec
        {
            get
            {
                int result;
                // Same parse rule as AmountMeasurement: unparsable text gives 0. The designer
                // presets the box to "30".
                if (Int32.TryParse(GuiControl.GetTextBoxValue(textBoxMaxTimeout), out result))
                {
                    return result;

                }
                return 0;
            }
            set { GuiControl.SetTextBoxValue(textBoxMaxTimeout, value.ToString()); }
        }


        public void EnableView(bool enable)
        {
            // Toggles the whole parameter group, including the fix type combo and the start
            // button, unlike EnableInput.
            GuiControl.SetControlEnabled(this.groupBoxParams, enable);
        }

        /// <summary>
        /// Disabling input also switches the caption to Abort, so the only button left enabled
        /// during a run can stop it. comboBoxFixType is not in this list and stays enabled.
        /// </summary>
        public void EnableInput(bool enable)
        {
            GuiControl.SetControlEnabled(this.textBoxMaxTimeout, enable);
            GuiControl.SetControlEnabled(this.textBoxAmountMeasurement, enable);
            GuiControl.SetControlEnabled(this.comboBoxTTFType, enable);

            if (enable == true) GuiControl.SetControlText(this.btnStartMeasurement, "Start");
            else GuiControl.SetControlText(this.btnStartMeasurement, "Abort");
        }

        public void ShowError(string errorMessage)
        {
            MessageBox.Show(errorMessage);
        }

        public string StartMode
        {
            get
            {
                // Returns the shown text of the start type combo. No item is preselected in
                // InitializeComponent, so this may be empty until the user picks one.
                return GuiControl.GetControlText(comboBoxTTFType);
            }
        }

        public string FixMode
        {
            get
            {
                return GuiControl.GetControlText(comboBoxFixType);
            }
        }

        public void ShowTimeToFix(int timeInMs)
        {
            GuiControl.SetTextBoxValue(this.textBoxTimeToFixAvrg, timeInMs.ToString());

        }


        public void ShowSuccessfullTTF(int successfulTTF)
        {
            GuiControl.SetTextBoxValue(this.textBoxTimeToFixSuccessAmount, successfulTTF.ToString());

        }

        public void ShowProgress(int part, int total)
        {

            // Part 0 re-initialises the bar with total. The separate check below then also steps
            // it, so calls for part 0 through total step total+1 times, with Step set to 1. Calls
            // with part above total do nothing.
            if (part == 0)
            {
                GuiControl.ProgressBarInit(this.progressBar, total, part, 0);

            }
            if (part <= total)
            {
                GuiControl.ProgressBarPerformStep(this.progressBar);

            }

        }

        public void AddProtocol(string text, bool clearBefore)
        {
            // Clearing runs before the write, so passing null text with clearBefore true just
            // empties the list.
            if (clearBefore == true)
            {
                GuiControl.ClearListBox(this.listboxMeasurementProtocol);
            }

            if (text != null)
            {
                GuiControl.WriteToListBox(this.listboxMeasurementProtocol, text, 0);
            }
        }

        private void BtnStartMeasurementOnClick(object sender, EventArgs e)
        {
            this.StartMeasurement?.Invoke(this, EventArgs.Empty);
        }
        #region CustomCommandsView


        /// <summary>
        /// Each Custom property mirrors one text box. The checksum, OSP length and full-frame boxes
        /// are read-only in the designer, so only these setters change them.
        /// </summary>
        public string CustomNmeaCommand
        {
            get
            {
                return GuiControl.GetControlText(this.textBox_NMEA_Command);
            }
            set
            {
                GuiControl.SetControlText(this.textBox_NMEA_Command, value);
            }
        }


        public string CustomNmeaChecksum
        {
            get
            {
                return GuiControl.GetControlText(this.textBox_NMEA_CheckSum);
            }
            set
            {
                GuiControl.SetControlText(this.textBox_NMEA_CheckSum, value);
            }
        }
        public string CustomCommandFullFrame
        {
            get
            {
                return GuiControl.GetControlText(this.textBoxNmeaFull);
            }
            set
            {
                GuiControl.SetControlText(this.textBoxNmeaFull, value);
            }
        }

        public string CustomOSPCommand
        {
            get
            {
                return GuiControl.GetControlText(this.textBox_OSP);
            }
            set
            {
                GuiControl.SetControlText(this.textBox_OSP, value);
            }
        }


        public string CustomOSPLength
        {
            get
            {
                return GuiControl.GetControlText(this.textBox_OSP_Length);
            }
            set
            {
                GuiControl.SetControlText(this.textBox_OSP_Length, value);
            }
        }

        public string CustomOSPChecksum
        {
            get
            {
                return GuiControl.GetControlText(this.textBox_OSP_Checksum);
            }
            set
            {
                GuiControl.SetControlText(this.textBox_OSP_Checksum, value);
            }
        }
        private void Button_CopyNMEAToClipboard_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText rejects an empty string, so an empty frame skips both the clear
            // and the copy. This reads Text directly rather than through GuiControl.
            if (this.textBoxNmeaFull.Text != String.Empty)
            {

                Clipboard.Clear();
                Clipboard.SetText(this.textBoxNmeaFull.Text);
            }
        }

        private void Button_CalcChecksumNMEA_Click(object sender, EventArgs e)
        {
            this.CalcNmeaChecksum?.Invoke(this, EventArgs.Empty);
        }

        private void Button_CalcChecksumOSP_Click(object sender, EventArgs e)
        {

            this.CalcOSPChecksum?.Invoke(this, EventArgs.Empty);
        }
        //method to check if a string only contains hex chars or not
        public static bool OnlyHexInString(string test)
        {
            // Anchors with \A and \Z and needs at least one hex digit, so "8100" matches while "81
            // 00" and "" do not. \Z also accepts one trailing newline, and a null argument makes
            // Regex.IsMatch throw.
            return Regex.IsMatch(test, @"\A\b[0-9a-fA-F]+\b\Z");
        }

        #endregion
        private void btnOpenLogFile_Click(object sender, EventArgs e)
        {
            this.OpenLogFile?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Owned components are released only on an explicit Dispose and only when the container
        /// exists. The base call then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Each container's layout is suspended while children are added and sized, then resumed in
        /// the same nesting so positions apply once. It also presets default texts: measurements
        /// "1", timeout "30", a sample NMEA command and an OSP payload.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainUtilityPanel = new System.Windows.Forms.Panel();
            this.groupBoxMeasurements = new System.Windows.Forms.GroupBox();
            this.groupBoxParams = new System.Windows.Forms.GroupBox();
            this.comboBoxFixType = new System.Windows.Forms.ComboBox();
            this.labelAmountMeasurement = new System.Windows.Forms.Label();
            this.textBoxAmountMeasurement = new System.Windows.Forms.TextBox();
            this.labelMaxTimeout = new System.Windows.Forms.Label();
            this.textBoxMaxTimeout = new System.Windows.Forms.TextBox();
            this.comboBoxTTFType = new System.Windows.Forms.ComboBox();
            this.btnStartMeasurement = new System.Windows.Forms.Button();
            this.groupBoxProtocol = new System.Windows.Forms.GroupBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.listboxMeasurementProtocol = new System.Windows.Forms.ListBox();
            this.groupBoxResult = new System.Windows.Forms.GroupBox();
            this.btnOpenLogFile = new System.Windows.Forms.Button();
            this.labelTimeToFixSuccessAmount = new System.Windows.Forms.Label();
            this.labelTimeToFixAvrg = new System.Windows.Forms.Label();
            this.textBoxTimeToFixAvrg = new System.Windows.Forms.TextBox();
            this.textBoxTimeToFixSuccessAmount = new System.Windows.Forms.TextBox();
            this.groupBoxChecksum = new System.Windows.Forms.GroupBox();
            this.textBoxNmeaFull = new System.Windows.Forms.TextBox();
            this.labelOSPChecksum = new System.Windows.Forms.Label();
            this.labelOSPLength = new System.Windows.Forms.Label();
            this.textBox_OSP_Postfix = new System.Windows.Forms.TextBox();
            this.textBox_OSP_Checksum = new System.Windows.Forms.TextBox();
            this.textBox_OSP_Length = new System.Windows.Forms.TextBox();
            this.textBox_OSP_Prefix = new System.Windows.Forms.TextBox();
            this.textBox_OSP = new System.Windows.Forms.TextBox();
            this.textBox_NMEA_CheckSum = new System.Windows.Forms.TextBox();
            this.textBox_NMEA_Command = new System.Windows.Forms.TextBox();
            this.button_CalcChecksumOSP = new System.Windows.Forms.Button();
            this.labelOSPPayload = new System.Windows.Forms.Label();
            this.button_cpyToClipboardNmea = new System.Windows.Forms.Button();
            this.button_CalcChecksumNmea = new System.Windows.Forms.Button();
            this.labenNMEAChecksum = new System.Windows.Forms.Label();
            this.labelNMEAPayload = new System.Windows.Forms.Label();
            this.mainUtilityPanel.SuspendLayout();
            this.groupBoxMeasurements.SuspendLayout();
            this.groupBoxParams.SuspendLayout();
            this.groupBoxProtocol.SuspendLayout();
            this.groupBoxResult.SuspendLayout();
            this.groupBoxChecksum.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainUtilityPanel
            // 
            this.mainUtilityPanel.Controls.Add(this.groupBoxMeasurements);
            this.mainUtilityPanel.Controls.Add(this.groupBoxChecksum);
            this.mainUtilityPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainUtilityPanel.Location = new System.Drawing.Point(0, 0);
            this.mainUtilityPanel.Name = "mainUtilityPanel";
            this.mainUtilityPanel.Size = new System.Drawing.Size(826, 496);
            this.mainUtilityPanel.TabIndex = 0;
            // 
            // groupBoxMeasurements
            // 
            this.groupBoxMeasurements.Controls.Add(this.groupBoxParams);
            this.groupBoxMeasurements.Controls.Add(this.groupBoxProtocol);
            this.groupBoxMeasurements.Controls.Add(this.groupBoxResult);
            this.groupBoxMeasurements.Location = new System.Drawing.Point(10, 10);
            this.groupBoxMeasurements.Name = "groupBoxMeasurements";
            this.groupBoxMeasurements.Size = new System.Drawing.Size(793, 174);
            this.groupBoxMeasurements.TabIndex = 0;
            this.groupBoxMeasurements.TabStop = false;
            this.groupBoxMeasurements.Text = "Measurement";
            // 
            // groupBoxParams
            // 
            this.groupBoxParams.Controls.Add(this.comboBoxFixType);
            this.groupBoxParams.Controls.Add(this.labelAmountMeasurement);
            this.groupBoxParams.Controls.Add(this.textBoxAmountMeasurement);
            this.groupBoxParams.Controls.Add(this.labelMaxTimeout);
            this.groupBoxParams.Controls.Add(this.textBoxMaxTimeout);
            this.groupBoxParams.Controls.Add(this.comboBoxTTFType);
            this.groupBoxParams.Controls.Add(this.btnStartMeasurement);
            this.groupBoxParams.Location = new System.Drawing.Point(10, 20);
            this.groupBoxParams.Name = "groupBoxParams";
            this.groupBoxParams.Size = new System.Drawing.Size(175, 148);
            this.groupBoxParams.TabIndex = 0;
            this.groupBoxParams.TabStop = false;
            this.groupBoxParams.Text = "Measurement parameters";
            // 
            // comboBoxFixType
            // 
            this.comboBoxFixType.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxFixType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFixType.FormattingEnabled = true;
            this.comboBoxFixType.Items.AddRange(new object[] {
            "2D fix",
            "3D fix"});
            this.comboBoxFixType.Location = new System.Drawing.Point(10, 108);
            this.comboBoxFixType.Name = "comboBoxFixType";
            this.comboBoxFixType.Size = new System.Drawing.Size(80, 21);
            this.comboBoxFixType.TabIndex = 6;
            // 
            // labelAmountMeasurement
            // 
            this.labelAmountMeasurement.Location = new System.Drawing.Point(10, 22);
            this.labelAmountMeasurement.Name = "labelAmountMeasurement";
            this.labelAmountMeasurement.Size = new System.Drawing.Size(90, 15);
            this.labelAmountMeasurement.TabIndex = 0;
            this.labelAmountMeasurement.Text = "#Measurements";
            // 
            // textBoxAmountMeasurement
            // 
            this.textBoxAmountMeasurement.Location = new System.Drawing.Point(100, 20);
            this.textBoxAmountMeasurement.Name = "textBoxAmountMeasurement";
            this.textBoxAmountMeasurement.Size = new System.Drawing.Size(60, 20);
            this.textBoxAmountMeasurement.TabIndex = 1;
            this.textBoxAmountMeasurement.Text = "1";
            // 
            // labelMaxTimeout
            // 
            this.labelMaxTimeout.Location = new System.Drawing.Point(10, 50);
            this.labelMaxTimeout.Name = "labelMaxTimeout";
            this.labelMaxTimeout.Size = new System.Drawing.Size(90, 15);
            this.labelMaxTimeout.TabIndex = 2;
            this.labelMaxTimeout.Text = "Max timeout (sec)";
            // 
            // textBoxMaxTimeout
            // 
            this.textBoxMaxTimeout.Location = new System.Drawing.Point(100, 48);
            this.textBoxMaxTimeout.Name = "textBoxMaxTimeout";
            this.textBoxMaxTimeout.Size = new System.Drawing.Size(60, 20);
            this.textBoxMaxTimeout.TabIndex = 3;
            this.textBoxMaxTimeout.Text = "30";
            // 
            // comboBoxTTFType
            // 
            this.comboBoxTTFType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTTFType.Items.AddRange(new object[] {
            "Hot start",
            "Warm start",
            "Cold start"});
            this.comboBoxTTFType.Location = new System.Drawing.Point(10, 80);
            this.comboBoxTTFType.Name = "comboBoxTTFType";
            this.comboBoxTTFType.Size = new System.Drawing.Size(80, 21);
            this.comboBoxTTFType.TabIndex = 4;
            // 
            // btnStartMeasurement
            // 
            this.btnStartMeasurement.Location = new System.Drawing.Point(100, 107);
            this.btnStartMeasurement.Name = "btnStartMeasurement";
            this.btnStartMeasurement.Size = new System.Drawing.Size(62, 22);
            this.btnStartMeasurement.TabIndex = 5;
            this.btnStartMeasurement.Text = "Start";
            this.btnStartMeasurement.Click += new System.EventHandler(this.BtnStartMeasurementOnClick);
            // 
            // groupBoxProtocol
            // 
            this.groupBoxProtocol.Controls.Add(this.progressBar);
            this.groupBoxProtocol.Controls.Add(this.listboxMeasurementProtocol);
            this.groupBoxProtocol.Location = new System.Drawing.Point(190, 20);
            this.groupBoxProtocol.Name = "groupBoxProtocol";
            this.groupBoxProtocol.Size = new System.Drawing.Size(373, 148);
            this.groupBoxProtocol.TabIndex = 1;
            this.groupBoxProtocol.TabStop = false;
            this.groupBoxProtocol.Text = "Measurement protocol";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(10, 127);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(357, 15);
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 0;
            // 
            // listboxMeasurementProtocol
            // 
            this.listboxMeasurementProtocol.HorizontalScrollbar = true;
            this.listboxMeasurementProtocol.Location = new System.Drawing.Point(10, 22);
            this.listboxMeasurementProtocol.Name = "listboxMeasurementProtocol";
            this.listboxMeasurementProtocol.Size = new System.Drawing.Size(357, 95);
            this.listboxMeasurementProtocol.TabIndex = 1;
            // 
            // groupBoxResult
            // 
            this.groupBoxResult.Controls.Add(this.btnOpenLogFile);
            this.groupBoxResult.Controls.Add(this.labelTimeToFixSuccessAmount);
            this.groupBoxResult.Controls.Add(this.labelTimeToFixAvrg);
            this.groupBoxResult.Controls.Add(this.textBoxTimeToFixAvrg);
            this.groupBoxResult.Controls.Add(this.textBoxTimeToFixSuccessAmount);
            this.groupBoxResult.Location = new System.Drawing.Point(575, 20);
            this.groupBoxResult.Name = "groupBoxResult";
            this.groupBoxResult.Size = new System.Drawing.Size(200, 117);
            this.groupBoxResult.TabIndex = 2;
            this.groupBoxResult.TabStop = false;
            this.groupBoxResult.Text = "Measurement result";
            // 
            // btnOpenLogFile
            // 
            this.btnOpenLogFile.Location = new System.Drawing.Point(9, 80);
            this.btnOpenLogFile.Name = "btnOpenLogFile";
            this.btnOpenLogFile.Size = new System.Drawing.Size(82, 23);
            this.btnOpenLogFile.TabIndex = 4;
            this.btnOpenLogFile.Text = "Open log file";
            this.btnOpenLogFile.UseVisualStyleBackColor = true;
            this.btnOpenLogFile.Click += new System.EventHandler(this.btnOpenLogFile_Click);
            // 
            // labelTimeToFixSuccessAmount
            // 
            this.labelTimeToFixSuccessAmount.Location = new System.Drawing.Point(6, 25);
            this.labelTimeToFixSuccessAmount.Name = "labelTimeToFixSuccessAmount";
            this.labelTimeToFixSuccessAmount.Size = new System.Drawing.Size(90, 15);
            this.labelTimeToFixSuccessAmount.TabIndex = 0;
            this.labelTimeToFixSuccessAmount.Text = "Successfull fixes:";
            // 
            // labelTimeToFixAvrg
            // 
            this.labelTimeToFixAvrg.Location = new System.Drawing.Point(6, 53);
            this.labelTimeToFixAvrg.Name = "labelTimeToFixAvrg";
            this.labelTimeToFixAvrg.Size = new System.Drawing.Size(110, 15);
            this.labelTimeToFixAvrg.TabIndex = 1;
            this.labelTimeToFixAvrg.Text = "Time To Fix Average:";
            // 
            // textBoxTimeToFixAvrg
            // 
            this.textBoxTimeToFixAvrg.Location = new System.Drawing.Point(116, 51);
            this.textBoxTimeToFixAvrg.Name = "textBoxTimeToFixAvrg";
            this.textBoxTimeToFixAvrg.ReadOnly = true;
            this.textBoxTimeToFixAvrg.Size = new System.Drawing.Size(60, 20);
            this.textBoxTimeToFixAvrg.TabIndex = 2;
            // 
            // textBoxTimeToFixSuccessAmount
            // 
            this.textBoxTimeToFixSuccessAmount.Location = new System.Drawing.Point(116, 23);
            this.textBoxTimeToFixSuccessAmount.Name = "textBoxTimeToFixSuccessAmount";
            this.textBoxTimeToFixSuccessAmount.ReadOnly = true;
            this.textBoxTimeToFixSuccessAmount.Size = new System.Drawing.Size(60, 20);
            this.textBoxTimeToFixSuccessAmount.TabIndex = 3;
            // 
            // groupBoxChecksum
            // 
            this.groupBoxChecksum.Controls.Add(this.textBoxNmeaFull);
            this.groupBoxChecksum.Controls.Add(this.labelOSPChecksum);
            this.groupBoxChecksum.Controls.Add(this.labelOSPLength);
            this.groupBoxChecksum.Controls.Add(this.textBox_OSP_Postfix);
            this.groupBoxChecksum.Controls.Add(this.textBox_OSP_Checksum);
            this.groupBoxChecksum.Controls.Add(this.textBox_OSP_Length);
            this.groupBoxChecksum.Controls.Add(this.textBox_OSP_Prefix);
            this.groupBoxChecksum.Controls.Add(this.textBox_OSP);
            this.groupBoxChecksum.Controls.Add(this.textBox_NMEA_CheckSum);
            this.groupBoxChecksum.Controls.Add(this.textBox_NMEA_Command);
            this.groupBoxChecksum.Controls.Add(this.button_CalcChecksumOSP);
            this.groupBoxChecksum.Controls.Add(this.labelOSPPayload);
            this.groupBoxChecksum.Controls.Add(this.button_cpyToClipboardNmea);
            this.groupBoxChecksum.Controls.Add(this.button_CalcChecksumNmea);
            this.groupBoxChecksum.Controls.Add(this.labenNMEAChecksum);
            this.groupBoxChecksum.Controls.Add(this.labelNMEAPayload);
            this.groupBoxChecksum.Location = new System.Drawing.Point(10, 197);
            this.groupBoxChecksum.Name = "groupBoxChecksum";
            this.groupBoxChecksum.Size = new System.Drawing.Size(793, 207);
            this.groupBoxChecksum.TabIndex = 0;
            this.groupBoxChecksum.TabStop = false;
            this.groupBoxChecksum.Text = "Checksum";
            // 
            // textBoxNmeaFull
            // 
            this.textBoxNmeaFull.Location = new System.Drawing.Point(9, 139);
            this.textBoxNmeaFull.Name = "textBoxNmeaFull";
            this.textBoxNmeaFull.ReadOnly = true;
            this.textBoxNmeaFull.Size = new System.Drawing.Size(650, 20);
            this.textBoxNmeaFull.TabIndex = 19;
            // 
            // labelOSPChecksum
            // 
            this.labelOSPChecksum.AutoSize = true;
            this.labelOSPChecksum.Location = new System.Drawing.Point(566, 74);
            this.labelOSPChecksum.Name = "labelOSPChecksum";
            this.labelOSPChecksum.Size = new System.Drawing.Size(82, 13);
            this.labelOSPChecksum.TabIndex = 18;
            this.labelOSPChecksum.Text = "OSP Checksum";
            // 
            // labelOSPLength
            // 
            this.labelOSPLength.AutoSize = true;
            this.labelOSPLength.Location = new System.Drawing.Point(41, 74);
            this.labelOSPLength.Name = "labelOSPLength";
            this.labelOSPLength.Size = new System.Drawing.Size(65, 13);
            this.labelOSPLength.TabIndex = 17;
            this.labelOSPLength.Text = "OSP Length";
            // 
            // textBox_OSP_Postfix
            // 
            this.textBox_OSP_Postfix.Location = new System.Drawing.Point(619, 89);
            this.textBox_OSP_Postfix.MaxLength = 1024;
            this.textBox_OSP_Postfix.Name = "textBox_OSP_Postfix";
            this.textBox_OSP_Postfix.ReadOnly = true;
            this.textBox_OSP_Postfix.Size = new System.Drawing.Size(40, 20);
            this.textBox_OSP_Postfix.TabIndex = 16;
            this.textBox_OSP_Postfix.Text = "B0B3";
            // 
            // textBox_OSP_Checksum
            // 
            this.textBox_OSP_Checksum.Location = new System.Drawing.Point(569, 89);
            this.textBox_OSP_Checksum.MaxLength = 1024;
            this.textBox_OSP_Checksum.Name = "textBox_OSP_Checksum";
            this.textBox_OSP_Checksum.ReadOnly = true;
            this.textBox_OSP_Checksum.Size = new System.Drawing.Size(44, 20);
            this.textBox_OSP_Checksum.TabIndex = 15;
            this.textBox_OSP_Checksum.Text = "0000";
            // 
            // textBox_OSP_Length
            // 
            this.textBox_OSP_Length.Location = new System.Drawing.Point(59, 89);
            this.textBox_OSP_Length.MaxLength = 1024;
            this.textBox_OSP_Length.Name = "textBox_OSP_Length";
            this.textBox_OSP_Length.ReadOnly = true;
            this.textBox_OSP_Length.Size = new System.Drawing.Size(44, 20);
            this.textBox_OSP_Length.TabIndex = 14;
            this.textBox_OSP_Length.Text = "0018";
            // 
            // textBox_OSP_Prefix
            // 
            this.textBox_OSP_Prefix.Location = new System.Drawing.Point(9, 89);
            this.textBox_OSP_Prefix.MaxLength = 1024;
            this.textBox_OSP_Prefix.Name = "textBox_OSP_Prefix";
            this.textBox_OSP_Prefix.ReadOnly = true;
            this.textBox_OSP_Prefix.Size = new System.Drawing.Size(44, 20);
            this.textBox_OSP_Prefix.TabIndex = 13;
            this.textBox_OSP_Prefix.Text = "A0A2";
            // 
            // textBox_OSP
            // 
            this.textBox_OSP.Location = new System.Drawing.Point(115, 89);
            this.textBox_OSP.MaxLength = 1024;
            this.textBox_OSP.Name = "textBox_OSP";
            this.textBox_OSP.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.textBox_OSP.Size = new System.Drawing.Size(448, 20);
            this.textBox_OSP.TabIndex = 7;
            this.textBox_OSP.Text = "81 00 01 01 01 01 01 01 05 01 01 01 01 01 00 01 00 01 00 01 01 01 12 C0";
            // 
            // textBox_NMEA_CheckSum
            // 
            this.textBox_NMEA_CheckSum.Location = new System.Drawing.Point(569, 38);
            this.textBox_NMEA_CheckSum.Name = "textBox_NMEA_CheckSum";
            this.textBox_NMEA_CheckSum.ReadOnly = true;
            this.textBox_NMEA_CheckSum.Size = new System.Drawing.Size(90, 20);
            this.textBox_NMEA_CheckSum.TabIndex = 2;
            // 
            // textBox_NMEA_Command
            // 
            this.textBox_NMEA_Command.Location = new System.Drawing.Point(9, 38);
            this.textBox_NMEA_Command.MaxLength = 1024;
            this.textBox_NMEA_Command.Name = "textBox_NMEA_Command";
            this.textBox_NMEA_Command.Size = new System.Drawing.Size(554, 20);
            this.textBox_NMEA_Command.TabIndex = 1;
            this.textBox_NMEA_Command.Text = "$PSRF125";
            // 
            // button_CalcChecksumOSP
            // 
            this.button_CalcChecksumOSP.Location = new System.Drawing.Point(669, 88);
            this.button_CalcChecksumOSP.Name = "button_CalcChecksumOSP";
            this.button_CalcChecksumOSP.Size = new System.Drawing.Size(106, 23);
            this.button_CalcChecksumOSP.TabIndex = 9;
            this.button_CalcChecksumOSP.Text = "Calc Checksum";
            this.button_CalcChecksumOSP.UseVisualStyleBackColor = true;
            this.button_CalcChecksumOSP.Click += new System.EventHandler(this.Button_CalcChecksumOSP_Click);
            // 
            // labelOSPPayload
            // 
            this.labelOSPPayload.AutoSize = true;
            this.labelOSPPayload.Location = new System.Drawing.Point(112, 74);
            this.labelOSPPayload.Name = "labelOSPPayload";
            this.labelOSPPayload.Size = new System.Drawing.Size(354, 13);
            this.labelOSPPayload.TabIndex = 8;
            this.labelOSPPayload.Text = "OSP Command and Payload (hex input, without 0x spaces will be ignored)";
            // 
            // button_cpyToClipboardNmea
            // 
            this.button_cpyToClipboardNmea.Location = new System.Drawing.Point(669, 137);
            this.button_cpyToClipboardNmea.Name = "button_cpyToClipboardNmea";
            this.button_cpyToClipboardNmea.Size = new System.Drawing.Size(106, 23);
            this.button_cpyToClipboardNmea.TabIndex = 6;
            this.button_cpyToClipboardNmea.Text = "CopyToClipboard";
            this.button_cpyToClipboardNmea.UseVisualStyleBackColor = true;
            this.button_cpyToClipboardNmea.Click += new System.EventHandler(this.Button_CopyNMEAToClipboard_Click);
            // 
            // button_CalcChecksumNmea
            // 
            this.button_CalcChecksumNmea.Location = new System.Drawing.Point(669, 37);
            this.button_CalcChecksumNmea.Name = "button_CalcChecksumNmea";
            this.button_CalcChecksumNmea.Size = new System.Drawing.Size(106, 23);
            this.button_CalcChecksumNmea.TabIndex = 5;
            this.button_CalcChecksumNmea.Text = "Calc Checksum";
            this.button_CalcChecksumNmea.UseVisualStyleBackColor = true;
            this.button_CalcChecksumNmea.Click += new System.EventHandler(this.Button_CalcChecksumNMEA_Click);
            // 
            // labenNMEAChecksum
            // 
            this.labenNMEAChecksum.AutoSize = true;
            this.labenNMEAChecksum.Location = new System.Drawing.Point(566, 22);
            this.labenNMEAChecksum.Name = "labenNMEAChecksum";
            this.labenNMEAChecksum.Size = new System.Drawing.Size(93, 13);
            this.labenNMEAChecksum.TabIndex = 4;
            this.labenNMEAChecksum.Text = "NMEA CheckSum";
            // 
            // labelNMEAPayload
            // 
            this.labelNMEAPayload.AutoSize = true;
            this.labelNMEAPayload.Location = new System.Drawing.Point(6, 22);
            this.labelNMEAPayload.Name = "labelNMEAPayload";
            this.labelNMEAPayload.Size = new System.Drawing.Size(164, 13);
            this.labelNMEAPayload.TabIndex = 3;
            this.labelNMEAPayload.Text = "NMEA Command (ascii text input)";
            // 
            // UtilityView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainUtilityPanel);
            this.Name = "UtilityView";
            this.Size = new System.Drawing.Size(826, 496);
            this.mainUtilityPanel.ResumeLayout(false);
            this.groupBoxMeasurements.ResumeLayout(false);
            this.groupBoxParams.ResumeLayout(false);
            this.groupBoxParams.PerformLayout();
            this.groupBoxProtocol.ResumeLayout(false);
            this.groupBoxResult.ResumeLayout(false);
            this.groupBoxResult.PerformLayout();
            this.groupBoxChecksum.ResumeLayout(false);
            this.groupBoxChecksum.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #region Member Variables

        /// <summary>
        /// Checked for null in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel mainUtilityPanel;
        private System.Windows.Forms.GroupBox groupBoxMeasurements;
        private System.Windows.Forms.GroupBox groupBoxParams;
        private System.Windows.Forms.GroupBox groupBoxProtocol;
        private System.Windows.Forms.GroupBox groupBoxResult;
        private System.Windows.Forms.Label labelAmountMeasurement;
        private System.Windows.Forms.Label labelMaxTimeout;
        private System.Windows.Forms.Label labelTimeToFixSuccessAmount;
        private System.Windows.Forms.Label labelTimeToFixAvrg;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.ListBox listboxMeasurementProtocol;
        private System.Windows.Forms.TextBox textBoxAmountMeasurement;
        private System.Windows.Forms.TextBox textBoxMaxTimeout;
        private System.Windows.Forms.TextBox textBoxTimeToFixAvrg;
        private System.Windows.Forms.TextBox textBoxTimeToFixSuccessAmount;
        private System.Windows.Forms.ComboBox comboBoxTTFType;
        private System.Windows.Forms.Button btnStartMeasurement;
        private System.Windows.Forms.GroupBox groupBoxChecksum;
        private System.Windows.Forms.Label labenNMEAChecksum;
        private System.Windows.Forms.Label labelNMEAPayload;
        private System.Windows.Forms.Label labelOSPChecksum;
        private System.Windows.Forms.Label labelOSPLength;

        /// <summary>
        /// The OSP prefix and postfix boxes are read-only and display only; no property reads them.
        /// </summary>
        private System.Windows.Forms.TextBox textBox_OSP_Postfix;
        private System.Windows.Forms.TextBox textBox_OSP_Checksum;
        private System.Windows.Forms.TextBox textBox_OSP_Length;
        private System.Windows.Forms.TextBox textBox_OSP_Prefix;
        private System.Windows.Forms.TextBox textBox_OSP;
        private System.Windows.Forms.TextBox textBox_NMEA_CheckSum;
        private System.Windows.Forms.TextBox textBox_NMEA_Command;
        private System.Windows.Forms.Button button_CalcChecksumOSP;
        private System.Windows.Forms.Label labelOSPPayload;
        private System.Windows.Forms.Button button_cpyToClipboardNmea;
        private System.Windows.Forms.Button button_CalcChecksumNmea;
        /// <summary>
        /// Filled through CustomCommandFullFrame and read by the copy-to-clipboard handler.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxNmeaFull;
        /// <summary>
        /// Read through FixMode.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxFixType;
        private System.Windows.Forms.Button btnOpenLogFile;
        #endregion
    }
}
