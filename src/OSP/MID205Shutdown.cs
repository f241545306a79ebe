/*
 * Handles the shutdown message, whose constructor accepts exactly one payload byte and throws
 * ArgumentException otherwise, and supplies a constant frame for sending it.
 */
namespace NMEA.OSP {
    using System;

    [OspMessageType("205,16")]
    class MID205Shutdown : OspMessage
    {
        public MID205Shutdown(byte mid, byte[] data):base(mid, data)
        {
            if(data == null ||data.Length != 1)
                throw new System.ArgumentException("Invalid MID205Shutdown", "data");
        }

        public override string ToString()
        {
            return "Shutdown Requested";
        }

        public static String CreateNewMID205Command()
        {
            return "A0A20002CD100" + "0DD" + "B0B3";
        }
    }
}
