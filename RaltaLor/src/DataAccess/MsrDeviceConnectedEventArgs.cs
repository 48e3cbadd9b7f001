/*
 * Event data naming the reader device that connected; the name is fixed at construction and is
 * null when the parameterless constructor is used.
 */
using System;

namespace RaltaLor.DataAccess
{
    public class MsrDeviceConnectedEventArgs : EventArgs
    {
        #region Constructors

        //
        // Constructors
        //
        public MsrDeviceConnectedEventArgs()
            : this(null)
        {
        }

        public MsrDeviceConnectedEventArgs(string deviceName)
        {
            this.DeviceName = deviceName;
        }

        #endregion


        #region Properties

        //
        // Public Properties
        //
        public string DeviceName { get; private set; }

        #endregion
    }
}
