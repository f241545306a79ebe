/*
 * Has no decoded fields; ToString only reports that a navigation cycle completed.
 */
namespace NMEA.OSP {
    [OspMessageType("51")]
    class MID51 : OspMessage
    {
        public MID51(byte mid, byte[] data) : base(mid, data)
        {}

        public override string ToString() {
            return "Navigation Cycle Complete";
        }
    }
}
