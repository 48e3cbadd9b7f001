/*
 * Carries a data-group index and an MRZ-versus-DG1 result to event handlers. The defaults are
 * index 1 and result 0, and SavePDF prints its match note when a like-named value is 0.
 */
namespace RaltaLor.DataAccess
{
	using System;

	public class UpdateRfidStatusEventArgs : EventArgs
	{
		#region Constructors
		public UpdateRfidStatusEventArgs() : this(1, 0) { }

		public UpdateRfidStatusEventArgs(int index, int mrz_v_dg1)
		{
			DataGroupIndex = index;
			MRZ_V_DG1 = mrz_v_dg1;
		}
		#endregion

		#region Public Properties
		public int DataGroupIndex { get; private set; }
		public int MRZ_V_DG1 { get; private set; }
		#endregion
	}
}
