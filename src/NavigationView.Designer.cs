using System.Windows.Forms;

namespace NMEA
{
    partial class NavigationView
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonShowOnMap;
        private System.Windows.Forms.GroupBox groupBoxStatus;
        private System.Windows.Forms.GroupBox groupBoxUTCTime;
        private System.Windows.Forms.GroupBox groupBoxPosition;
        private System.Windows.Forms.GroupBox groupBoxDirection;
        private System.Windows.Forms.GroupBox groupBoxOutputCtl;
        private System.Windows.Forms.Label labelFixMode;
        private System.Windows.Forms.Label labelNrSatellites;
        private System.Windows.Forms.TextBox textBoxFixMode;
        private System.Windows.Forms.TextBox textBoxNrSatellites;
        private System.Windows.Forms.Label labelUtcDate;
        private System.Windows.Forms.Label labelUtcTime;
        private System.Windows.Forms.Label labelLatitude;
        private System.Windows.Forms.Label labelLongitude;
        private System.Windows.Forms.Label labelAltitude;
        private System.Windows.Forms.TextBox textBoxLatitude;
        private System.Windows.Forms.TextBox textBoxLongitude;
        private System.Windows.Forms.TextBox textBoxAltitude;
        private System.Windows.Forms.Label labelCourse;
        private System.Windows.Forms.Label labelSpeed;
        private System.Windows.Forms.TextBox textBoxCourse;
        private System.Windows.Forms.TextBox textBoxSpeed;
        private System.Windows.Forms.CheckBox checkboxEnableOutput;
        private System.Windows.Forms.CheckBox checkBoxRaw;
        private System.Windows.Forms.Button btnClearOutput;
        private System.Windows.Forms.ListBox navigationRX;
        private System.Windows.Forms.Panel mainNavPanel;
        private TextBox textBoxLinkQuality;
        private Label labelQuality;
        private ToolTip toolTipLinkQuality;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainNavPanel = new System.Windows.Forms.Panel();
            this.groupBoxPosition = new System.Windows.Forms.GroupBox();
            this.buttonShowOnMap = new System.Windows.Forms.Button();
            this.labelLatitude = new System.Windows.Forms.Label();
            this.labelLongitude = new System.Windows.Forms.Label();
            this.labelAltitude = new System.Windows.Forms.Label();
            this.textBoxLatitude = new System.Windows.Forms.TextBox();
            this.textBoxLongitude = new System.Windows.Forms.TextBox();
            this.textBoxAltitude = new System.Windows.Forms.TextBox();
            this.groupBoxDirection = new System.Windows.Forms.GroupBox();
            this.labelCourse = new System.Windows.Forms.Label();
            this.labelSpeed = new System.Windows.Forms.Label();
            this.textBoxCourse = new System.Windows.Forms.TextBox();
            this.textBoxSpeed = new System.Windows.Forms.TextBox();
            this.groupBoxStatus = new System.Windows.Forms.GroupBox();
            this.textBoxLinkQuality = new System.Windows.Forms.TextBox();
            this.labelQuality = new System.Windows.Forms.Label();
            this.labelFixMode = new System.Windows.Forms.Label();
            this.textBoxFixMode = new System.Windows.Forms.TextBox();
            this.labelNrSatellites = new System.Windows.Forms.Label();
            this.textBoxNrSatellites = new System.Windows.Forms.TextBox();
            this.groupBoxUTCTime = new System.Windows.Forms.GroupBox();
            this.labelUtcTime = new System.Windows.Forms.Label();
            this.labelUtcDate = new System.Windows.Forms.Label();
            this.groupBoxOutputCtl = new System.Windows.Forms.GroupBox();
            this.checkBoxRaw = new System.Windows.Forms.CheckBox();
            this.checkboxEnableOutput = new System.Windows.Forms.CheckBox();
            this.btnClearOutput = new System.Windows.Forms.Button();
            this.navigationRX = new System.Windows.Forms.ListBox();
            this.toolTipLinkQuality = new System.Windows.Forms.ToolTip(this.components);
            this.mainNavPanel.SuspendLayout();
            this.groupBoxPosition.SuspendLayout();
            this.groupBoxDirection.SuspendLayout();
            this.groupBoxStatus.SuspendLayout();
            this.groupBoxUTCTime.SuspendLayout();
            this.groupBoxOutputCtl.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainNavPanel
            // 
            this.mainNavPanel.Controls.Add(this.groupBoxPosition);
            this.mainNavPanel.Controls.Add(this.groupBoxDirection);
            this.mainNavPanel.Controls.Add(this.groupBoxStatus);
            this.mainNavPanel.Controls.Add(this.groupBoxUTCTime);
            this.mainNavPanel.Controls.Add(this.groupBoxOutputCtl);
            this.mainNavPanel.Controls.Add(this.navigationRX);
            this.mainNavPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainNavPanel.Location = new System.Drawing.Point(0, 0);
            this.mainNavPanel.Name = "mainNavPanel";
            this.mainNavPanel.Size = new System.Drawing.Size(876, 496);
            this.mainNavPanel.TabIndex = 0;
            // 
            // groupBoxPosition
            // 
            this.groupBoxPosition.Controls.Add(this.buttonShowOnMap);
            this.groupBoxPosition.Controls.Add(this.labelLatitude);
            this.groupBoxPosition.Controls.Add(this.labelLongitude);
            this.groupBoxPosition.Controls.Add(this.labelAltitude);
            this.groupBoxPosition.Controls.Add(this.textBoxLatitude);
            this.groupBoxPosition.Controls.Add(this.textBoxLongitude);
            this.groupBoxPosition.Controls.Add(this.textBoxAltitude);
            this.groupBoxPosition.Location = new System.Drawing.Point(175, 10);
            this.groupBoxPosition.Name = "groupBoxPosition";
            this.groupBoxPosition.Size = new System.Drawing.Size(160, 150);
            this.groupBoxPosition.TabIndex = 1;
            this.groupBoxPosition.TabStop = false;
            this.groupBoxPosition.Text = "Position";
            // 
            // buttonShowOnMap
            // 
            this.buttonShowOnMap.Location = new System.Drawing.Point(13, 108);
            this.buttonShowOnMap.Name = "buttonShowOnMap";
            this.buttonShowOnMap.Size = new System.Drawing.Size(127, 23);
            this.buttonShowOnMap.TabIndex = 0;
            this.buttonShowOnMap.Text = "Show On GoogleMaps";
            this.buttonShowOnMap.UseVisualStyleBackColor = true;
            this.buttonShowOnMap.Click += new System.EventHandler(this.Button_ShowOnMap_Click);
            // 
            // labelLatitude
            // 
            this.labelLatitude.Location = new System.Drawing.Point(10, 20);
            this.labelLatitude.Name = "labelLatitude";
            this.labelLatitude.Size = new System.Drawing.Size(60, 13);
            this.labelLatitude.TabIndex = 1;
            this.labelLatitude.Text = "Latitude: ";
            // 
            // labelLongitude
            // 
            this.labelLongitude.AutoSize = true;
            this.labelLongitude.Location = new System.Drawing.Point(10, 48);
            this.labelLongitude.Name = "labelLongitude";
            this.labelLongitude.Size = new System.Drawing.Size(60, 13);
            this.labelLongitude.TabIndex = 3;
            this.labelLongitude.Text = "Longitude: ";
            // 
            // labelAltitude
            // 
            this.labelAltitude.AutoSize = true;
            this.labelAltitude.Location = new System.Drawing.Point(10, 77);
            this.labelAltitude.Name = "labelAltitude";
            this.labelAltitude.Size = new System.Drawing.Size(48, 13);
            this.labelAltitude.TabIndex = 5;
            this.labelAltitude.Text = "Altitude: ";
            // 
            // textBoxLatitude
            // 
            this.textBoxLatitude.Location = new System.Drawing.Point(70, 17);
            this.textBoxLatitude.MaxLength = 20;
            this.textBoxLatitude.Name = "textBoxLatitude";
            this.textBoxLatitude.ReadOnly = true;
            this.textBoxLatitude.Size = new System.Drawing.Size(70, 20);
            this.textBoxLatitude.TabIndex = 2;
            this.textBoxLatitude.Text = "No Fix";
            // 
            // textBoxLongitude
            // 
            this.textBoxLongitude.Location = new System.Drawing.Point(70, 46);
            this.textBoxLongitude.MaxLength = 20;
            this.textBoxLongitude.Name = "textBoxLongitude";
            this.textBoxLongitude.ReadOnly = true;
            this.textBoxLongitude.Size = new System.Drawing.Size(70, 20);
            this.textBoxLongitude.TabIndex = 4;
            this.textBoxLongitude.Text = "No Fix";
            // 
            // textBoxAltitude
            // 
            this.textBoxAltitude.Location = new System.Drawing.Point(70, 75);
            this.textBoxAltitude.MaxLength = 20;
            this.textBoxAltitude.Name = "textBoxAltitude";
            this.textBoxAltitude.ReadOnly = true;
            this.textBoxAltitude.Size = new System.Drawing.Size(70, 20);
            this.textBoxAltitude.TabIndex = 6;
            this.textBoxAltitude.Text = "No Fix";
            // 
            // groupBoxDirection
            // 
            this.groupBoxDirection.Controls.Add(this.labelCourse);
            this.groupBoxDirection.Controls.Add(this.labelSpeed);
            this.groupBoxDirection.Controls.Add(this.textBoxCourse);
            this.groupBoxDirection.Controls.Add(this.textBoxSpeed);
            this.groupBoxDirection.Location = new System.Drawing.Point(357, 9);
            this.groupBoxDirection.Name = "groupBoxDirection";
            this.groupBoxDirection.Size = new System.Drawing.Size(150, 70);
            this.groupBoxDirection.TabIndex = 1;
            this.groupBoxDirection.TabStop = false;
            this.groupBoxDirection.Text = "Movement";
            // 
            // labelCourse
            // 
            this.labelCourse.Location = new System.Drawing.Point(10, 20);
            this.labelCourse.Name = "labelCourse";
            this.labelCourse.Size = new System.Drawing.Size(60, 13);
            this.labelCourse.TabIndex = 1;
            this.labelCourse.Text = "Course: ";
            // 
            // labelSpeed
            // 
            this.labelSpeed.AutoSize = true;
            this.labelSpeed.Location = new System.Drawing.Point(10, 45);
            this.labelSpeed.Name = "labelSpeed";
            this.labelSpeed.Size = new System.Drawing.Size(44, 13);
            this.labelSpeed.TabIndex = 3;
            this.labelSpeed.Text = "Speed: ";
            // 
            // textBoxCourse
            // 
            this.textBoxCourse.Location = new System.Drawing.Point(70, 15);
            this.textBoxCourse.MaxLength = 20;
            this.textBoxCourse.Name = "textBoxCourse";
            this.textBoxCourse.ReadOnly = true;
            this.textBoxCourse.Size = new System.Drawing.Size(70, 20);
            this.textBoxCourse.TabIndex = 2;
            this.textBoxCourse.Text = "No Fix";
            // 
            // textBoxSpeed
            // 
            this.textBoxSpeed.Location = new System.Drawing.Point(70, 42);
            this.textBoxSpeed.MaxLength = 20;
            this.textBoxSpeed.Name = "textBoxSpeed";
            this.textBoxSpeed.ReadOnly = true;
            this.textBoxSpeed.Size = new System.Drawing.Size(70, 20);
            this.textBoxSpeed.TabIndex = 4;
            this.textBoxSpeed.Text = "No Fix";
            // 
            // groupBoxStatus
            // 
            this.groupBoxStatus.Controls.Add(this.textBoxLinkQuality);
            this.groupBoxStatus.Controls.Add(this.labelQuality);
            this.groupBoxStatus.Controls.Add(this.labelFixMode);
            this.groupBoxStatus.Controls.Add(this.textBoxFixMode);
            this.groupBoxStatus.Controls.Add(this.labelNrSatellites);
            this.groupBoxStatus.Controls.Add(this.textBoxNrSatellites);
            this.groupBoxStatus.Location = new System.Drawing.Point(10, 10);
            this.groupBoxStatus.Name = "groupBoxStatus";
            this.groupBoxStatus.Size = new System.Drawing.Size(150, 95);
            this.groupBoxStatus.TabIndex = 0;
            this.groupBoxStatus.TabStop = false;
            this.groupBoxStatus.Text = "Status";
            // 
            // textBoxLinkQuality
            // 
            this.textBoxLinkQuality.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxLinkQuality.Location = new System.Drawing.Point(76, 67);
            this.textBoxLinkQuality.Name = "textBoxLinkQuality";
            this.textBoxLinkQuality.ReadOnly = true;
            this.textBoxLinkQuality.Size = new System.Drawing.Size(56, 20);
            this.textBoxLinkQuality.TabIndex = 6;
            // 
            // labelQuality
            // 
            this.labelQuality.AutoSize = true;
            this.labelQuality.Location = new System.Drawing.Point(10, 70);
            this.labelQuality.Name = "labelQuality";
            this.labelQuality.Size = new System.Drawing.Size(63, 13);
            this.labelQuality.TabIndex = 5;
            this.labelQuality.Text = "Link quality:";
            // 
            // labelFixMode
            // 
            this.labelFixMode.Location = new System.Drawing.Point(10, 20);
            this.labelFixMode.Name = "labelFixMode";
            this.labelFixMode.Size = new System.Drawing.Size(60, 13);
            this.labelFixMode.TabIndex = 1;
            this.labelFixMode.Text = "Fix Mode: ";
            // 
            // textBoxFixMode
            // 
            this.textBoxFixMode.Location = new System.Drawing.Point(76, 17);
            this.textBoxFixMode.MaxLength = 20;
            this.textBoxFixMode.Name = "textBoxFixMode";
            this.textBoxFixMode.ReadOnly = true;
            this.textBoxFixMode.Size = new System.Drawing.Size(56, 20);
            this.textBoxFixMode.TabIndex = 2;
            this.textBoxFixMode.Text = "No Fix";
            // 
            // labelNrSatellites
            // 
            this.labelNrSatellites.Location = new System.Drawing.Point(10, 45);
            this.labelNrSatellites.Name = "labelNrSatellites";
            this.labelNrSatellites.Size = new System.Drawing.Size(60, 13);
            this.labelNrSatellites.TabIndex = 3;
            this.labelNrSatellites.Text = "#Satellites: ";
            // 
            // textBoxNrSatellites
            // 
            this.textBoxNrSatellites.Location = new System.Drawing.Point(76, 41);
            this.textBoxNrSatellites.MaxLength = 20;
            this.textBoxNrSatellites.Name = "textBoxNrSatellites";
            this.textBoxNrSatellites.ReadOnly = true;
            this.textBoxNrSatellites.Size = new System.Drawing.Size(56, 20);
            this.textBoxNrSatellites.TabIndex = 4;
            this.textBoxNrSatellites.Text = "0";
            // 
            // groupBoxUTCTime
            // 
            this.groupBoxUTCTime.Controls.Add(this.labelUtcTime);
            this.groupBoxUTCTime.Controls.Add(this.labelUtcDate);
            this.groupBoxUTCTime.Location = new System.Drawing.Point(530, 10);
            this.groupBoxUTCTime.Name = "groupBoxUTCTime";
            this.groupBoxUTCTime.Size = new System.Drawing.Size(220, 70);
            this.groupBoxUTCTime.TabIndex = 0;
            this.groupBoxUTCTime.TabStop = false;
            this.groupBoxUTCTime.Text = "Satellite date and time(UTC)";
            // 
            // labelUtcTime
            // 
            this.labelUtcTime.Location = new System.Drawing.Point(10, 45);
            this.labelUtcTime.Name = "labelUtcTime";
            this.labelUtcTime.Size = new System.Drawing.Size(200, 20);
            this.labelUtcTime.TabIndex = 1;
            // 
            // labelUtcDate
            // 
            this.labelUtcDate.Location = new System.Drawing.Point(10, 20);
            this.labelUtcDate.Name = "labelUtcDate";
            this.labelUtcDate.Size = new System.Drawing.Size(200, 20);
            this.labelUtcDate.TabIndex = 1;
            // 
            // groupBoxOutputCtl
            // 
            this.groupBoxOutputCtl.Controls.Add(this.checkBoxRaw);
            this.groupBoxOutputCtl.Controls.Add(this.checkboxEnableOutput);
            this.groupBoxOutputCtl.Controls.Add(this.btnClearOutput);
            this.groupBoxOutputCtl.Location = new System.Drawing.Point(530, 110);
            this.groupBoxOutputCtl.Name = "groupBoxOutputCtl";
            this.groupBoxOutputCtl.Size = new System.Drawing.Size(220, 50);
            this.groupBoxOutputCtl.TabIndex = 3;
            this.groupBoxOutputCtl.TabStop = false;
            this.groupBoxOutputCtl.Text = "Output";
            // 
            // checkBoxRaw
            // 
            this.checkBoxRaw.AutoSize = true;
            this.checkBoxRaw.Location = new System.Drawing.Point(100, 20);
            this.checkBoxRaw.Name = "checkBoxRaw";
            this.checkBoxRaw.Size = new System.Drawing.Size(43, 17);
            this.checkBoxRaw.TabIndex = 1;
            this.checkBoxRaw.Text = "raw";
            this.checkBoxRaw.UseVisualStyleBackColor = true;
            this.checkBoxRaw.Click += new System.EventHandler(this.CheckBoxRaw_CheckedChanged);
            // 
            // checkboxEnableOutput
            // 
            this.checkboxEnableOutput.AutoCheck = false;
            this.checkboxEnableOutput.AutoSize = true;
            this.checkboxEnableOutput.Location = new System.Drawing.Point(10, 20);
            this.checkboxEnableOutput.Name = "checkboxEnableOutput";
            this.checkboxEnableOutput.Size = new System.Drawing.Size(86, 17);
            this.checkboxEnableOutput.TabIndex = 0;
            this.checkboxEnableOutput.Text = "Show output";
            this.checkboxEnableOutput.UseVisualStyleBackColor = true;
            this.checkboxEnableOutput.Click += new System.EventHandler(this.CheckboxEnableOutput_Click);
            // 
            // btnClearOutput
            // 
            this.btnClearOutput.Location = new System.Drawing.Point(149, 15);
            this.btnClearOutput.Name = "btnClearOutput";
            this.btnClearOutput.Size = new System.Drawing.Size(56, 25);
            this.btnClearOutput.TabIndex = 27;
            this.btnClearOutput.Text = "Clear";
            this.btnClearOutput.UseVisualStyleBackColor = true;
            this.btnClearOutput.Click += new System.EventHandler(this.BtnClearOutput_Click);
            // 
            // navigationRX
            // 
            this.navigationRX.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.navigationRX.FormattingEnabled = true;
            this.navigationRX.HorizontalScrollbar = true;
            this.navigationRX.Location = new System.Drawing.Point(10, 180);
            this.navigationRX.Name = "navigationRX";
            this.navigationRX.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.navigationRX.Size = new System.Drawing.Size(840, 303);
            this.navigationRX.TabIndex = 7;
            this.navigationRX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListBox_RX_KeyDown);
            // 
            // NavigationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainNavPanel);
            this.Name = "NavigationView";
            this.Size = new System.Drawing.Size(876, 496);
            this.mainNavPanel.ResumeLayout(false);
            this.groupBoxPosition.ResumeLayout(false);
            this.groupBoxPosition.PerformLayout();
            this.groupBoxDirection.ResumeLayout(false);
            this.groupBoxDirection.PerformLayout();
            this.groupBoxStatus.ResumeLayout(false);
            this.groupBoxStatus.PerformLayout();
            this.groupBoxUTCTime.ResumeLayout(false);
            this.groupBoxOutputCtl.ResumeLayout(false);
            this.groupBoxOutputCtl.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
