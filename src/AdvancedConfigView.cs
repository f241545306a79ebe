namespace NMEA
{
    /// <summary>
    /// Implementation of the advanced configuration view.
    /// </summary>
    internal class AdvancedConfigView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedConfigView" /> class.
        /// </summary>
        public AdvancedConfigView()
        {
        }
    }
}
