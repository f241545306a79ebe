namespace NMEA
{
    /// <summary>
    /// Schnittstelle für die SIRFusb.
    /// </summary>
    public interface IPinControl
    {
        /// <summary>
        /// Setzt RESET auf low und dann wieder auf high.
        /// </summary>
        /// <returns>Gibt true bei erfolg zurück, sonst false.</returns>
        bool PinReset();

        /// <summary>
        /// Toggelt die ON/OFF Pin, abhänig ob der Pin aktuell high oder low ist.
        /// </summary>
        /// <param name="enablePin">Erwartet den aktuellen Status des on/off Pins. True für enable, false für disable.</param>
        /// <returns>Gibt true bei erfolg zurück, sonst false.</returns>
        bool PinOnOffSet(bool enablePin);

        /// <summary>
        /// Toggelt die ON/OFF Pin, abhänig ob der Pin aktuell high oder low ist.
        /// </summary>
        /// <returns>Gibt true bei erfolg zurück, sonst false.</returns>
        bool PinOnOffToggle();

        /// <summary>
        /// Setzt DTR.
        /// </summary>
        /// <param name="enable">True setzt Pin high, false low.</param>
        /// <returns>Gibt true bei erfolg zurück, sonst false.</returns>
        bool PinSetDtr(bool enable);

        /// <summary>
        /// Setzt RTS.
        /// </summary>
        /// <param name="enable">True setzt Pin high, false low.</param>
        /// <returns>Gibt true bei erfolg zurück, sonst false.</returns>
        bool PinSetRts(bool enable);

        /// <summary>
        /// Toggelt die RTS Pin, und setzt sie auf high bzw low.
        /// </summary>
        /// <returns>Gibt true bei erfolg zurück, sonst false.</returns>
        bool PinToggleRts();

        /// <summary>
        /// Setzt einen/zwei Cbus-Pin/s auf High/Low zur Steuerung der Empfängerhardware.
        /// </summary>
        /// <param name="outputPins">Die zu setzenden Piins, z.B. 0b01000000.</param>
        /// <param name="outputLevel">Die Pinlevels, muss zu OutputPins mit value = 1 korrespondieren.</param>
        /// <returns>Returns true upon success.</returns>
        bool PinCbusBitBangControl(byte outputPins, byte outputLevel);
    }
}
