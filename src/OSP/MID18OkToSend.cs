/*
 * Turns the first payload byte into a PSRF150_OkToSend state and gives readable text for it. The
 * constructor expects at least one byte, and the state is set once at construction and only read
 * afterwards.
 */
namespace NMEA.OSP {
    internal class MID18OkToSend : OspMessage
    {
        public MID18OkToSend(byte mid, byte[] data) : base(mid, data)
        {
            // Codes 4–6 map exactly like 0–2: 0 and 4 give Nok, 1 and 5 give ReceiverOn, 2 and 6
            // give Ok. Codes 3, 7 and anything above fall to Undefined.
            switch (data[0])
            {
                case 0:
                case 4:
                {
                    this.OkToSend = NmeaParser.Nmea.Psrf.Psrf150.PSRF150_OkToSend.Nok;
                    break;
                }
                case 1:
                case 5:
                {
                    this.OkToSend = NmeaParser.Nmea.Psrf.Psrf150.PSRF150_OkToSend.ReceiverOn;
                    break;
                }
                case 2:
                case 6:
                {
                    this.OkToSend = NmeaParser.Nmea.Psrf.Psrf150.PSRF150_OkToSend.Ok;
                    break;
                }
                default:
                {
                    this.OkToSend = NmeaParser.Nmea.Psrf.Psrf150.PSRF150_OkToSend.Undefined;
                    break;
                } 
            }
        }

        public NmeaParser.Nmea.Psrf.Psrf150.PSRF150_OkToSend OkToSend { get; }

        /// <summary>
        /// Undefined matches none of the branches, so it yields an empty string.
        /// </summary>
        public override string ToString()
        {
            string str = "";
            if (NmeaParser.Nmea.Psrf.Psrf150.PSRF150_OkToSend.Ok == this.OkToSend)
                str = "Module is ready";
            else if(NmeaParser.Nmea.Psrf.Psrf150.PSRF150_OkToSend.ReceiverOn == this.OkToSend)
                str = "Receiver is on. Module initializing";
            else if (NmeaParser.Nmea.Psrf.Psrf150.PSRF150_OkToSend.Nok == this.OkToSend)
                str = "Module is about to go off.";
            return str;
        }
    }
}
