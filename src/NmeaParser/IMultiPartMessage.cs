namespace NmeaParser
{
    using System.Collections;

    /// <summary>
    /// Interface for sentences made of multiple messages.
    /// </summary>
    internal interface IMultiPartMessage : IEnumerable
    {
        /// <summary>
        /// Gets number of expected messages.
        /// </summary>
        int TotalMessages { get; }

        /// <summary>
        /// Gets the current message's number.
        /// </summary>
        int MessageNumber { get; }
    }
}
