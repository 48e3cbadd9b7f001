/*
 * Carries the result of one MRZ read to event handlers: the raw reader output, the parsed fields,
 * a bad-decode flag and a timing value. Every overload forwards to the four-argument constructor,
 * filling what it lacks with null, false or a zero TimeSpan. All properties are set once there and
 * are read-only afterwards.
 */
using System;
using RaltaLor.Model;

namespace RaltaLor.DataAccess
{
    /// <summary>
    /// Container class event data for the MrzDataUpdated Event
    /// </summary>
    public class MrzDataUpdatedEventArgs : EventArgs
    {
        #region Constructors

        //
        // Constructors
        //
        public MrzDataUpdatedEventArgs()
            : this(null, null)
        {
        }

        public MrzDataUpdatedEventArgs(MsrRawData rawData, bool isBadDecode)
            : this(rawData, isBadDecode, null)
        {
        }

        /// <summary>
        /// Resolves to the (MsrRawData, MrzData) overload and then to the full constructor, so
        /// RawData is null, IsBadDecode is false and Timing is zero.
        /// </summary>
        public MrzDataUpdatedEventArgs(MrzData parsedData)
            : this(null, parsedData)
        {
        }

        public MrzDataUpdatedEventArgs(MsrRawData rawData, TimeSpan timing)
            : this(rawData, false, null, timing)
        {
        }

        public MrzDataUpdatedEventArgs(MsrRawData rawData, bool isBadDecode, TimeSpan timing)
            : this(rawData, isBadDecode, null, timing)
        {
        }

        public MrzDataUpdatedEventArgs(MrzData parsedData, TimeSpan timing)
            : this(null, false, parsedData, timing)
        {
        }

        public MrzDataUpdatedEventArgs(MsrRawData rawData, MrzData parsedData)
            : this(rawData, false, parsedData, new TimeSpan())
        {
        }

        public MrzDataUpdatedEventArgs(MsrRawData rawData, bool isBadDecode, MrzData parsedData)
            : this(rawData, isBadDecode, parsedData, new TimeSpan())
        {
        }

        public MrzDataUpdatedEventArgs(MsrRawData rawData, MrzData parsedData, TimeSpan timing)
            : this(rawData, false, parsedData, timing)
        {
        }

        /// <summary>
        /// This is the only place where state is set, so a new overload should chain here to leave
        /// no property unassigned.
        /// </summary>
        public MrzDataUpdatedEventArgs(MsrRawData rawData, bool isBadDecode, MrzData parsedData, TimeSpan timing)
        {
            this.RawData = rawData;
            this.IsBadDecode = isBadDecode;
            this.ParsedData = parsedData;
            this.Timing = timing;
        }

        #endregion

        #region Properties

        //
        // Public Properties
        //
        public bool HasRawData { get { return this.RawData != null; } }
        /// <summary>
        /// Either flag can be false. The parameterless constructor gives no raw and no parsed data,
        /// so handlers should check these flags before reading the data.
        /// </summary>
        public bool HasParsedData { get { return this.ParsedData != null; } }

        public MsrRawData RawData { get; private set; }
        public bool IsBadDecode { get; private set; }

        public MrzData ParsedData { get; private set; }

        public TimeSpan Timing { get; private set; }

        #endregion
    }
}
