namespace NMEA.OSP
{
    using System;
    using System.Text;

    /// <summary>
    /// Software Version (Response Only)
    /// </summary>
    internal class MID6SwVerResp : OspMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MID6SwVerResp"/> class.
        /// </summary>
        /// <param name="mid">The Message ID of current OSP message.</param>
        /// <param name="data">The byte array containing the OSP message data.</param>
        /// <exception cref="ArgumentException">Invalid length of OSP message data.</exception>
        /// <exception cref="ArgumentException">Invalid Software version string.</exception>
        public MID6SwVerResp(byte mid, byte[] data) : base(mid, data)
        {
            if (data.Length < 4 || data.Length > 162)
            {
                throw new ArgumentException("Invalid MID6SwVerResp", "data");
            }

            // Bytes 0 and 1 give the lengths of the two strings, which follow back to back from
            // offset 2: lengths 5 and 3 occupy bytes 2-6 and 7-9.
            int lenSw = data[0];
            int lenCustomer = data[1];

            // GetString throws ArgumentOutOfRangeException when a length byte points past the end
            // of data, even if the size check above passed.
            this.SiRFSoftwareVersionString = Encoding.UTF8.GetString(data, 2, lenSw);
            this.CustmerSoftwareVersionString = Encoding.UTF8.GetString(data, lenSw + 2, lenCustomer);
        }

        /// <summary>
        /// Gets the SiRF Software Version.
        /// </summary>
        public string SiRFSoftwareVersionString { get; }

        /// <summary>
        /// Gets the Customer Software Version.
        /// </summary>
        public string CustmerSoftwareVersionString { get; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return "Software version: " + this.SiRFSoftwareVersionString;
        }
    }
}
