/*
 * Shows a small window that explains how satellites are drawn: one shape per satellite system,
 * outline or fill for satellite state, and label colours for signal-strength ranges. The shapes
 * are painted by hand into two panels whose Paint events InitializeComponent wires to handlers
 * that call the drawing methods, while the signal group uses coloured labels alone. Every shape is
 * green, so only its form or fill carries meaning.
 */
using System.Windows.Forms;
using System.Drawing;

namespace NMEA
{
    /// <summary>
    /// Legend window explaining the symbols and colours used to draw satellites.
    /// </summary>
    public class Legend : Form
    {
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private GroupBox groupBoxSatelliteSys;
        private Label labelGPS;
        private Label labelGlonass;
        private Label labelGalileo;
        private Label labelBeidou;
        private Panel drawingSatSysPanel;
        private GroupBox groupBoxSatelliteState;
        private GroupBox groupBoxSignal;
        private Label label3;
        private Label label2;
        private Label label1;
        private Panel panel2;
        private Label labelUsed;
        private Label labelInView;
        private Label label5;
        private Label label4;
        private Label label10;
        private Label label9;
        private Label label8;
        private Label label7;
        private Label label6;
       
        public Legend()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }

        /// <summary>
        /// Coordinates are local to the panel, which sits 24 pixels lower than the group box
        /// labels. Each 20-pixel shape therefore lands beside its label: for example, the Galileo
        /// label at y 53 becomes y 29 in panel space, inside the triangle spanning 25 to 40.
        /// </summary>
        private void DrawLegendSatelliteSystem(Graphics graphics)
        {
            Pen pen = new Pen(Color.Green);
            Brush solidBrush = new SolidBrush(Color.Green);
            // Beidou: triangle
            PointF topPoint = new PointF(10.0f, 15.0f);
            PointF leftPoint = new PointF(0.0f, 0.0f);
            PointF rightPoint = new PointF(20.0f, 0.0f);
            // The first point is repeated at the end so the outline path returns to its start.
            PointF[] pointsTriangle = {topPoint, leftPoint ,rightPoint, topPoint};
            graphics.DrawPolygon(pen, pointsTriangle);
            graphics.FillPolygon(solidBrush, pointsTriangle);
            // Galileo: inverse triangle
            PointF topPointI = new PointF(10.0f, 25.0f);
            leftPoint = new PointF(0.0f, 40.0f);
            rightPoint = new PointF(20.0f, 40.0f);
            PointF[] pointsTriangle2 = {topPointI, leftPoint ,rightPoint, topPointI};
            graphics.DrawPolygon(pen, pointsTriangle2);
            graphics.FillPolygon(solidBrush, pointsTriangle2);
            // Glonass: rectangle
            RectangleF rectangle = new RectangleF(0.0f, 50.0f, 20.0f, 20.0f);
            graphics.DrawRectangles(pen, new RectangleF[]{rectangle});
            graphics.FillRectangle(solidBrush, rectangle);
            // GPS: circle
            RectangleF circle = new RectangleF(0.0f, 78.0f, 20.0f, 20.0f);
            graphics.DrawEllipse(pen, circle);
            graphics.FillEllipse(solidBrush, circle);
            // Pen and brush hold GDI handles, so they are released as soon as this paint pass
            // ends.
            pen.Dispose();
            solidBrush.Dispose();
        }

        /// <summary>
        /// Draws an outline circle at y 0 to 20 for a satellite in view and a filled circle at y 25
        /// to 45 for one used in the fix. These line up with the labels at 27 and 53 once the
        /// panel's 24-pixel offset is taken away.
        /// </summary>
        private void DrawLegendSatelliteStatus(Graphics graphics)
        {
            Pen pen = new Pen(Color.Green);
            Brush solidBrush = new SolidBrush(Color.Green);
            // Satellites in view
            RectangleF circle = new RectangleF(0.0f, 00.0f, 20.0f, 20.0f);
            graphics.DrawEllipse(pen, circle);
            // Satellites used to calculate the fix
            circle = new RectangleF(0.0f, 25.0f, 20.0f, 20.0f);
            graphics.DrawEllipse(pen, circle);
            graphics.FillEllipse(solidBrush, circle);
            pen.Dispose();
            solidBrush.Dispose();
        }

        private void DrawLegendSignalStrength(Graphics graphics)
        {
        }

        void DrawingSatSysPanel_Paint(object sender, PaintEventArgs e)
        {
            // The Graphics object belongs to the paint event, so it is not disposed here.
            DrawLegendSatelliteSystem(e.Graphics);
        }

        public void ShowLegend()
        {
            // Opens the window without blocking: the call returns at once, and the caller keeps
            // running.
            Show();
        }

        void panel2_Paint(object sender, PaintEventArgs e)
        {
            DrawLegendSatelliteStatus(e.Graphics);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while child controls are added and resumed afterwards, so positions
        /// are computed once instead of after every addition.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Legend));
            panel1 = new Panel();
            groupBoxSignal = new GroupBox();
            label10 = new Label();
            label9 = new Label();
            label8 = new Label();
            label7 = new Label();
            label6 = new Label();
            label5 = new Label();
            label4 = new Label();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            groupBoxSatelliteState = new GroupBox();
            panel2 = new Panel();
            labelUsed = new Label();
            labelInView = new Label();
            groupBoxSatelliteSys = new GroupBox();
            drawingSatSysPanel = new Panel();
            labelGPS = new Label();
            labelGlonass = new Label();
            labelGalileo = new Label();
            labelBeidou = new Label();
            panel1.SuspendLayout();
            groupBoxSignal.SuspendLayout();
            groupBoxSatelliteState.SuspendLayout();
            groupBoxSatelliteSys.SuspendLayout();
            SuspendLayout();
            //
            // panel1
            //
            panel1.Controls.Add(groupBoxSignal);
            panel1.Controls.Add(groupBoxSatelliteState);
            panel1.Controls.Add(groupBoxSatelliteSys);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(408, 171);
            panel1.TabIndex = 0;
            //
            // groupBoxSignal
            //
            groupBoxSignal.Controls.Add(label10);
            groupBoxSignal.Controls.Add(label9);
            groupBoxSignal.Controls.Add(label8);
            groupBoxSignal.Controls.Add(label7);
            groupBoxSignal.Controls.Add(label6);
            groupBoxSignal.Controls.Add(label5);
            groupBoxSignal.Controls.Add(label4);
            groupBoxSignal.Controls.Add(label3);
            groupBoxSignal.Controls.Add(label2);
            groupBoxSignal.Controls.Add(label1);
            groupBoxSignal.Location = new Point(266, 15);
            groupBoxSignal.Name = "groupBoxSignal";
            groupBoxSignal.Size = new Size(112, 120);
            groupBoxSignal.TabIndex = 2;
            groupBoxSignal.TabStop = false;
            groupBoxSignal.Text = "Signal strength";
            //
            // label10
            //
            label10.AutoSize = true;
            label10.ForeColor = Color.Orange;
            label10.Location = new Point(66, 63);
            label10.Name = "label10";
            label10.Size = new Size(42, 13);
            label10.TabIndex = 9;
            label10.Text = "Orange";
            //
            // label9
            //
            label9.AutoSize = true;
            label9.ForeColor = Color.Green;
            label9.Location = new Point(66, 98);
            label9.Name = "label9";
            label9.Size = new Size(36, 13);
            label9.TabIndex = 8;
            label9.Text = "Green";
            //
            // label8
            //
            label8.AutoSize = true;
            label8.ForeColor = Color.Yellow;
            label8.Location = new Point(66, 81);
            label8.Name = "label8";
            label8.Size = new Size(38, 13);
            label8.TabIndex = 7;
            label8.Text = "Yellow";
            //
            // label7
            //
            label7.AutoSize = true;
            label7.ForeColor = Color.Red;
            label7.Location = new Point(66, 45);
            label7.Name = "label7";
            label7.Size = new Size(27, 13);
            label7.TabIndex = 6;
            label7.Text = "Red";
            //
            // label6
            //
            label6.AutoSize = true;
            label6.ForeColor = Color.Gray;
            label6.Location = new Point(66, 27);
            label6.Name = "label6";
            label6.Size = new Size(29, 13);
            label6.TabIndex = 5;
            label6.Text = "Gray";
            //
            // label5
            //
            label5.AutoSize = true;
            label5.Location = new Point(6, 98);
            label5.Name = "label5";
            label5.Size = new Size(60, 13);
            label5.TabIndex = 4;
            label5.Text = "SNR >= 42";
            //
            // label4
            //
            label4.AutoSize = true;
            label4.Location = new Point(6, 81);
            label4.Name = "label4";
            label4.Size = new Size(54, 13);
            label4.TabIndex = 3;
            label4.Text = "SNR < 42";
            //
            // label3
            //
            label3.AutoSize = true;
            label3.Location = new Point(6, 63);
            label3.Name = "label3";
            label3.Size = new Size(54, 13);
            label3.TabIndex = 2;
            label3.Text = "SNR < 36";
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Location = new Point(6, 45);
            label2.Name = "label2";
            label2.Size = new Size(54, 13);
            label2.TabIndex = 1;
            label2.Text = "SNR < 30";
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(6, 27);
            label1.Name = "label1";
            label1.Size = new Size(54, 13);
            label1.TabIndex = 0;
            label1.Text = "SNR < 12";
            //
            // groupBoxSatelliteState
            //
            groupBoxSatelliteState.Controls.Add(panel2);
            groupBoxSatelliteState.Controls.Add(labelUsed);
            groupBoxSatelliteState.Controls.Add(labelInView);
            groupBoxSatelliteState.Location = new Point(141, 15);
            groupBoxSatelliteState.Name = "groupBoxSatelliteState";
            groupBoxSatelliteState.Size = new Size(110, 93);
            groupBoxSatelliteState.TabIndex = 1;
            groupBoxSatelliteState.TabStop = false;
            groupBoxSatelliteState.Text = "Satellite state";
            //
            // panel2
            //
            panel2.Location = new Point(66, 24);
            panel2.Name = "panel2";
            panel2.Size = new Size(43, 57);
            panel2.TabIndex = 2;
            panel2.Paint += new PaintEventHandler(panel2_Paint);
            //
            // labelUsed
            //
            labelUsed.AutoSize = true;
            labelUsed.Location = new Point(6, 53);
            labelUsed.Name = "labelUsed";
            labelUsed.Size = new Size(59, 13);
            labelUsed.TabIndex = 1;
            labelUsed.Text = "Used in fix:";
            //
            // labelInView
            //
            labelInView.AutoSize = true;
            labelInView.Location = new Point(6, 27);
            labelInView.Name = "labelInView";
            labelInView.Size = new Size(44, 13);
            labelInView.TabIndex = 0;
            labelInView.Text = "In view:";
            //
            // groupBoxSatelliteSys
            //
            groupBoxSatelliteSys.Controls.Add(drawingSatSysPanel);
            groupBoxSatelliteSys.Controls.Add(labelGPS);
            groupBoxSatelliteSys.Controls.Add(labelGlonass);
            groupBoxSatelliteSys.Controls.Add(labelGalileo);
            groupBoxSatelliteSys.Controls.Add(labelBeidou);
            groupBoxSatelliteSys.Location = new Point(13, 15);
            groupBoxSatelliteSys.Name = "groupBoxSatelliteSys";
            groupBoxSatelliteSys.Size = new Size(111, 138);
            groupBoxSatelliteSys.TabIndex = 0;
            groupBoxSatelliteSys.TabStop = false;
            groupBoxSatelliteSys.Text = "Satellite systems";
            //
            // drawingSatSysPanel
            //
            drawingSatSysPanel.Location = new Point(60, 24);
            drawingSatSysPanel.Name = "drawingSatSysPanel";
            drawingSatSysPanel.Size = new Size(45, 108);
            drawingSatSysPanel.TabIndex = 4;
            drawingSatSysPanel.Paint += new PaintEventHandler(DrawingSatSysPanel_Paint);
            //
            // labelGPS
            //
            labelGPS.AutoSize = true;
            labelGPS.Location = new Point(6, 107);
            labelGPS.Name = "labelGPS";
            labelGPS.Size = new Size(32, 13);
            labelGPS.TabIndex = 3;
            labelGPS.Text = "GPS:";
            //
            // labelGlonass
            //
            labelGlonass.AutoSize = true;
            labelGlonass.Location = new Point(6, 80);
            labelGlonass.Name = "labelGlonass";
            labelGlonass.Size = new Size(48, 13);
            labelGlonass.TabIndex = 2;
            labelGlonass.Text = "Glonass:";
            //
            // labelGalileo
            //
            labelGalileo.AutoSize = true;
            labelGalileo.Location = new Point(6, 53);
            labelGalileo.Name = "labelGalileo";
            labelGalileo.Size = new Size(42, 13);
            labelGalileo.TabIndex = 1;
            labelGalileo.Text = "Galileo:";
            //
            // labelBeidou
            //
            labelBeidou.AutoSize = true;
            labelBeidou.Location = new Point(6, 27);
            labelBeidou.Name = "labelBeidou";
            labelBeidou.Size = new Size(43, 13);
            labelBeidou.TabIndex = 0;
            labelBeidou.Text = "Beidou:";
            //
            // Legend
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(408, 171);
            Controls.Add(panel1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "Legend";
            panel1.ResumeLayout(false);
            groupBoxSignal.ResumeLayout(false);
            groupBoxSignal.PerformLayout();
            groupBoxSatelliteState.ResumeLayout(false);
            groupBoxSatelliteState.PerformLayout();
            groupBoxSatelliteSys.ResumeLayout(false);
            groupBoxSatelliteSys.PerformLayout();
            ResumeLayout(false);
        }
    }
}
