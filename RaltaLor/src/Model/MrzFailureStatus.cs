namespace RaltaLor.Model
{
    /// <summary>
    /// A set of flags. Nothing in this type keeps Overall consistent with the other flags.
    /// </summary>
    public class MrzFailureStatus
    {
        /// <summary>
        /// Syntax to get + set Invalida number
        /// </summary>
		public bool InvalidNumber
		{
			get;
			set;
		}

        /// <summary>
        /// syntax to ge &amp; set Unrecogized
        /// </summary>
		public bool Unrecognised
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set Document Number
        /// </summary>
		public bool DocumentNumber
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set DOB
        /// </summary>
		public bool DateOfBirth
		{
			get;
			set;
		}

        /// <summary>
        /// syntax to get &amp; set Expiry date
        /// </summary>
		public bool DateOfExpiry
		{
			get;
			set;
		}

		public bool Overall
		{
			get;
			set;
		}
    }
}
