/*
 * Carries a list of StatFlags to event handlers. The parameterless constructor supplies a new
 * empty list, so Flags is not null in that case.
 */
namespace RaltaLor.DataAccess
{
	using System;
	using System.Collections.Generic;
	using RaltaLor.Model;

	public class StatusUpdatedEventArgs : EventArgs
	{
		#region Constructors
		public StatusUpdatedEventArgs() : this(new List<StatFlags>()) { }

		public StatusUpdatedEventArgs(IList<StatFlags> flags)
		{
			Flags = flags;
		}
		#endregion

		#region Public Properties
		public IList<StatFlags> Flags { get; private set; }
		#endregion

	}
}
