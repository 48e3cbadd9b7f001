/*
 * Holds card fields as strings, with a field-by-field copy constructor and Clone. ParseCardHolder
 * reorders a holder name string independently of any instance.
 */
using System;

namespace RaltaLor.Model
{
	public class MsrData
	{
		public string AccountNumber
		{
			get;
			set;
		}

		public string CardHolder
		{
			get;
			set;
		}

		public string ExpiryDate
		{
			get;
			set;
		}

		public string ServiceCode
		{
			get;
			set;
		}

		public string PVV
		{
			get;
			set;
		}

		public string DiscretionaryData
		{
			get;
			set;
		}

		public MsrData()
		{
		}

		public MsrData(MsrData msrData)
		{
			AccountNumber = msrData.AccountNumber;
			CardHolder = msrData.CardHolder;
			ExpiryDate = msrData.ExpiryDate;
			ServiceCode = msrData.ServiceCode;
			PVV = msrData.PVV;
			DiscretionaryData = msrData.DiscretionaryData;
		}

		public MsrData Clone()
		{
			return new MsrData(this);
		}

		public static string ParseCardHolder(string cardHolder)
		{
			string retVal = null;
			if (cardHolder != null && cardHolder.Length > 0)
			{
				retVal = null;
				// Reorders "LAST/FIRST.TITLE" into "TITLE FIRST LAST", trimming each part; absent
				// parts are skipped, only the first two pieces of each split are used, and null or
				// empty input returns null.
				var split = cardHolder.Split('.');
				if (split.Length > 1)
				{
					retVal = split[1].Trim() + " ";
				}

				split = split[0].Split('/');
				if (split.Length > 1)
				{
					retVal = retVal + split[1].Trim() + " ";
				}

				retVal = retVal + split[0].Trim();
			}
			return retVal;
		}
	}
}
