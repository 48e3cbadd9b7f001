/*
 * Turns a flattened MRZ string into an MrzData by fixed character offsets, choosing the layout
 * from the first character: 'P' with at least 88 characters uses two 44-column lines, 'I', 'A' or
 * 'C' with exactly 90 uses three 30-column lines. Anything else, including an empty string, yields
 * null. Filler '<' characters are removed or turned into spaces.
 */
namespace RaltaLor.Model
{
    /// <summary>
    /// Decodes a raw MRZ string into its fields
    /// </summary>
	internal static class MrzDecoder
	{
		private static void ExtractNames(string name, MrzData data)
		{
			// Text before the first "<<" is the last name and the rest the first names, each '<'
			// becoming a space, so "SURNAME<<GIVEN<NAMES" gives "SURNAME" and "GIVEN NAMES"; with
			// no "<<", or one at index 0, the whole field becomes LastName and FirstName is left
			// unset.
			int separator = name.IndexOf("<<");
			if (separator > 0 && separator < name.Length)
			{
				data.LastName = name.Substring(0, separator).Replace('<', ' ');
				data.FirstName = name.Substring(separator + 2).Replace('<', ' ');
				return;
			}
			data.LastName = name.Replace('<', ' ');
		}

		public static MrzData Decode(string MRZ)
		{
			int length = MRZ.Length;
			if (MRZ.Length > 0)
			{
				if (MRZ[0] == 'P')
				{
					// Passport, two lines of 44
					if (length >= 88)
					{
						// MrzData splits on '\n', so unbroken input lands whole in LineOne; the
						// offsets below count positions in a string with no newlines.
						MrzData data = new MrzData(MRZ);
						data.Type = MRZ.Substring(0, 1);
						ExtractNames(MRZ.Substring(5, 39), data);
						data.IssuingState = MRZ.Substring(2, 3).Replace("<", "");
						data.DocumentNumber = MRZ.Substring(44, 9);
						data.Nationality = MRZ.Substring(54, 3);
						data.DateOfBirth = MRZ.Substring(57, 6);
						data.Gender = MRZ.Substring(64, 1);
						data.DateOfExpiry = MRZ.Substring(65, 6);
						return data;
					}
				}
				else if (MRZ[0] == 'I' || MRZ[0] == 'A' || MRZ[0] == 'C')
				{
					// ID card, three lines of 30
					if (length == 90)
					{
						MrzData data = new MrzData(MRZ);
						data.Type = MRZ.Substring(0, 1);
						data.IssuingState = MRZ.Substring(2, 3).Replace("<", "");
						data.DocumentNumber = MRZ.Substring(5, 9).Replace("<", "");
						data.OptionalDataOne = MRZ.Substring(15, 15).Replace("<", "");
						data.DateOfBirth = MRZ.Substring(30, 6);
						data.Gender = MRZ.Substring(37, 1);
						data.DateOfExpiry = MRZ.Substring(38, 6);
						data.Nationality = MRZ.Substring(45, 3).Replace("<", "");
						data.OptionalDataTwo = MRZ.Substring(48, 11).Replace("<", "");
						ExtractNames(MRZ.Substring(60, 30), data);
						return data;
					}
				}
			}
			return null;
		}
	}
}
