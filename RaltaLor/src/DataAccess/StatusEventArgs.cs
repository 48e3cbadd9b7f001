/*
 * Carries one status string to event handlers. The parameterless constructor gives an empty
 * string, and the value is fixed after construction.
 */
namespace RaltaLor.DataAccess
{
	using System;
	using RaltaLor.Model;

	public class StatusEventArgs : EventArgs
	{
		#region Constructors
		public StatusEventArgs() : this(string.Empty) { }

		public StatusEventArgs(string status)
		{
			Status = status;
		}
		#endregion

		#region Public Properties
		public string Status { get; private set; }
		#endregion
	}
}
