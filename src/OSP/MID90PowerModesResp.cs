/*
 * Maps the first byte of a power-mode response to a MID218PowerModes.POWER_MODES value and reports
 * whether the mode was applied. An empty payload throws ArgumentException.
 */
namespace NMEA.OSP {
    class MID90PowerModesResp : OspMessage
    {
        public MID90PowerModesResp(byte mid, byte[] data):base(mid, data)
        {
            if (data.Length == 0)
                throw new System.ArgumentException("Invalid MID90PowerModesResp", "data");

            // Response codes differ from the enum values: 3 gives TRICKLE, 4 PUSH_TO_FIX, 5 ERROR
            // and 6 LOW_POWER, even though LOW_POWER itself is 4. Any other code gives UNKNOWN.
            switch (data[0])
            {
                case 3:
                {
                    this.ConfirmedPowerMode = MID218PowerModes.POWER_MODES.TRICKLE;
                    break;
                }
                case 4:
                {
                    this.ConfirmedPowerMode = MID218PowerModes.POWER_MODES.PUSH_TO_FIX;
                    break;
                }
                case 5:
                {
                    this.ConfirmedPowerMode = MID218PowerModes.POWER_MODES.ERROR;
                    break;
                }
                case 6:
                {
                    this.ConfirmedPowerMode = MID218PowerModes.POWER_MODES.LOW_POWER;
                    break;
                }
                default:
                {
                    this.ConfirmedPowerMode = MID218PowerModes.POWER_MODES.UNKNOWN;
                    break;
                } 
            }
        }

        public MID218PowerModes.POWER_MODES ConfirmedPowerMode { get; }

        public override string ToString()
        {
            // Only ERROR produces the failure text; UNKNOWN and every other mode get the success
            // line.
            if(MID218PowerModes.POWER_MODES.ERROR == this.ConfirmedPowerMode)
                return "Module could not be set in selected power mode";
            return "Module is set in to selected power mode ";
        }
    }
}
