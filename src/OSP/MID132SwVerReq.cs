/*
 * Supplies a constant request frame with its trailer included; it takes no parameters, so nothing
 * is computed per call.
 */
using System;

namespace NMEA.OSP
{
    class MID132SwVerReq : OspMessage
    {
        public MID132SwVerReq(byte mid, byte[] data):base(mid, data)
        {

        }

        public static String CreateMID132SwVerReqCommand()
        {
            return "A0A2000284000084" + "B0B3"; 
        }
    }
}
