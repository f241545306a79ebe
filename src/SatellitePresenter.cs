/*
 * Draws a polar sky plot of satellites into a view and keeps it in step with a navigation model.
 * The constructor sizes the plot from the view's drawing area and subscribes to the view's draw
 * and resize events and to the model's change event. A model change reloads the satellite list and
 * asks the view to redraw. The view's draw event then clears the area and draws the horizon rings,
 * axes and compass labels, one marker per satellite, and a table. Every coordinate handed to the
 * view is relative to the plot's centre, with positive Y toward the "N" label; Dispose removes the
 * event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NMEA
{
    internal class SatellitePresenter : IDisposable
    {

        private readonly ISatelliteView satelliteView;
        private readonly INavigationModel navigationModel;
        private const float PADDING_DRAWING = 20;
        private const int SATELLITE_RADIUS = 10;
        private const int STRING_FONT = 10;
        private const int MIN_UPDATE_INTERVAL = 500; //ms

        /// <summary>
        /// Radius of the elevation-0 ring, kept PADDING_DRAWING inside drawingSpaceMaxRadius so the
        /// compass labels sit outside it.
        /// </summary>
        private float horizonRadius;
        /// <summary>
        /// Half the shorter side of the drawing area minus one marker radius, so a marker on the
        /// edge still fits; the compass labels are placed at this distance.
        /// </summary>
        private float drawingSpaceMaxRadius;
        /// <summary>
        /// Set when the model reports a change and cleared by UpdateView once it has requested a
        /// redraw; Initialize clears it because the list it loads is already current.
        /// </summary>
        private bool updateNeeded = false;
        /// <summary>
        /// Stays null until the model supplies a list; DrawSatellites and ShowSatelliteList draw
        /// nothing while it is null.
        /// </summary>
        IReadOnlyList<SatelliteVehicle> currentSatellites;
        public SatellitePresenter(ISatelliteView satelliteView, INavigationModel navigationModel)
        {
            this.satelliteView = satelliteView;
            this.navigationModel = navigationModel;

            // Example: a 400 by 300 area gives 300 / 2 = 150, minus SATELLITE_RADIUS is 140, and
            // the horizon ring then gets 140 - 20 = 120.
            drawingSpaceMaxRadius = this.satelliteView.DrawingSpaceSizeX < this.satelliteView.DrawingSpaceSizeY ? this.satelliteView.DrawingSpaceSizeX / 2 : this.satelliteView.DrawingSpaceSizeY / 2;
            drawingSpaceMaxRadius -= SATELLITE_RADIUS;
            horizonRadius = drawingSpaceMaxRadius - PADDING_DRAWING;

            Initialize();
        }

        private void Initialize()
        {

            if (satelliteView != null)
            {
                satelliteView.DrawSkyView += DrawSkyView;
                satelliteView.DrawingSpaceResized += DrawingSpaceResized;
            }

            if (navigationModel != null)
            {
                navigationModel.SatelliteInfoChanged += SatelliteInfoChanged;
                // Loads the list once at construction so the first draw event already has
                // satellites to show.
                currentSatellites = navigationModel.GetSatelliteInformation();
                updateNeeded = false;
            }
        }

        private void SatelliteInfoChanged(object sender, EventArgs e)
        {
            if (navigationModel != null)
            {
                currentSatellites = navigationModel.GetSatelliteInformation();
                this.updateNeeded = true;

                // UpdateView only asks the view to redraw; the actual painting happens later in
                // DrawSkyView when the view raises its draw event.
                UpdateView(null, EventArgs.Empty);
            }
        }

        private void DrawSkyView(object sender, EventArgs e)
        {
            // Clearing first removes the previous frame. The satellites are drawn after the axes
            // so their markers cover the lines, and the table is refreshed last.
            satelliteView.ClearDrawingSpace();
            DrawCoordinateSystem();
            DrawSatellites();

            ShowSatelliteList();
        }

        private void UpdateView(object sender, EventArgs e)
        {
            if (updateNeeded)
            {
                currentSatellites = navigationModel.GetSatelliteInformation();
                updateNeeded = false;
                this.satelliteView.RedrawDrawingSpace();
            }
        }

        private void DrawingSpaceResized(object sender, EventArgs e)
        {
            // Same sizing as the constructor; it only updates the radii and does not request a
            // redraw on its own.
            drawingSpaceMaxRadius = satelliteView.DrawingSpaceSizeX < satelliteView.DrawingSpaceSizeY ? satelliteView.DrawingSpaceSizeX / 2 : satelliteView.DrawingSpaceSizeY / 2;
            drawingSpaceMaxRadius -= SATELLITE_RADIUS;
            horizonRadius = drawingSpaceMaxRadius - PADDING_DRAWING;
        }

        private void DrawCoordinateSystem()
        {
            // Outer ring is elevation 0. Because ProjectToPlane scales linearly with (90 -
            // elevation) / 90, the half-radius ring drawn next is elevation 45.
            satelliteView.DrawCircle(Color.Black, 0, 0, horizonRadius, false);
            satelliteView.DrawCircle(Color.Black, 0, 0, horizonRadius / 2, false);
            satelliteView.DrawStraightLine(Color.Black, 0, horizonRadius, 0, -horizonRadius);
            satelliteView.DrawStraightLine(Color.Black, -horizonRadius, 0, horizonRadius, 0);
            // Labels sit at drawingSpaceMaxRadius, PADDING_DRAWING beyond the horizon ring; +Y is
            // the "N" side and +X the "O" side, matching the sine and cosine use in
            // ProjectToPlane.
            satelliteView.DrawString(Color.Black, 0, drawingSpaceMaxRadius, STRING_FONT, "N");
            satelliteView.DrawString(Color.Black, drawingSpaceMaxRadius, 0, STRING_FONT, "O");
            satelliteView.DrawString(Color.Black, 0, -drawingSpaceMaxRadius, STRING_FONT, "S");
            satelliteView.DrawString(Color.Black, -drawingSpaceMaxRadius, 0, STRING_FONT, "W");
        }

        private void DrawSatellite(SatelliteVehicle satellite, bool isUsed)
        {
            // Converts elevation and azimuth to a centred plot point, then picks the fill colour
            // from the signal-to-noise ratio.
            PointF satelliteLocation = ProjectToPlane(satellite.Elevation, satellite.Azimuth);
            var col = GetColor(satellite.SignalToNoiseRatio);

            // Marker shape depends on the satellite system. A system without a case gets no
            // marker, but its PRN label below is still drawn.
            switch (satellite.System)
            {
                case SatelliteVehicle.SatelliteSystem.Gps:
                    satelliteView.DrawCircle(col, satelliteLocation.X, satelliteLocation.Y, SATELLITE_RADIUS, isUsed);
                    break;
                case SatelliteVehicle.SatelliteSystem.Glonass:
                    satelliteView.DrawSquare(col, satelliteLocation.X, satelliteLocation.Y, SATELLITE_RADIUS, isUsed);
                    break;
                case SatelliteVehicle.SatelliteSystem.Galileo:
                    satelliteView.DrawTriangle(col, satelliteLocation.X, satelliteLocation.Y, SATELLITE_RADIUS, isUsed);
                    break;
                case SatelliteVehicle.SatelliteSystem.Beidou:
                    satelliteView.DrawTriangleUpsideDown(col, satelliteLocation.X, satelliteLocation.Y, SATELLITE_RADIUS, isUsed);
                    break;
            }
            // The PRN number is written at the marker's own position, on top of the shape.
            satelliteView.DrawString(Color.Black, satelliteLocation.X, satelliteLocation.Y, STRING_FONT, satellite.PrnNumber.ToString());
        }

        /// <summary>
        /// Maps elevation to distance from the centre (90 at the centre, 0 on the horizon ring) and
        /// azimuth to angle, clockwise from +Y. Example: elevation 45, azimuth 90 with
        /// horizonRadius 120 gives a factor of 0.5 and an angle of pi/2, so X = 1 * 0.5 * 120 = 60
        /// and Y = 0.
        /// </summary>
        private PointF ProjectToPlane(double elevation, double azimurth)
        {
            // An elevation above 90 or an azimuth above 359 returns PointF.Empty, which is (0, 0),
            // the plot centre.
            if (elevation > 90 || azimurth > 359)
            {
                return PointF.Empty;
            }
            PointF coordinatePolar = new PointF(0, 0);

            azimurth *= Math.PI / 180;
            elevation = (90 - elevation) / 90;

            coordinatePolar.X = ((float)Math.Sin(azimurth)) * (float)(elevation) * horizonRadius;
            coordinatePolar.Y = ((float)Math.Cos(azimurth)) * (float)(elevation) * horizonRadius;
            return coordinatePolar;
        }

        /// <summary>
        /// Bands: below 12 gray, 12 to 29 red, 30 to 35 orange, 36 to 41 yellow, 42 and above
        /// green; for example, 33 falls in the orange band.
        /// </summary>
        private Color GetColor(int signalToNoiseRatio)
        {
            if (signalToNoiseRatio < 12)
            {
                return Color.Gray;
            }
            else if (signalToNoiseRatio < 30)
            {
                return Color.Red;
            }
            else if (signalToNoiseRatio < 36)
            {
                return Color.Orange;
            }
            else if (signalToNoiseRatio < 42)
            {
                return Color.Yellow;
            }
            else return Color.Green;
        }

        /// <summary>
        /// Turns a centred point with Y up into a top-left-origin point with Y down, shifted back
        /// by offset. Example: with drawingSpaceMaxRadius 140, the point (60, 0) and offset 10
        /// becomes (190, 130).
        /// </summary>
        private PointF TranslatePointCart(PointF coordinatePolar, float offset)
        {
            PointF coordinateCart = new PointF();
            coordinateCart.X = (drawingSpaceMaxRadius + coordinatePolar.X) - offset;
            coordinateCart.Y = (drawingSpaceMaxRadius - coordinatePolar.Y) - offset;

            return coordinateCart;
        }

        private void DrawSatellites()
        {
            if (currentSatellites != null)
            {
                foreach (SatelliteVehicle satellite in currentSatellites)
                {
                    DrawSatellite(satellite, satellite.UsedInNavivigation);
                }
            }
        }

        private void ShowSatelliteList()
        {
            if (currentSatellites != null)
            {
                // One row per satellite, each an object array of PRN, elevation, azimuth, SNR,
                // system name and a "Y"/"N" used flag, in that column order.
                object[] satelliteDetails = new object[currentSatellites.Count];
                int counter = 0;
                foreach (SatelliteVehicle satellite in currentSatellites)
                {
                    satelliteDetails[counter++] = new object[]
                    {
                        satellite.PrnNumber, satellite.Elevation, satellite.Azimuth, satellite.SignalToNoiseRatio, Enum.GetName(satellite.System.GetType(), satellite.System),
                        satellite.UsedInNavivigation == true ? "Y" : "N"
                    };
                }
                satelliteView.ShowSatelliteList(satelliteDetails);
            }
        }
        #region IDisposable Support
        private bool disposedValue = false; // So ermitteln Sie überflüssige Aufrufe.

        /// <summary>
        /// When disposing is true, removes every handler that Initialize added, so the view and
        /// model no longer call into this presenter; the flag makes later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (satelliteView != null)
                    {
                        satelliteView.DrawSkyView -= DrawSkyView;
                        satelliteView.DrawingSpaceResized -= DrawingSpaceResized;
                    }

                    if (navigationModel != null)
                    {
                        navigationModel.SatelliteInfoChanged -= SatelliteInfoChanged;
                    }
                }
                // The flag is set even when disposing is false, so a later Dispose(true) will not
                // unsubscribe.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
