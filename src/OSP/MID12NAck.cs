/*
 * Wraps the payload of a rejected command. At least two bytes are required: byte 0 becomes
 * MessageID and byte 1 becomes MessageSubID, and ToString reports the failure.
 */
namespace NMEA.OSP {
    using System;

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "<Pending>")]
    [OspMessageType("12")]
    public class MID12NAck : OspMessage {
        public MID12NAck(byte mid, byte[] data):base(mid, data)
        {
            if(data == null || data.Length < 2)
                throw new ArgumentException("Invalid MID12NAck", "data");
            MessageID = data[0];
            MessageSubID = data[1];
        }

        public int MessageID { get; }

        public int MessageSubID { get; }

        public override string ToString() {
            string str = "Command failed. MID: " + System.Convert.ToString(MessageID);
            // The sub-ID appears only when it is nonzero, written as " SID n" without a colon, so
            // bytes 166, 2 give "Command failed. MID: 166 SID 2".
            if(0 != this.MessageSubID)
            {
                str += (" SID " + Convert.ToString(this.MessageSubID));
            }
            return str;
        }
    }
}
