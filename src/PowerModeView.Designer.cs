namespace NMEA
{
    internal partial class PowerModeView
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PowerModeView));
            this.groupBoxPTFParams = new System.Windows.Forms.GroupBox();
            this.labelPTFPeriod = new System.Windows.Forms.Label();
            this.labelPTFMaxSearchTime = new System.Windows.Forms.Label();
            this.labelPTFMaxOffTime = new System.Windows.Forms.Label();
            this.labelPTFUserOptions = new System.Windows.Forms.Label();
            this.textBoxPTFPeriod = new System.Windows.Forms.TextBox();
            this.textBoxPTFMaxSearchTime = new System.Windows.Forms.TextBox();
            this.textBoxPTFMaxOffTime = new System.Windows.Forms.TextBox();
            this.textBoxPTFUserOptions = new System.Windows.Forms.TextBox();
            this.groupBoxATPParams = new System.Windows.Forms.GroupBox();
            this.labelTrickleDutyCycle = new System.Windows.Forms.Label();
            this.labelTrickleOnTime = new System.Windows.Forms.Label();
            this.labelTrickleMaxOffTime = new System.Windows.Forms.Label();
            this.labelTrickleMaxSearchTime = new System.Windows.Forms.Label();
            this.textBoxTrickleDutyCycle = new System.Windows.Forms.TextBox();
            this.textBoxTrickleOnTime = new System.Windows.Forms.TextBox();
            this.textBoxTrickleMaxOffTime = new System.Windows.Forms.TextBox();
            this.textBoxTrickleMaxSearchTime = new System.Windows.Forms.TextBox();
            this.groupBoxPowerModes = new System.Windows.Forms.GroupBox();
            this.radioButtonFullPower = new System.Windows.Forms.RadioButton();
            this.radioButtonPTF = new System.Windows.Forms.RadioButton();
            this.radioButtonTrickle = new System.Windows.Forms.RadioButton();
            this.radioButtonLowPower = new System.Windows.Forms.RadioButton();
            this.groupBoxPowerModeParams = new System.Windows.Forms.GroupBox();
            this.textBoxPTFOptions = new System.Windows.Forms.TextBox();
            this.comboBoxTrickleOnTime = new System.Windows.Forms.ComboBox();
            this.textBoxMicroControl = new System.Windows.Forms.TextBox();
            this.textBoxMicroTimeout = new System.Windows.Forms.TextBox();
            this.textBoxMaxOffTime = new System.Windows.Forms.TextBox();
            this.textBoxMaxSearchTime = new System.Windows.Forms.TextBox();
            this.textBoxUseMask = new System.Windows.Forms.TextBox();
            this.textBoxRate = new System.Windows.Forms.TextBox();
            this.textBoxVersion = new System.Windows.Forms.TextBox();
            this.comboBoxModeFeature = new System.Windows.Forms.ComboBox();
            this.comboBoxPowerMode = new System.Windows.Forms.ComboBox();
            this.labelPTFOption = new System.Windows.Forms.Label();
            this.labelPowerOn = new System.Windows.Forms.Label();
            this.labelMicroControl = new System.Windows.Forms.Label();
            this.labelMicroTimeout = new System.Windows.Forms.Label();
            this.labelMaxOffTime = new System.Windows.Forms.Label();
            this.labelMaxSearchTime = new System.Windows.Forms.Label();
            this.labelUseMaks = new System.Windows.Forms.Label();
            this.labelRate = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelfeature = new System.Windows.Forms.Label();
            this.labelPowerMode = new System.Windows.Forms.Label();
            this.btnSetMode = new System.Windows.Forms.Button();
            this.groupBoxFullPowerModeParams = new System.Windows.Forms.GroupBox();
            this.labelFullPowerFeature = new System.Windows.Forms.Label();
            this.comboBoxFullPowerFeature = new System.Windows.Forms.ComboBox();
            this.groupBoxPTFParams.SuspendLayout();
            this.groupBoxATPParams.SuspendLayout();
            this.groupBoxPowerModes.SuspendLayout();
            this.groupBoxPowerModeParams.SuspendLayout();
            this.groupBoxFullPowerModeParams.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxPTFParams
            // 
            this.groupBoxPTFParams.Controls.Add(this.labelPTFPeriod);
            this.groupBoxPTFParams.Controls.Add(this.labelPTFMaxSearchTime);
            this.groupBoxPTFParams.Controls.Add(this.labelPTFMaxOffTime);
            this.groupBoxPTFParams.Controls.Add(this.textBoxPTFPeriod);
            this.groupBoxPTFParams.Controls.Add(this.textBoxPTFMaxSearchTime);
            this.groupBoxPTFParams.Controls.Add(this.textBoxPTFMaxOffTime);
            this.groupBoxPTFParams.Controls.Add(this.labelPTFUserOptions);
            this.groupBoxPTFParams.Controls.Add(this.textBoxPTFUserOptions);
            this.groupBoxPTFParams.Location = new System.Drawing.Point(10, 100);
            this.groupBoxPTFParams.Name = "groupBoxPTFParams";
            this.groupBoxPTFParams.Size = new System.Drawing.Size(220, 117);
            this.groupBoxPTFParams.TabIndex = 1;
            this.groupBoxPTFParams.TabStop = false;
            this.groupBoxPTFParams.Text = "Push To Fix parameters";
            this.groupBoxPTFParams.Visible = false;
            // 
            // labelPTFPeriod
            // 
            this.labelPTFPeriod.AutoSize = true;
            this.labelPTFPeriod.Location = new System.Drawing.Point(10, 20);
            this.labelPTFPeriod.Name = "labelPTFPeriod";
            this.labelPTFPeriod.Size = new System.Drawing.Size(110, 13);
            this.labelPTFPeriod.TabIndex = 0;
            this.labelPTFPeriod.Text = "Push To Fix Period (s)";
            // 
            // labelPTFMaxSearchTime
            // 
            this.labelPTFMaxSearchTime.AutoSize = true;
            this.labelPTFMaxSearchTime.Location = new System.Drawing.Point(10, 60);
            this.labelPTFMaxSearchTime.Name = "labelPTFMaxSearchTime";
            this.labelPTFMaxSearchTime.Size = new System.Drawing.Size(104, 13);
            this.labelPTFMaxSearchTime.TabIndex = 1;
            this.labelPTFMaxSearchTime.Text = "Max Search Time (s)";
            // 
            // labelPTFMaxOffTime
            // 
            this.labelPTFMaxOffTime.AutoSize = true;
            this.labelPTFMaxOffTime.Location = new System.Drawing.Point(10, 40);
            this.labelPTFMaxOffTime.Name = "labelPTFMaxOffTime";
            this.labelPTFMaxOffTime.Size = new System.Drawing.Size(78, 13);
            this.labelPTFMaxOffTime.TabIndex = 2;
            this.labelPTFMaxOffTime.Text = "Max off time (s)";
            // 
            // labelPTFUserOptions
            // 
            this.labelPTFUserOptions.AutoSize = true;
            this.labelPTFUserOptions.Location = new System.Drawing.Point(10, 80);
            this.labelPTFUserOptions.Name = "labelPTFUserOptions";
            this.labelPTFUserOptions.Size = new System.Drawing.Size(110, 13);
            this.labelPTFUserOptions.TabIndex = 3;
            this.labelPTFUserOptions.Text = "User Options (0 - 255)";
            // 
            // textBoxPTFPeriod
            // 
            this.textBoxPTFPeriod.Location = new System.Drawing.Point(130, 18);
            this.textBoxPTFPeriod.MaxLength = 20;
            this.textBoxPTFPeriod.Name = "textBoxPTFPeriod";
            this.textBoxPTFPeriod.Size = new System.Drawing.Size(50, 20);
            this.textBoxPTFPeriod.TabIndex = 4;
            this.textBoxPTFPeriod.Text = "10";
            // 
            // textBoxPTFMaxSearchTime
            // 
            this.textBoxPTFMaxSearchTime.Location = new System.Drawing.Point(130, 58);
            this.textBoxPTFMaxSearchTime.MaxLength = 20;
            this.textBoxPTFMaxSearchTime.Name = "textBoxPTFMaxSearchTime";
            this.textBoxPTFMaxSearchTime.Size = new System.Drawing.Size(50, 20);
            this.textBoxPTFMaxSearchTime.TabIndex = 5;
            this.textBoxPTFMaxSearchTime.Text = "120";
            // 
            // textBoxPTFMaxOffTime
            // 
            this.textBoxPTFMaxOffTime.Location = new System.Drawing.Point(130, 38);
            this.textBoxPTFMaxOffTime.MaxLength = 20;
            this.textBoxPTFMaxOffTime.Name = "textBoxPTFMaxOffTime";
            this.textBoxPTFMaxOffTime.Size = new System.Drawing.Size(50, 20);
            this.textBoxPTFMaxOffTime.TabIndex = 6;
            this.textBoxPTFMaxOffTime.Text = "30";
            // 
            // textBoxPTFUserOptions
            // 
            this.textBoxPTFUserOptions.Location = new System.Drawing.Point(130, 78);
            this.textBoxPTFUserOptions.MaxLength = 20;
            this.textBoxPTFUserOptions.Name = "textBoxPTFUserOptions";
            this.textBoxPTFUserOptions.Size = new System.Drawing.Size(50, 20);
            this.textBoxPTFUserOptions.TabIndex = 7;
            this.textBoxPTFUserOptions.Text = "0";
            // 
            // groupBoxATPParams
            // 
            this.groupBoxATPParams.Controls.Add(this.labelTrickleDutyCycle);
            this.groupBoxATPParams.Controls.Add(this.labelTrickleOnTime);
            this.groupBoxATPParams.Controls.Add(this.labelTrickleMaxOffTime);
            this.groupBoxATPParams.Controls.Add(this.labelTrickleMaxSearchTime);
            this.groupBoxATPParams.Controls.Add(this.textBoxTrickleDutyCycle);
            this.groupBoxATPParams.Controls.Add(this.textBoxTrickleOnTime);
            this.groupBoxATPParams.Controls.Add(this.textBoxTrickleMaxOffTime);
            this.groupBoxATPParams.Controls.Add(this.textBoxTrickleMaxSearchTime);
            this.groupBoxATPParams.Location = new System.Drawing.Point(10, 100);
            this.groupBoxATPParams.Name = "groupBoxATPParams";
            this.groupBoxATPParams.Size = new System.Drawing.Size(220, 117);
            this.groupBoxATPParams.TabIndex = 1;
            this.groupBoxATPParams.TabStop = false;
            this.groupBoxATPParams.Text = "Trickle Parameters";
            this.groupBoxATPParams.Visible = false;
            // 
            // labelTrickleDutyCycle
            // 
            this.labelTrickleDutyCycle.AutoSize = true;
            this.labelTrickleDutyCycle.Location = new System.Drawing.Point(10, 20);
            this.labelTrickleDutyCycle.Name = "labelTrickleDutyCycle";
            this.labelTrickleDutyCycle.Size = new System.Drawing.Size(44, 13);
            this.labelTrickleDutyCycle.TabIndex = 0;
            this.labelTrickleDutyCycle.Text = "Rate (s)";
            // 
            // labelTrickleOnTime
            // 
            this.labelTrickleOnTime.AutoSize = true;
            this.labelTrickleOnTime.Location = new System.Drawing.Point(10, 40);
            this.labelTrickleOnTime.Name = "labelTrickleOnTime";
            this.labelTrickleOnTime.Size = new System.Drawing.Size(86, 13);
            this.labelTrickleOnTime.TabIndex = 1;
            this.labelTrickleOnTime.Text = "RF On Time (ms)";
            // 
            // labelTrickleMaxOffTime
            // 
            this.labelTrickleMaxOffTime.AutoSize = true;
            this.labelTrickleMaxOffTime.Location = new System.Drawing.Point(10, 60);
            this.labelTrickleMaxOffTime.Name = "labelTrickleMaxOffTime";
            this.labelTrickleMaxOffTime.Size = new System.Drawing.Size(84, 13);
            this.labelTrickleMaxOffTime.TabIndex = 2;
            this.labelTrickleMaxOffTime.Text = "Max Off Time (s)";
            // 
            // labelTrickleMaxSearchTime
            // 
            this.labelTrickleMaxSearchTime.AutoSize = true;
            this.labelTrickleMaxSearchTime.Location = new System.Drawing.Point(10, 80);
            this.labelTrickleMaxSearchTime.Name = "labelTrickleMaxSearchTime";
            this.labelTrickleMaxSearchTime.Size = new System.Drawing.Size(104, 13);
            this.labelTrickleMaxSearchTime.TabIndex = 3;
            this.labelTrickleMaxSearchTime.Text = "Max Search Time (s)";
            // 
            // textBoxTrickleDutyCycle
            // 
            this.textBoxTrickleDutyCycle.Location = new System.Drawing.Point(130, 18);
            this.textBoxTrickleDutyCycle.MaxLength = 20;
            this.textBoxTrickleDutyCycle.Name = "textBoxTrickleDutyCycle";
            this.textBoxTrickleDutyCycle.Size = new System.Drawing.Size(50, 20);
            this.textBoxTrickleDutyCycle.TabIndex = 4;
            this.textBoxTrickleDutyCycle.Text = "1";
            // 
            // textBoxTrickleOnTime
            // 
            this.textBoxTrickleOnTime.Location = new System.Drawing.Point(130, 38);
            this.textBoxTrickleOnTime.MaxLength = 20;
            this.textBoxTrickleOnTime.Name = "textBoxTrickleOnTime";
            this.textBoxTrickleOnTime.Size = new System.Drawing.Size(50, 20);
            this.textBoxTrickleOnTime.TabIndex = 5;
            this.textBoxTrickleOnTime.Text = "200";
            // 
            // textBoxTrickleMaxOffTime
            // 
            this.textBoxTrickleMaxOffTime.Location = new System.Drawing.Point(130, 58);
            this.textBoxTrickleMaxOffTime.MaxLength = 20;
            this.textBoxTrickleMaxOffTime.Name = "textBoxTrickleMaxOffTime";
            this.textBoxTrickleMaxOffTime.Size = new System.Drawing.Size(50, 20);
            this.textBoxTrickleMaxOffTime.TabIndex = 6;
            this.textBoxTrickleMaxOffTime.Text = "30";
            // 
            // textBoxTrickleMaxSearchTime
            // 
            this.textBoxTrickleMaxSearchTime.Location = new System.Drawing.Point(130, 78);
            this.textBoxTrickleMaxSearchTime.MaxLength = 20;
            this.textBoxTrickleMaxSearchTime.Name = "textBoxTrickleMaxSearchTime";
            this.textBoxTrickleMaxSearchTime.Size = new System.Drawing.Size(50, 20);
            this.textBoxTrickleMaxSearchTime.TabIndex = 7;
            this.textBoxTrickleMaxSearchTime.Text = "120";
            // 
            // groupBoxPowerModes
            // 
            this.groupBoxPowerModes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPowerModes.Controls.Add(this.radioButtonFullPower);
            this.groupBoxPowerModes.Controls.Add(this.radioButtonPTF);
            this.groupBoxPowerModes.Controls.Add(this.radioButtonTrickle);
            this.groupBoxPowerModes.Location = new System.Drawing.Point(10, 10);
            this.groupBoxPowerModes.Name = "groupBoxPowerModes";
            this.groupBoxPowerModes.Size = new System.Drawing.Size(282, 70);
            this.groupBoxPowerModes.TabIndex = 0;
            this.groupBoxPowerModes.TabStop = false;
            this.groupBoxPowerModes.Text = "Low Power Modes";
            // 
            // radioButtonFullPower
            // 
            this.radioButtonFullPower.AutoSize = true;
            this.radioButtonFullPower.Location = new System.Drawing.Point(6, 43);
            this.radioButtonFullPower.Name = "radioButtonFullPower";
            this.radioButtonFullPower.Size = new System.Drawing.Size(74, 17);
            this.radioButtonFullPower.TabIndex = 2;
            this.radioButtonFullPower.TabStop = true;
            this.radioButtonFullPower.Text = "Full Power";
            this.radioButtonFullPower.UseVisualStyleBackColor = true;
            this.radioButtonFullPower.CheckedChanged += new System.EventHandler(this.radioButtonPTF_CheckedChanged);
            // 
            // radioButtonPTF
            // 
            this.radioButtonPTF.AutoSize = true;
            this.radioButtonPTF.Location = new System.Drawing.Point(6, 20);
            this.radioButtonPTF.Name = "radioButtonPTF";
            this.radioButtonPTF.Size = new System.Drawing.Size(81, 17);
            this.radioButtonPTF.TabIndex = 0;
            this.radioButtonPTF.TabStop = true;
            this.radioButtonPTF.Text = "Push To Fix";
            this.radioButtonPTF.UseVisualStyleBackColor = true;
            this.radioButtonPTF.CheckedChanged += new System.EventHandler(this.radioButtonPTF_CheckedChanged);
            // 
            // radioButtonTrickle
            // 
            this.radioButtonTrickle.AutoSize = true;
            this.radioButtonTrickle.Location = new System.Drawing.Point(110, 20);
            this.radioButtonTrickle.Name = "radioButtonTrickle";
            this.radioButtonTrickle.Size = new System.Drawing.Size(87, 17);
            this.radioButtonTrickle.TabIndex = 1;
            this.radioButtonTrickle.TabStop = true;
            this.radioButtonTrickle.Text = "Trickle Mode";
            this.radioButtonTrickle.UseVisualStyleBackColor = true;
            this.radioButtonTrickle.CheckedChanged += new System.EventHandler(this.radioButtonPTF_CheckedChanged);
            // 
            // radioButtonLowPower
            // 
            this.radioButtonLowPower.AutoSize = true;
            this.radioButtonLowPower.Location = new System.Drawing.Point(6, 40);
            this.radioButtonLowPower.Name = "radioButtonLowPower";
            this.radioButtonLowPower.Size = new System.Drawing.Size(108, 17);
            this.radioButtonLowPower.TabIndex = 1;
            this.radioButtonLowPower.TabStop = true;
            this.radioButtonLowPower.Text = "Low Power Mode";
            this.radioButtonLowPower.UseVisualStyleBackColor = true;
            this.radioButtonLowPower.CheckedChanged += new System.EventHandler(this.radioButtonPTF_CheckedChanged);
            // 
            // groupBoxPowerModeParams
            // 
            this.groupBoxPowerModeParams.Controls.Add(this.textBoxPTFOptions);
            this.groupBoxPowerModeParams.Controls.Add(this.comboBoxTrickleOnTime);
            this.groupBoxPowerModeParams.Controls.Add(this.textBoxMicroControl);
            this.groupBoxPowerModeParams.Controls.Add(this.textBoxMicroTimeout);
            this.groupBoxPowerModeParams.Controls.Add(this.textBoxMaxOffTime);
            this.groupBoxPowerModeParams.Controls.Add(this.textBoxMaxSearchTime);
            this.groupBoxPowerModeParams.Controls.Add(this.textBoxUseMask);
            this.groupBoxPowerModeParams.Controls.Add(this.textBoxRate);
            this.groupBoxPowerModeParams.Controls.Add(this.textBoxVersion);
            this.groupBoxPowerModeParams.Controls.Add(this.comboBoxModeFeature);
            this.groupBoxPowerModeParams.Controls.Add(this.comboBoxPowerMode);
            this.groupBoxPowerModeParams.Controls.Add(this.labelPTFOption);
            this.groupBoxPowerModeParams.Controls.Add(this.labelPowerOn);
            this.groupBoxPowerModeParams.Controls.Add(this.labelMicroControl);
            this.groupBoxPowerModeParams.Controls.Add(this.labelMicroTimeout);
            this.groupBoxPowerModeParams.Controls.Add(this.labelMaxOffTime);
            this.groupBoxPowerModeParams.Controls.Add(this.labelMaxSearchTime);
            this.groupBoxPowerModeParams.Controls.Add(this.labelUseMaks);
            this.groupBoxPowerModeParams.Controls.Add(this.labelRate);
            this.groupBoxPowerModeParams.Controls.Add(this.labelVersion);
            this.groupBoxPowerModeParams.Controls.Add(this.labelfeature);
            this.groupBoxPowerModeParams.Controls.Add(this.labelPowerMode);
            this.groupBoxPowerModeParams.Location = new System.Drawing.Point(10, 100);
            this.groupBoxPowerModeParams.Name = "groupBoxPowerModeParams";
            this.groupBoxPowerModeParams.Size = new System.Drawing.Size(220, 336);
            this.groupBoxPowerModeParams.TabIndex = 1;
            this.groupBoxPowerModeParams.TabStop = false;
            this.groupBoxPowerModeParams.Text = "Power modes parameters";
            this.groupBoxPowerModeParams.Visible = false;
            // 
            // textBoxPTFOptions
            // 
            this.textBoxPTFOptions.Location = new System.Drawing.Point(120, 267);
            this.textBoxPTFOptions.Name = "textBoxPTFOptions";
            this.textBoxPTFOptions.Size = new System.Drawing.Size(89, 20);
            this.textBoxPTFOptions.TabIndex = 21;
            this.textBoxPTFOptions.Text = "0";
            // 
            // comboBoxTrickleOnTime
            // 
            this.comboBoxTrickleOnTime.FormattingEnabled = true;
            this.comboBoxTrickleOnTime.Items.AddRange(new object[] {
            "100",
            "200",
            "300",
            "400",
            "500",
            "600",
            "700",
            "800"});
            this.comboBoxTrickleOnTime.Location = new System.Drawing.Point(120, 242);
            this.comboBoxTrickleOnTime.Name = "comboBoxTrickleOnTime";
            this.comboBoxTrickleOnTime.Size = new System.Drawing.Size(89, 21);
            this.comboBoxTrickleOnTime.TabIndex = 20;
            // 
            // textBoxMicroControl
            // 
            this.textBoxMicroControl.Location = new System.Drawing.Point(120, 218);
            this.textBoxMicroControl.Name = "textBoxMicroControl";
            this.textBoxMicroControl.Size = new System.Drawing.Size(89, 20);
            this.textBoxMicroControl.TabIndex = 19;
            this.textBoxMicroControl.Text = "0";
            // 
            // textBoxMicroTimeout
            // 
            this.textBoxMicroTimeout.Location = new System.Drawing.Point(120, 192);
            this.textBoxMicroTimeout.Name = "textBoxMicroTimeout";
            this.textBoxMicroTimeout.Size = new System.Drawing.Size(89, 20);
            this.textBoxMicroTimeout.TabIndex = 18;
            this.textBoxMicroTimeout.Text = "0";
            // 
            // textBoxMaxOffTime
            // 
            this.textBoxMaxOffTime.Location = new System.Drawing.Point(120, 167);
            this.textBoxMaxOffTime.Name = "textBoxMaxOffTime";
            this.textBoxMaxOffTime.Size = new System.Drawing.Size(89, 20);
            this.textBoxMaxOffTime.TabIndex = 17;
            this.textBoxMaxOffTime.Text = "120";
            // 
            // textBoxMaxSearchTime
            // 
            this.textBoxMaxSearchTime.Location = new System.Drawing.Point(120, 142);
            this.textBoxMaxSearchTime.Name = "textBoxMaxSearchTime";
            this.textBoxMaxSearchTime.Size = new System.Drawing.Size(89, 20);
            this.textBoxMaxSearchTime.TabIndex = 16;
            this.textBoxMaxSearchTime.Text = "6";
            // 
            // textBoxUseMask
            // 
            this.textBoxUseMask.Location = new System.Drawing.Point(120, 117);
            this.textBoxUseMask.Name = "textBoxUseMask";
            this.textBoxUseMask.Size = new System.Drawing.Size(89, 20);
            this.textBoxUseMask.TabIndex = 15;
            this.textBoxUseMask.Text = "0";
            // 
            // textBoxRate
            // 
            this.textBoxRate.Location = new System.Drawing.Point(120, 91);
            this.textBoxRate.Name = "textBoxRate";
            this.textBoxRate.Size = new System.Drawing.Size(89, 20);
            this.textBoxRate.TabIndex = 14;
            this.textBoxRate.Text = "0";
            // 
            // textBoxVersion
            // 
            this.textBoxVersion.Enabled = false;
            this.textBoxVersion.Location = new System.Drawing.Point(120, 67);
            this.textBoxVersion.Name = "textBoxVersion";
            this.textBoxVersion.Size = new System.Drawing.Size(89, 20);
            this.textBoxVersion.TabIndex = 13;
            this.textBoxVersion.Text = "0";
            // 
            // comboBoxModeFeature
            // 
            this.comboBoxModeFeature.FormattingEnabled = true;
            this.comboBoxModeFeature.Items.AddRange(new object[] {
            "SiRFSmartGNSS disabled",
            "SiRFSmartGNSS I",
            "SiRFSmartGNSS II"});
            this.comboBoxModeFeature.Location = new System.Drawing.Point(120, 42);
            this.comboBoxModeFeature.Name = "comboBoxModeFeature";
            this.comboBoxModeFeature.Size = new System.Drawing.Size(89, 21);
            this.comboBoxModeFeature.TabIndex = 12;
            // 
            // comboBoxPowerMode
            // 
            this.comboBoxPowerMode.FormattingEnabled = true;
            this.comboBoxPowerMode.Items.AddRange(new object[] {
            "Full Power Mode",
            "Low Power Mode"});
            this.comboBoxPowerMode.Location = new System.Drawing.Point(120, 16);
            this.comboBoxPowerMode.Name = "comboBoxPowerMode";
            this.comboBoxPowerMode.Size = new System.Drawing.Size(89, 21);
            this.comboBoxPowerMode.TabIndex = 11;
            // 
            // labelPTFOption
            // 
            this.labelPTFOption.AutoSize = true;
            this.labelPTFOption.Location = new System.Drawing.Point(10, 270);
            this.labelPTFOption.Name = "labelPTFOption";
            this.labelPTFOption.Size = new System.Drawing.Size(103, 13);
            this.labelPTFOption.TabIndex = 10;
            this.labelPTFOption.Text = "Push-To-Fix options:";
            // 
            // labelPowerOn
            // 
            this.labelPowerOn.AutoSize = true;
            this.labelPowerOn.Location = new System.Drawing.Point(10, 245);
            this.labelPowerOn.Name = "labelPowerOn";
            this.labelPowerOn.Size = new System.Drawing.Size(92, 13);
            this.labelPowerOn.TabIndex = 9;
            this.labelPowerOn.Text = "Trickle Power On:";
            // 
            // labelMicroControl
            // 
            this.labelMicroControl.AutoSize = true;
            this.labelMicroControl.Location = new System.Drawing.Point(10, 220);
            this.labelMicroControl.Name = "labelMicroControl";
            this.labelMicroControl.Size = new System.Drawing.Size(71, 13);
            this.labelMicroControl.TabIndex = 8;
            this.labelMicroControl.Text = "Micro control:";
            // 
            // labelMicroTimeout
            // 
            this.labelMicroTimeout.AutoSize = true;
            this.labelMicroTimeout.Location = new System.Drawing.Point(10, 195);
            this.labelMicroTimeout.Name = "labelMicroTimeout";
            this.labelMicroTimeout.Size = new System.Drawing.Size(73, 13);
            this.labelMicroTimeout.TabIndex = 7;
            this.labelMicroTimeout.Text = "Micro timeout:";
            // 
            // labelMaxOffTime
            // 
            this.labelMaxOffTime.AutoSize = true;
            this.labelMaxOffTime.Location = new System.Drawing.Point(10, 170);
            this.labelMaxOffTime.Name = "labelMaxOffTime";
            this.labelMaxOffTime.Size = new System.Drawing.Size(67, 13);
            this.labelMaxOffTime.TabIndex = 6;
            this.labelMaxOffTime.Text = "Max off time:";
            // 
            // labelMaxSearchTime
            // 
            this.labelMaxSearchTime.AutoSize = true;
            this.labelMaxSearchTime.Location = new System.Drawing.Point(10, 145);
            this.labelMaxSearchTime.Name = "labelMaxSearchTime";
            this.labelMaxSearchTime.Size = new System.Drawing.Size(87, 13);
            this.labelMaxSearchTime.TabIndex = 5;
            this.labelMaxSearchTime.Text = "Max search time:";
            // 
            // labelUseMaks
            // 
            this.labelUseMaks.AutoSize = true;
            this.labelUseMaks.Location = new System.Drawing.Point(10, 120);
            this.labelUseMaks.Name = "labelUseMaks";
            this.labelUseMaks.Size = new System.Drawing.Size(58, 13);
            this.labelUseMaks.TabIndex = 4;
            this.labelUseMaks.Text = "Use Mask:";
            // 
            // labelRate
            // 
            this.labelRate.AutoSize = true;
            this.labelRate.Location = new System.Drawing.Point(10, 95);
            this.labelRate.Name = "labelRate";
            this.labelRate.Size = new System.Drawing.Size(30, 13);
            this.labelRate.TabIndex = 3;
            this.labelRate.Text = "Rate";
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(10, 70);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(45, 13);
            this.labelVersion.TabIndex = 2;
            this.labelVersion.Text = "Version:";
            // 
            // labelfeature
            // 
            this.labelfeature.AutoSize = true;
            this.labelfeature.Location = new System.Drawing.Point(10, 45);
            this.labelfeature.Name = "labelfeature";
            this.labelfeature.Size = new System.Drawing.Size(105, 13);
            this.labelfeature.TabIndex = 1;
            this.labelfeature.Text = "Power mode feature:";
            // 
            // labelPowerMode
            // 
            this.labelPowerMode.AutoSize = true;
            this.labelPowerMode.Location = new System.Drawing.Point(10, 20);
            this.labelPowerMode.Name = "labelPowerMode";
            this.labelPowerMode.Size = new System.Drawing.Size(69, 13);
            this.labelPowerMode.TabIndex = 0;
            this.labelPowerMode.Text = "Power mode:";
            // 
            // btnSetMode
            // 
            this.btnSetMode.Location = new System.Drawing.Point(10, 235);
            this.btnSetMode.Name = "btnSetMode";
            this.btnSetMode.Size = new System.Drawing.Size(106, 23);
            this.btnSetMode.TabIndex = 11;
            this.btnSetMode.Text = "Set power mode";
            this.btnSetMode.UseVisualStyleBackColor = true;
            this.btnSetMode.Click += new System.EventHandler(this.BtnSetMode_Click);
            // 
            // groupBoxFullPowerModeParams
            // 
            this.groupBoxFullPowerModeParams.Controls.Add(this.labelFullPowerFeature);
            this.groupBoxFullPowerModeParams.Controls.Add(this.comboBoxFullPowerFeature);
            this.groupBoxFullPowerModeParams.Location = new System.Drawing.Point(10, 100);
            this.groupBoxFullPowerModeParams.Name = "groupBoxFullPowerModeParams";
            this.groupBoxFullPowerModeParams.Size = new System.Drawing.Size(282, 62);
            this.groupBoxFullPowerModeParams.TabIndex = 1;
            this.groupBoxFullPowerModeParams.TabStop = false;
            this.groupBoxFullPowerModeParams.Text = "Full power mode parameters";
            this.groupBoxFullPowerModeParams.Visible = false;
            // 
            // labelFullPowerFeature
            // 
            this.labelFullPowerFeature.AutoSize = true;
            this.labelFullPowerFeature.Location = new System.Drawing.Point(10, 25);
            this.labelFullPowerFeature.Name = "labelFullPowerFeature";
            this.labelFullPowerFeature.Size = new System.Drawing.Size(105, 13);
            this.labelFullPowerFeature.TabIndex = 1;
            this.labelFullPowerFeature.Text = "Power mode feature:";
            // 
            // comboBoxFullPowerFeature
            // 
            this.comboBoxFullPowerFeature.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFullPowerFeature.FormattingEnabled = true;
            this.comboBoxFullPowerFeature.Items.AddRange(new object[] {
            "SiRFSmartGNSS disabled",
            "SiRFSmartGNSS I",
            "SiRFSmartGNSS II"});
            this.comboBoxFullPowerFeature.Location = new System.Drawing.Point(120, 22);
            this.comboBoxFullPowerFeature.Name = "comboBoxFullPowerFeature";
            this.comboBoxFullPowerFeature.Size = new System.Drawing.Size(150, 21);
            this.comboBoxFullPowerFeature.TabIndex = 12;
            // 
            // PowerModeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 282);
            this.Controls.Add(this.groupBoxPowerModes);
            this.Controls.Add(this.groupBoxPTFParams);
            this.Controls.Add(this.groupBoxATPParams);
            this.Controls.Add(this.groupBoxFullPowerModeParams);
            this.Controls.Add(this.btnSetMode);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PowerModeView";
            this.Text = "Low Power Modes";
            this.groupBoxPTFParams.ResumeLayout(false);
            this.groupBoxPTFParams.PerformLayout();
            this.groupBoxATPParams.ResumeLayout(false);
            this.groupBoxATPParams.PerformLayout();
            this.groupBoxPowerModes.ResumeLayout(false);
            this.groupBoxPowerModes.PerformLayout();
            this.groupBoxPowerModeParams.ResumeLayout(false);
            this.groupBoxPowerModeParams.PerformLayout();
            this.groupBoxFullPowerModeParams.ResumeLayout(false);
            this.groupBoxFullPowerModeParams.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxPowerModes;
        private System.Windows.Forms.RadioButton radioButtonPTF;
        private System.Windows.Forms.RadioButton radioButtonTrickle;
        private System.Windows.Forms.RadioButton radioButtonLowPower;
        private System.Windows.Forms.GroupBox groupBoxPTFParams;
        private System.Windows.Forms.GroupBox groupBoxATPParams;
        private System.Windows.Forms.GroupBox groupBoxPowerModeParams;
        private System.Windows.Forms.GroupBox groupBoxFullPowerModeParams;
        private System.Windows.Forms.Label labelPTFPeriod;
        private System.Windows.Forms.Label labelPTFMaxSearchTime;
        private System.Windows.Forms.Label labelPTFMaxOffTime;
        private System.Windows.Forms.Label labelPTFUserOptions;
        private System.Windows.Forms.TextBox textBoxPTFPeriod;
        private System.Windows.Forms.TextBox textBoxPTFMaxSearchTime;
        private System.Windows.Forms.TextBox textBoxPTFMaxOffTime;
        private System.Windows.Forms.TextBox textBoxPTFUserOptions;
        private System.Windows.Forms.Label labelTrickleDutyCycle;
        private System.Windows.Forms.Label labelTrickleOnTime;
        private System.Windows.Forms.Label labelTrickleMaxOffTime;
        private System.Windows.Forms.Label labelTrickleMaxSearchTime;
        private System.Windows.Forms.TextBox textBoxTrickleDutyCycle;
        private System.Windows.Forms.TextBox textBoxTrickleOnTime;
        private System.Windows.Forms.TextBox textBoxTrickleMaxOffTime;
        private System.Windows.Forms.TextBox textBoxTrickleMaxSearchTime;
        private System.Windows.Forms.Label labelFullPowerFeature;
        private System.Windows.Forms.ComboBox comboBoxFullPowerFeature;
        private System.Windows.Forms.Label labelPowerMode;
        private System.Windows.Forms.Label labelfeature;
        private System.Windows.Forms.Label labelPTFOption;
        private System.Windows.Forms.Label labelPowerOn;
        private System.Windows.Forms.Label labelMicroControl;
        private System.Windows.Forms.Label labelMicroTimeout;
        private System.Windows.Forms.Label labelMaxOffTime;
        private System.Windows.Forms.Label labelMaxSearchTime;
        private System.Windows.Forms.Label labelUseMaks;
        private System.Windows.Forms.Label labelRate;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.TextBox textBoxPTFOptions;
        private System.Windows.Forms.ComboBox comboBoxTrickleOnTime;
        private System.Windows.Forms.TextBox textBoxMicroControl;
        private System.Windows.Forms.TextBox textBoxMicroTimeout;
        private System.Windows.Forms.TextBox textBoxMaxOffTime;
        private System.Windows.Forms.TextBox textBoxMaxSearchTime;
        private System.Windows.Forms.TextBox textBoxUseMask;
        private System.Windows.Forms.TextBox textBoxRate;
        private System.Windows.Forms.TextBox textBoxVersion;
        private System.Windows.Forms.ComboBox comboBoxModeFeature;
        private System.Windows.Forms.ComboBox comboBoxPowerMode;
        private System.Windows.Forms.RadioButton radioButtonFullPower;
        private System.Windows.Forms.Button btnSetMode;
    }
}
