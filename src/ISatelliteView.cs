namespace NMEA
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Interface of the satellite view.
    /// </summary>
    internal interface ISatelliteView
    {
        /// <summary>
        /// Gets the satellite viw as drawing space.
        /// </summary>
        Graphics SatellitesDrawingSpace { get; }

        /// <summary>
        /// Gets drawing space's x-size.
        /// </summary>
        float DrawingSpaceSizeX { get; }

        /// <summary>
        /// Gets drawing space's y-size.
        /// </summary>
        float DrawingSpaceSizeY { get; }

        /// <summary>
        /// Clears the drawing space.
        /// </summary>
        void ClearDrawingSpace();

        /// <summary>
        /// Redraws all elements in the drawing space.
        /// </summary>
        void RedrawDrawingSpace();

        /// <summary>
        /// Draws a straight line.
        /// </summary>
        /// <param name="color">The line color.</param>
        /// <param name="xFrom">Line start on x axis.</param>
        /// <param name="yFrom">Line start on y axis.</param>
        /// <param name="xTo">Line end on x axis.</param>
        /// <param name="yTo">Line end on y axis.</param>
        void DrawStraightLine(Color color, float xFrom, float yFrom, float xTo, float yTo);

        /// <summary>
        /// Draws a circle.
        /// </summary>
        /// <param name="color">The circle color.</param>
        /// <param name="xCenter">Circle center x value.</param>
        /// <param name="yCenter">Circle center y value.</param>
        /// <param name="radius">Circle radius.</param>
        /// <param name="isFilled">True to fill the circle, false to draw an outline only.</param>
        void DrawCircle(Color color, float xCenter, float yCenter, float radius, bool isFilled);

        /// <summary>
        /// Draws a triangle.
        /// </summary>
        /// <param name="color">The triangle color.</param>
        /// <param name="xCenter">Triangle center x value.</param>
        /// <param name="yCenter">Triangle center y value.</param>
        /// <param name="radius">Defines the size of triangle.</param>
        /// <param name="isFilled">True to fill the triangle, false to draw an outline only.</param>
        void DrawTriangle(Color color, float xCenter, float yCenter, float radius, bool isFilled);

        /// <summary>
        /// Draws a triangle upside down.
        /// </summary>
        /// <param name="color">The triangle color.</param>
        /// <param name="xCenter">Triangle center x value.</param>
        /// <param name="yCenter">Triangle center y value.</param>
        /// <param name="radius">Defines the size of triangle.</param>
        /// <param name="isFilled">True to fill the triangle, false to draw an outline only.</param>
        void DrawTriangleUpsideDown(Color color, float xCenter, float yCenter, float radius, bool isFilled);

        /// <summary>
        /// Draws a square.
        /// </summary>
        /// <param name="color">The squares's color.</param>
        /// <param name="xCenter">Square's center x value.</param>
        /// <param name="yCenter">Square's center y value.</param>
        /// <param name="radius">Defines the size of the square.</param>
        /// <param name="isFilled">True to fill the square, false to draw an outline only.</param>
        void DrawSquare(Color color, float xCenter, float yCenter, float radius, bool isFilled);

        /// <summary>
        /// Draws a string.
        /// </summary>
        /// <param name="color">String color.</param>
        /// <param name="xCenter">String center x value.</param>
        /// <param name="yCenter">String center y value.</param>
        /// <param name="fontSize">FontSize to draw.</param>
        /// <param name="stringToDraw">The string to draw.</param>
        void DrawString(Color color, float xCenter, float yCenter, float fontSize, string stringToDraw);

        /// <summary>
        /// Shows a list of satellites.
        /// </summary>
        /// <param name="satelliteList">The satellite list.</param>
        void ShowSatelliteList(object[] satelliteList);

        /// <summary>
        /// Carries no data. A handler draws through the Draw* methods and must scale positions to
        /// DrawingSpaceSizeX and DrawingSpaceSizeY, which can differ from each other.
        /// </summary>
        event EventHandler<EventArgs> DrawSkyView;

        /// <summary>
        /// Carries no data; unlike the navigation view, this interface has no matching deactivation
        /// event.
        /// </summary>
        event EventHandler<EventArgs> ViewActivated;

        /// <summary>
        /// After a resize, positions computed from the old DrawingSpaceSizeX and DrawingSpaceSizeY
        /// no longer fit. The sizes must be read again before drawing.
        /// </summary>
        event EventHandler<EventArgs> DrawingSpaceResized;

        /// <summary>
        /// Carries no data; the new interval is not passed with the event.
        /// </summary>
        event EventHandler<EventArgs> UpdateIntervalChanged;
    }
}
