/*
 * Event payload that hands a list of barcode results to subscribers; the parameterless constructor
 * supplies an empty list, so Data is not null on that path.
 */
using System;
using System.Collections.Generic;

namespace RaltaLor.DataAccess
{
  public class BarCodeDataEventArgs<T> : EventArgs where T : class
  {
    #region Constructors
    public BarCodeDataEventArgs()
      : this(new List<T>())
    {
    }

    public BarCodeDataEventArgs(IList<T> data)
    {
      Data = data;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Barcode data carried by the event
    /// </summary>
    public IList<T> Data { get; private set; }
    #endregion
  }
}
