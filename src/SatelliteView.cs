/*
 * User control showing a satellite table and a sky-view panel. The draw methods paint only while
 * the panel's Paint handler runs. That handler stores the paint Graphics in a field, raises
 * DrawSkyView so subscribers call DrawCircle, DrawString and the others, then clears the field.
 * Calls made at any other time therefore do nothing. RedrawDrawingSpace invalidates the panel to
 * start that cycle. Coordinates passed in are relative to the panel centre, with y pointing up.
 * ShowSatelliteList can be called from any thread and rebuilds the table, keeping its sort, scroll
 * position and selected row index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NMEA
{
    public partial class SatelliteView : UserControl, ISatelliteView
    {
        /// <summary>
        /// The lock is static, so draw calls of every SatelliteView instance are serialized. The
        /// shared pen and brushes have their colour changed per call inside this lock.
        /// </summary>
        private static readonly object graphicsLock = new object();
        /// <summary>
        /// Reused by all draw methods; only its Color changes between calls.
        /// </summary>
        private readonly Pen drawingPen;
        private readonly SolidBrush drawingBrush;
        /// <summary>
        /// No method here changes this brush's colour, so it stays black.
        /// </summary>
        private readonly SolidBrush stringBrush;
        const int STRING_CHAR_SIZE = 10;
        /// <summary>
        /// Non-null only while PanelDrawingSatellites_Paint is running.
        /// </summary>
        private Graphics graphics;

        private delegate void SafeShowSatelliteList(object[] satellites);

        public SatelliteView()
        {
            InitializeComponent();
            GuiControl.SetDoubleBuffered(drawingSpace, true);
            graphics = null;
            drawingPen = new Pen(Color.Black, 1);
            drawingBrush = new SolidBrush(Color.Black);
            stringBrush = new SolidBrush(Color.Black);
        }

        /// <summary>
        /// Each access creates a new Graphics for the panel, which the caller must dispose. It is
        /// separate from the paint-time Graphics that the draw methods use.
        /// </summary>
        public Graphics SatellitesDrawingSpace
        {
            get
            {
                return this.drawingSpace.CreateGraphics();
            }
        }

        /// <summary>
        /// Panel size in pixels as a float; changes are announced through DrawingSpaceResized.
        /// </summary>
        public float DrawingSpaceSizeX
        {
            get
            {
                return this.drawingSpace.Size.Width;
            }
        }

        public float DrawingSpaceSizeY
        {
            get
            {
                return this.drawingSpace.Size.Height;
            }
        }

        /// <summary>
        /// Fills with white only during a paint and does nothing otherwise.
        /// </summary>
        public void ClearDrawingSpace()
        {
            lock (graphicsLock)
            {
                if (this.graphics != null)
                {
                    this.graphics.Clear(Color.White);
                }
            }
        }

        public void RedrawDrawingSpace()
        {
            // Invalidate only queues a repaint; the drawing happens later in
            // PanelDrawingSatellites_Paint on the UI thread.
            this.drawingSpace.Invalidate();
        }

        public void DrawStraightLine(Color color, float xFrom, float yFrom, float xTo, float yTo)
        {
            lock (graphicsLock)
            {
                if (this.graphics != null)
                {
                    // An offset of 0 maps the points themselves. On a 400 by 400 panel, the point
                    // (0, 0) becomes pixel (200, 200) and (50, 50) becomes (250, 150).
                    float tranlatedXFrom = TranslateXAxis(xFrom, 0); ;
                    float tranlatedYFrom = TranslateYAxis(yFrom, 0);

                    float tranlatedXTo = TranslateXAxis(xTo, 0);
                    float tranlatedYTo = TranslateYAxis(yTo, 0);
                    this.drawingPen.Color = color;
                    this.graphics.DrawLine(this.drawingPen, tranlatedXFrom, tranlatedYFrom, tranlatedXTo, tranlatedYTo);
                }
            }
        }

        public void DrawCircle(Color color, float xCenter, float yCenter, float radius, bool isFilled)
        {
            lock (graphicsLock)
            {
                if (this.graphics != null)
                {
                    // Offsetting by the radius gives the top-left corner of the bounding square.
                    // Centre (0, 0) with radius 5 on a 400 by 400 panel gives corner (195, 195)
                    // and size 10.
                    float x = TranslateXAxis(xCenter, radius);
                    float y = TranslateYAxis(yCenter, radius);
                    float size = radius + radius;
                    RectangleF rectangle = new RectangleF(x, y, size, size);
                    this.drawingPen.Color = color;
                    this.graphics.DrawEllipse(drawingPen, rectangle);
                    // The outline is drawn first, then the same rectangle is filled when
                    // requested, both in the given colour.
                    if (isFilled)
                    {
                        this.drawingBrush.Color = color;
                        this.graphics.FillEllipse(this.drawingBrush, rectangle);
                    }
                }
            }
        }

        public void DrawTriangle(Color color, float xCenter, float yCenter, float radius, bool isFilled)
        {
            lock (graphicsLock)
            {
                if (this.graphics != null)
                {
                    // The apex is at the centre plus the radius, which is higher on screen because
                    // y is flipped. The base corners are at the centre minus the radius on each
                    // side.
                    float yTop = TranslateYAxis(yCenter + radius, 0);
                    float yBottom = TranslateYAxis(yCenter - radius, 0);
                    float middleLine = TranslateXAxis(xCenter, 0);
                    float left = TranslateXAxis(xCenter - radius, 0);
                    float right = TranslateXAxis(xCenter + radius, 0);
                    PointF p1 = new PointF(middleLine, yTop);
                    PointF p2 = new PointF(left, yBottom);
                    PointF p3 = new PointF(right, yBottom);
                    // Repeats the first point to return to the apex.
                    PointF[] points = { p1, p2, p3, p1 };
                    this.drawingPen.Color = color;
                    this.graphics.DrawPolygon(this.drawingPen, points);
                    if (isFilled)
                    {
                        this.drawingBrush.Color = color;
                        this.graphics.FillPolygon(this.drawingBrush, points);
                    }
                }
            }
        }

        public void DrawTriangleUpsideDown(Color color, float xCenter, float yCenter, float radius, bool isFilled)
        {
            lock (graphicsLock)
            {
                if (this.graphics != null)
                {
                    float yTop = TranslateYAxis(yCenter + radius, 0);
                    float yBottom = TranslateYAxis(yCenter - radius, 0);
                    float middleLine = TranslateXAxis(xCenter, 0);
                    float left = TranslateXAxis(xCenter - radius, 0);
                    float right = TranslateXAxis(xCenter + radius, 0);
                    // Uses the same points as DrawTriangle with apex and base swapped, so the tip
                    // points down.
                    PointF p1 = new PointF(middleLine, yBottom);
                    PointF p2 = new PointF(left, yTop);
                    PointF p3 = new PointF(right, yTop);
                    PointF[] points = { p1, p2, p3, p1 };
                    this.drawingPen.Color = color;
                    this.graphics.DrawPolygon(this.drawingPen, points);
                    if (isFilled)
                    {
                        this.drawingBrush.Color = color;
                        this.graphics.FillPolygon(this.drawingBrush, points);
                    }
                }
            }
        }

        public void DrawSquare(Color color, float xCenter, float yCenter, float radius, bool isFilled)
        {
            lock (graphicsLock)
            {
                if (this.graphics != null)
                {
                    // Same corner arithmetic as DrawCircle, so this square bounds the circle of
                    // the same radius.
                    float x = TranslateXAxis(xCenter, radius);
                    float y = TranslateYAxis(yCenter, radius);
                    float size = radius + radius;
                    RectangleF rectangle = new RectangleF(x, y, size, size);
                    this.drawingPen.Color = color;
                    this.graphics.DrawRectangles(this.drawingPen, new RectangleF[] { rectangle });
                    if (isFilled)
                    {
                        this.drawingBrush.Color = color;
                        this.graphics.FillRectangle(this.drawingBrush, rectangle);
                    }
                }
            }
        }

        public void DrawString(Color color, float xCenter, float yCenter, float fontSize, String stringToDraw)
        {
            lock (graphicsLock)
            {
                if (this.graphics != null)
                {
                    // The box corner is fontSize left of and above the point. Its side is the
                    // larger of the measured text width and height, and the text is centred in
                    // that box, so it sits on the point only when that side equals 2 * fontSize.
                    float x = TranslateXAxis(xCenter, fontSize);
                    float y = TranslateYAxis(yCenter, fontSize);
                    // A new Arial font is made for each call and disposed together with the format
                    // after drawing.
                    var font = new Font("Arial", fontSize);
                    float size = STRING_CHAR_SIZE * stringToDraw.Length;
                    Size textSize = TextRenderer.MeasureText(stringToDraw, font);
                    if (textSize.Height >= textSize.Width)
                    {
                        size = textSize.Height;
                    }
                    else
                    {
                        size = textSize.Width;
                    }
                    RectangleF rectangle = new RectangleF(x, y, size, size);
                    var stringFormat = new StringFormat()
                    {
                        Alignment = StringAlignment.Center,
                        LineAlignment = StringAlignment.Center
                    };
                    this.graphics.DrawString(stringToDraw, font, this.stringBrush, rectangle, stringFormat);
                    font.Dispose();
                    stringFormat.Dispose();
                }
            }
        }

        public void ShowSatelliteList(object[] satelliteList)
        {
            // Invoke runs this same method on the UI thread and blocks the caller until it
            // finishes.
            if (this.infoTable.InvokeRequired)
            {
                SafeShowSatelliteList safeShowSatelliteList = new SafeShowSatelliteList(ShowSatelliteList);
                this.Invoke(safeShowSatelliteList, new object[] { satelliteList });
            }
            else
            {
                // Scroll position, selected row index and sort state are read first, because the
                // rows are cleared and re-added in the given order.
                int firstVisibleRowIndex = -1;
                firstVisibleRowIndex = this.infoTable.FirstDisplayedScrollingRowIndex;
                int firstSelectedRowIndex = -1;
                if (this.infoTable.SelectedRows.Count > 0)
                {
                    firstSelectedRowIndex = this.infoTable.SelectedRows[0].Index;
                }
                DataGridViewColumn sortedColumn = null;
                sortedColumn = this.infoTable.SortedColumn;
                ListSortDirection direction = ListSortDirection.Ascending;
                if (SortOrder.Descending == this.infoTable.SortOrder)
                {
                    direction = ListSortDirection.Descending;
                }
                this.infoTable.SuspendLayout();
                this.infoTable.Rows.Clear();
                // Each element must itself be an object[] of cell values in column order PRN,
                // Elevation, Azimuth, SNR, System, Used; any other element throws
                // InvalidCastException.
                foreach (object[] row in satelliteList)
                {
                    this.infoTable.Rows.Add(row);
                }

                if (sortedColumn != null)
                {
                    this.infoTable.Sort(sortedColumn, direction);
                }
                // Positions are restored by index and only if still in range, e.g. index 12 is
                // dropped when the new list has 10 rows. After re-sorting, the selected index may
                // hold a different satellite.
                if (-1 != firstVisibleRowIndex && firstVisibleRowIndex < this.infoTable.Rows.Count)
                {
                    this.infoTable.FirstDisplayedScrollingRowIndex = firstVisibleRowIndex;
                }
                this.infoTable.ClearSelection();
                if (-1 != firstSelectedRowIndex && firstSelectedRowIndex < this.infoTable.Rows.Count)
                {
                    this.infoTable.Rows[firstSelectedRowIndex].Selected = true;
                }
                this.infoTable.Refresh();
                this.infoTable.ResumeLayout();
            }
        }

        private float TranslateXAxis(float center, float offset)
        {
            // The panel width is halved in integer arithmetic, so 401 gives 200; then the x value
            // is added and the offset subtracted.
            return this.drawingSpace.Size.Width / 2 + center - offset;
        }


        private float TranslateYAxis(float center, float offset)
        {
            // The y value is subtracted so larger values move up. Subtracting the offset as well
            // gives the top edge of a box around the point.
            return this.drawingSpace.Size.Height / 2 - center - offset;
        }

        private void PanelDrawingSatellites_Paint(object sender, PaintEventArgs e)
        {
            // The Graphics belongs to this paint event and is invalid after it, so the field is
            // cleared once the handlers return.
            graphics = e.Graphics;
            DrawSkyView?.Invoke(this, EventArgs.Empty);
            graphics = null;
        }

        private void PanelDrawingSizeChanged(object sender, EventArgs e)
        {
            // Fires on every size change of the panel, including when anchoring resizes it along
            // with the control.
            DrawingSpaceResized?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs> DrawSkyView;
        public event EventHandler<EventArgs> ViewActivated;
        public event EventHandler<EventArgs> DrawingSpaceResized;
        public event EventHandler<EventArgs> UpdateIntervalChanged;

        private void TabPage_Enter(object sender, EventArgs e)
        {
            ViewActivated?.Invoke(this, EventArgs.Empty);
        }

        private void TabPage_Leave(object sender, EventArgs e)
        {
        }

        private void UpdateInterval_Changed(object sender, EventArgs e)
        {
            UpdateIntervalChanged?.Invoke(this, EventArgs.Empty);
        }

        private void BtnShowLegend_Click(object sender, EventArgs e)
        {
            // Each click creates a new Legend rather than reusing an earlier one.
            Legend legend = new Legend();
            legend.ShowLegend();
        }
    }

    /// <summary>
    /// DoubleBuffered is protected on DataGridView, so a subclass is needed to switch it on. The
    /// satellite table uses this type to reduce flicker when its rows are rebuilt.
    /// </summary>
    internal class DataGridViewDoubleBuffered : DataGridView
    {
        public DataGridViewDoubleBuffered()
        {
            this.DoubleBuffered = true;
        }
    }
}
