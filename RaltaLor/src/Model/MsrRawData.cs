/*
 * Holds up to three raw text lines, with a field-by-field copy and Clone, a comma-joined
 * DisplayString, and Decode, which builds an instance from one string by newline splitting or, for
 * unbroken input, by the same 88 and 90 lengths MrzDecoder checks.
 */
using System;


namespace RaltaLor.Model
{
	public class MsrRawData
	{
		public string LineOneData
		{
			get;
			set;
		}

		public string LineTwoData
		{
			get;
			set;
		}

		public string LineThreeData
		{
			get;
			set;
		}

		public MsrRawData()
		{
		}

		public MsrRawData(MsrRawData msrRawData)
		{
			LineOneData = msrRawData.LineOneData;
			LineTwoData = msrRawData.LineTwoData;
			LineThreeData = msrRawData.LineThreeData;
		}

		public MsrRawData Clone()
		{
			MsrRawData clone = new MsrRawData(this);
			return clone;
		}

		public string DisplayString
		{
			get
			{
				// Null lines show as empty, so two lines "A" and "B" give "A,B,".
				return LineOneData + "," + LineTwoData + "," + LineThreeData;
			}
		}

		public static MsrRawData Decode(string rawData)
		{
			MsrRawData result = new MsrRawData();
			string[] stringResult = rawData.Split('\n');
			int length = stringResult.Length;
			// A single part is cut by length, 88 into two 44-character lines and 90 into three
			// 30-character lines, any other length staying whole in line one; two to four parts
			// fill the lines in order, a fourth part being ignored, and five or more leave every
			// line null.
			switch (length)
			{
				case 1:
				{
					length = rawData.Length;
					switch (length)
					{
						case 88:
							{
								result.LineOneData = rawData.Substring(0, 44);
								result.LineTwoData = rawData.Substring(44, 44);
								break;
							}

						case 90:
							{
								result.LineOneData = rawData.Substring(0, 30);
								result.LineTwoData = rawData.Substring(30, 30);
								result.LineThreeData = rawData.Substring(60, 30);
								break;
							}
						default:
							{
								result.LineOneData = rawData;
								break;
							}
					}
					break;
				}
				case 2:
					{
						result.LineOneData = stringResult[0];
						result.LineTwoData = stringResult[1];
						break;
					}
				case 3:
					{
						result.LineOneData = stringResult[0];
						result.LineTwoData = stringResult[1];
						result.LineThreeData = stringResult[2];
						break;
					}
				case 4:
					{
						result.LineOneData = stringResult[0];
						result.LineTwoData = stringResult[1];
						result.LineThreeData = stringResult[2];
						break;
					}
				default:
					break;
			}
			return result;
		}

	}
}
