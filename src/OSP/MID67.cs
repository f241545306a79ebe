/*
 * An abstract base that adds nothing and only forwards the message ID and payload.
 */
namespace NMEA.OSP {
    public abstract class MID67 : OspMessage {
        public MID67(byte mid, byte[] data) : base(mid, data) {

        }
    }
}
