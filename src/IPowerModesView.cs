namespace NMEA
{
    using System;

    /// <summary>
    /// Interface of the low power view.
    /// </summary>
    internal interface IPowerModesView
    {
        /// <summary>
        /// Enables or disables the power modes view.
        /// </summary>
        /// <param name="enable">True to enable the view, false to disable.</param>
        void EnableView(bool enable);

        /// <summary>
        /// Sets or gets the LowPowerMode.
        /// </summary>
        NMEA.OSP.MID218PowerModes.POWER_MODES SelectedPowerMode { get; set; }

        /// <summary>
        /// Sets or gets the TrickltePower parameters.
        /// </summary>
        int[] Parameters { get; set; }

        /// <summary>
        /// Both events carry no data. SelectedPowerMode and Parameters are the only places a
        /// handler can find the chosen mode and its values.
        /// </summary>
        event EventHandler<EventArgs> SelectPowerMode;

        event EventHandler<EventArgs> SetPowerMode;
    }
}
