/*
 * Carries one BitmapImageData to event handlers. The parameterless constructor leaves it null, so
 * handlers should check for null before using it.
 */
namespace RaltaLor.DataAccess
{
	using System;
	using RaltaLor.Model;

	public class UpdateImageEventArgs : EventArgs
	{
		#region Constructors
		public UpdateImageEventArgs() : this(null) { }

		public UpdateImageEventArgs(BitmapImageData bitmapImageData)
		{
			BitmapImageData = bitmapImageData;
		}
		#endregion

		#region Public Properties
		public BitmapImageData BitmapImageData { get; private set; }
		#endregion
	}
}
