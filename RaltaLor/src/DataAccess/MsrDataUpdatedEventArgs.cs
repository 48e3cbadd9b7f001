using System;

using RaltaLor.Model;

namespace RaltaLor.DataAccess
{
    /// <summary>
    /// Wraps raw and parsed MSR data in an EventArgs class that can be used to raise an event from
    /// a backround thread and notify the subscriber with the raw/parsed data
    /// </summary>
    public class MsrDataUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Both values stay null, so HasRawData and HasParsedData are false; subscribers check
        /// those flags before reading either property.
        /// </summary>
        public MsrDataUpdatedEventArgs() : this(null, null) { }

        /// <summary>
        /// Constructor taking in raw MSR data
        /// </summary>
        /// <param name="rawData">Raw MSR data</param>
        public MsrDataUpdatedEventArgs(MsrRawData rawData) : this(rawData, null) { }

        /// <summary>
        /// Constructor taking in MSR parsed data
        /// </summary>
        /// <param name="parsedData">MSR parsed data</param>
        public MsrDataUpdatedEventArgs(MsrData parsedData) : this(null, parsedData) { }

        /// <summary>
        /// Constructor taking in both raw and parsed MSR data
        /// </summary>
        /// <param name="rawData">Raw MSR data</param>
        /// <param name="parsedData">Parsed MSR data</param>
        public MsrDataUpdatedEventArgs(MsrRawData rawData, MsrData parsedData)
        {
            // These are the only assignments. The private setters keep an instance unchanged once
            // it is raised from a background thread, and either argument may be null.
            RawData = rawData;
            ParsedData = parsedData;
        }

        /// <summary>
        /// Returns whether this instance contains raw MSR data
        /// </summary>
        public bool HasRawData { get { return (RawData != null); } }

        /// <summary>
        /// Returns whether this instance contains parsed MSR data
        /// </summary>
        public bool HasParsedData { get { return (ParsedData != null); } }

        /// <summary>
        /// Raw MSR data
        /// </summary>
        public MsrRawData RawData { get; private set; }

        /// <summary>
        /// MSR parsed data
        /// </summary>
        public MsrData ParsedData { get; private set; }
    }
}
