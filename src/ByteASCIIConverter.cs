namespace NMEA
{
    using System;
    using System.Text;

    /// <summary>
    /// Converts between strings, hex strings and bytes.
    /// </summary>
    public static class ByteASCIIConverter
    {
        /// <summary>
        /// Byte orders.
        /// </summary>
        public enum Endianness
        {
            /// <summary>
            /// Most significant byte first.
            /// </summary>
            BIG_ENDIAN,

            /// <summary>
            /// Least significant byte first.
            /// </summary>
            LITTLE_ENDIAN,
        }

        /// <summary>
        /// Converts a string to its ASCII bytes.
        /// </summary>
        /// <param name="text">The string.</param>
        /// <returns>One byte per character.</returns>
        public static byte[] ConvertASCIIStringToByteArray(string text)
        {
            // Characters outside 7-bit ASCII become '?' (0x3F), so the byte count always equals
            // the character count.
            return Encoding.ASCII.GetBytes(text);
        }

        /// <summary>
        /// Converts pairs of hex digits to bytes, spaces ignored, e.g. "A0 A2" to { 0xA0, 0xA2 }.
        /// </summary>
        /// <param name="hex">The hex digits.</param>
        /// <returns>One byte per pair of digits.</returns>
        /// <exception cref="ArgumentException">An odd number of digits or a character that is no hex digit.</exception>
        public static byte[] ConvertHexStringToByteArray(string hex)
        {
            // Only spaces are stripped, so "A0 A2" and "A0A2" give the same bytes. Any other
            // separator, such as '-', fails as a non-hex digit.
            string digits = hex.Replace(" ", string.Empty);
            if (digits.Length % 2 != 0)
            {
                throw new ArgumentException("Odd number of hex digits", "hex");
            }

            // Two digits make one byte, so 6 digits give 3 bytes. An empty string gives an empty
            // array.
            byte[] bytes = new byte[digits.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                // The high digit is shifted left by 4 and the low digit added: 'A','2' gives 10*16
                // + 2 = 162 (0xA2).
                bytes[i] = (byte)((HexValue(digits[2 * i]) << 4) + HexValue(digits[(2 * i) + 1]));
            }

            return bytes;
        }

        /// <summary>
        /// Converts bytes to upper-case hex digits without separators.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>Two digits per byte.</returns>
        public static string ConvertToHexString(byte[] bytes)
        {
            // BitConverter writes "A0-A2". Dropping the dashes gives "A0A2".
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }

        /// <summary>
        /// Converts a 16-bit value to 4 upper-case hex digits.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="e">The byte order of the digits.</param>
        /// <returns>The hex digits.</returns>
        public static string ConvertToHexString(short value, Endianness e)
        {
            // The value is split most significant byte first: 0x1234 becomes {0x12, 0x34}, which
            // is "1234" big-endian or "3412" little-endian.
            return ConvertToHexString(new[] { (byte)(value >> 8), (byte)value }, e);
        }

        /// <summary>
        /// Converts a 32-bit value to 8 upper-case hex digits.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="e">The byte order of the digits.</param>
        /// <returns>The hex digits.</returns>
        public static string ConvertToHexString(int value, Endianness e)
        {
            // The value is split most significant byte first: 0x01020304 gives "01020304"
            // big-endian or "04030201" little-endian.
            return ConvertToHexString(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, e);
        }

        /// <summary>
        /// Converts big-endian bytes to hex digits in the given byte order.
        /// </summary>
        /// <param name="bigEndian">The bytes, most significant first.</param>
        /// <param name="e">The byte order of the digits.</param>
        /// <returns>The hex digits.</returns>
        private static string ConvertToHexString(byte[] bigEndian, Endianness e)
        {
            if (e == Endianness.LITTLE_ENDIAN)
            {
                // Array.Reverse works in place. Both callers pass an array built just for this
                // call.
                Array.Reverse(bigEndian);
            }

            return ConvertToHexString(bigEndian);
        }

        /// <summary>
        /// Gets the value of a hex digit.
        /// </summary>
        /// <param name="digit">The digit.</param>
        /// <returns>0 to 15.</returns>
        private static int HexValue(char digit)
        {
            // Upper-casing first lets 'a' to 'f' match. The index in the table is the digit's
            // value, and -1 means no hex digit.
            int value = "0123456789ABCDEF".IndexOf(char.ToUpperInvariant(digit));
            if (value < 0)
            {
                throw new ArgumentException("Not a hex digit: '" + digit + "'", "hex");
            }

            return value;
        }
    }
}
