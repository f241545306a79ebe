namespace NMEA
{
    partial class SatelliteView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.mainSatellitePanel = new System.Windows.Forms.Panel();
            this.satelliteListBox = new System.Windows.Forms.GroupBox();
            this.infoTable = new NMEA.DataGridViewDoubleBuffered();
            this.skyViewBox = new System.Windows.Forms.GroupBox();
            this.btnShowLegend = new System.Windows.Forms.Button();
            this.drawingSpace = new System.Windows.Forms.Panel();
            this.pnrNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.elev = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.azimuth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.snr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.navSystem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.usedInNav = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mainSatellitePanel.SuspendLayout();
            this.satelliteListBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoTable)).BeginInit();
            this.skyViewBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainSatellitePanel
            // 
            this.mainSatellitePanel.Controls.Add(this.satelliteListBox);
            this.mainSatellitePanel.Controls.Add(this.skyViewBox);
            this.mainSatellitePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSatellitePanel.Location = new System.Drawing.Point(0, 0);
            this.mainSatellitePanel.Name = "mainSatellitePanel";
            this.mainSatellitePanel.Size = new System.Drawing.Size(876, 496);
            this.mainSatellitePanel.TabIndex = 0;
            // 
            // satelliteListBox
            // 
            this.satelliteListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.satelliteListBox.Controls.Add(this.infoTable);
            this.satelliteListBox.Location = new System.Drawing.Point(3, 19);
            this.satelliteListBox.Name = "satelliteListBox";
            this.satelliteListBox.Size = new System.Drawing.Size(441, 470);
            this.satelliteListBox.TabIndex = 0;
            this.satelliteListBox.TabStop = false;
            this.satelliteListBox.Text = "Satellite list";
            // 
            // infoTable
            // 
            this.infoTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.infoTable.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.infoTable.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.infoTable.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.infoTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.pnrNumber,
            this.elev,
            this.azimuth,
            this.snr,
            this.navSystem,
            this.usedInNav});
            this.infoTable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.infoTable.Location = new System.Drawing.Point(10, 20);
            this.infoTable.MultiSelect = false;
            this.infoTable.Name = "infoTable";
            this.infoTable.RowHeadersVisible = false;
            this.infoTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.infoTable.Size = new System.Drawing.Size(425, 440);
            this.infoTable.TabIndex = 0;
            this.infoTable.TabStop = false;
            // 
            // skyViewBox
            // 
            this.skyViewBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.skyViewBox.Controls.Add(this.btnShowLegend);
            this.skyViewBox.Controls.Add(this.drawingSpace);
            this.skyViewBox.Location = new System.Drawing.Point(450, 19);
            this.skyViewBox.MinimumSize = new System.Drawing.Size(420, 430);
            this.skyViewBox.Name = "skyViewBox";
            this.skyViewBox.Size = new System.Drawing.Size(420, 470);
            this.skyViewBox.TabIndex = 1;
            this.skyViewBox.TabStop = false;
            this.skyViewBox.Text = "Skyview";
            // 
            // btnShowLegend
            // 
            this.btnShowLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowLegend.Location = new System.Drawing.Point(317, 19);
            this.btnShowLegend.Name = "btnShowLegend";
            this.btnShowLegend.Size = new System.Drawing.Size(93, 23);
            this.btnShowLegend.TabIndex = 2;
            this.btnShowLegend.Text = "Show legend";
            this.btnShowLegend.UseVisualStyleBackColor = true;
            this.btnShowLegend.Click += new System.EventHandler(this.BtnShowLegend_Click);
            // 
            // drawingSpace
            // 
            this.drawingSpace.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.drawingSpace.BackColor = System.Drawing.SystemColors.Window;
            this.drawingSpace.Location = new System.Drawing.Point(10, 49);
            this.drawingSpace.MinimumSize = new System.Drawing.Size(400, 400);
            this.drawingSpace.Name = "drawingSpace";
            this.drawingSpace.Size = new System.Drawing.Size(400, 411);
            this.drawingSpace.TabIndex = 0;
            this.drawingSpace.SizeChanged += new System.EventHandler(this.PanelDrawingSizeChanged);
            this.drawingSpace.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelDrawingSatellites_Paint);
            // 
            // pnrNumber
            // 
            this.pnrNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.pnrNumber.HeaderText = "PRN";
            this.pnrNumber.Name = "pnrNumber";
            this.pnrNumber.ReadOnly = true;
            this.pnrNumber.Width = 55;
            // 
            // elev
            // 
            this.elev.HeaderText = "Elevation";
            this.elev.Name = "elev";
            this.elev.ReadOnly = true;
            this.elev.Width = 76;
            // 
            // azimuth
            // 
            this.azimuth.HeaderText = "Azimuth";
            this.azimuth.Name = "azimuth";
            this.azimuth.ReadOnly = true;
            this.azimuth.Width = 69;
            // 
            // snr
            // 
            this.snr.HeaderText = "SNR";
            this.snr.Name = "snr";
            this.snr.ReadOnly = true;
            this.snr.Width = 55;
            // 
            // navSystem
            // 
            this.navSystem.HeaderText = "System";
            this.navSystem.Name = "navSystem";
            this.navSystem.ReadOnly = true;
            this.navSystem.Width = 66;
            // 
            // usedInNav
            // 
            this.usedInNav.HeaderText = "Used";
            this.usedInNav.Name = "usedInNav";
            this.usedInNav.ReadOnly = true;
            this.usedInNav.Width = 57;
            // 
            // SatelliteView
            // 
            this.Controls.Add(this.mainSatellitePanel);
            this.Location = new System.Drawing.Point(4, 22);
            this.Name = "SatelliteView";
            this.Size = new System.Drawing.Size(876, 496);
            this.mainSatellitePanel.ResumeLayout(false);
            this.satelliteListBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.infoTable)).EndInit();
            this.skyViewBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel mainSatellitePanel;
        private System.Windows.Forms.Panel drawingSpace;
        private System.Windows.Forms.GroupBox skyViewBox;
        private DataGridViewDoubleBuffered infoTable;
        private System.Windows.Forms.GroupBox satelliteListBox;
        private System.Windows.Forms.Button btnShowLegend;
        private System.Windows.Forms.DataGridViewTextBoxColumn pnrNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn elev;
        private System.Windows.Forms.DataGridViewTextBoxColumn azimuth;
        private System.Windows.Forms.DataGridViewTextBoxColumn snr;
        private System.Windows.Forms.DataGridViewTextBoxColumn navSystem;
        private System.Windows.Forms.DataGridViewTextBoxColumn usedInNav;
    }
}
