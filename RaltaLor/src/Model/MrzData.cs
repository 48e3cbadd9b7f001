using System;

namespace RaltaLor.Model
{
    /// <summary>
    /// MZR data in detail
    /// </summary>
	public class MrzData
	{
		public MrzData()
		{
		}

        /// <summary>
        /// Parameterised constructor
        /// </summary>
        /// <param name="lineOne"></param>
        /// <param name="lineTwo"></param>
        /// <param name="lineThree"></param>
		public MrzData(string lineOne, string lineTwo, string lineThree)
		{
			LineOne = lineOne;
			LineTwo = lineTwo;
			LineThree =  lineThree;
			// RawMrz is the lines joined without separators, so its length is the sum of the line
			// lengths, e.g. 44+44 or 30+30+30. Null lines add nothing.
			RawMrz = LineOne + LineTwo + LineThree;
		}

        /// <summary>
        /// Parameterised constructor
        /// </summary>
        /// <param name="rawMrz"></param>
		public MrzData(string rawMrz)
		{
			// Split never returns null and always has at least one element, so LineOne is set even
			// when there is no newline. A trailing "\r" stays on each line.
			var split = rawMrz.Split('\n');
			LineOne = (split != null && split.Length > 0) ? split[0] : "";
			LineTwo  = (split != null && split.Length > 1) ? split[1] : "";
			LineThree = (split != null && split.Length > 2) ? split[2] : "";
			RawMrz = LineOne + LineTwo + LineThree;
		}

        /// <summary>
        /// syntax to get &amp; set MRZ
        /// </summary>
		public string RawMrz
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set type
        /// </summary>
		public string Type
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set document number
        /// </summary>
		public string DocumentNumber
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set first name
        /// </summary>
		public string FirstName
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set last name
        /// </summary>
		public string LastName
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set DOB
        /// </summary>
		public string DateOfBirth
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set Exp. date
        /// </summary>
		public string DateOfExpiry
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set Issue State
        /// </summary>
		public string IssuingState
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set nationality
        /// </summary>
		public string Nationality
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set gender
        /// </summary>
		public string Gender
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set Optional data
        /// </summary>
		public string OptionalDataOne
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set Optional data
        /// </summary>
		public string OptionalDataTwo
		{
			get;
			set;
		}

        /// <summary>
        /// Syntax to get &amp; set Failure status
        /// </summary>
		public string FailureStatus
		{
			get;
			set;
		}

		/// <summary>
		/// These keep the separate lines, while RawMrz keeps them joined.
		/// </summary>
		public string LineOne
		{
			get;
			set;
		}

		public string LineTwo
		{
			get;
			set;
		}

		public string LineThree
		{
			get;
			set;
		}
	}
}
