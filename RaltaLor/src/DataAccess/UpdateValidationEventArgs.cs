/*
 * Carries a ValidationClass to event handlers. The parameterless constructor leaves Data null, and
 * the value is fixed after construction.
 */
namespace RaltaLor.DataAccess
{
	using System;
	using RaltaLor.Model;

	public class UpdateValidationEventArgs : EventArgs
	{
		#region Constructors
		public UpdateValidationEventArgs() : this(null) { }

		public UpdateValidationEventArgs(ValidationClass data)
		{
			Data = data;
		}
		#endregion

		#region Public Properties
		public ValidationClass Data { get; private set; }
		#endregion
	}
}
