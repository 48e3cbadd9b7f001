using System;

namespace RaltaLor.DataAccess
{
    /// <summary>
    /// Data which determines whether flipping is required.
    /// </summary>
    public class FlipEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FlipEventArgs() : this(true) { }

        /// <summary>
        /// Alternative constructor to only create the flipping information.
        /// </summary>
        /// <param name="flipRequired">Whether flipping is required.</param>
        public FlipEventArgs(bool flipRequired)
        {
            // The parameterless constructor passes true, so an event raised without arguments asks
            // for a flip.
            this.FlipRequired = flipRequired;
        }

        #endregion

        #region Properties

        //
        // Public Properties
        //
        public bool FlipRequired { get; private set; }

        #endregion
    }
}
