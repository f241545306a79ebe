namespace NMEA
{
    /// <summary>
    /// Implementation of the <see cref="IAdvancedConfigView" /> view interface.
    /// </summary>
    internal class IAdvancedConfigView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IAdvancedConfigView" /> class.
        /// </summary>
        public IAdvancedConfigView()
        {
        }
    }
}
