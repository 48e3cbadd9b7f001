/*
 * Builds one history row for a scanned document through five constructors, one per source: decoded
 * MRZ fields, MRZ fields plus raw reader lines, a run of named bar-code entries, a validation
 * result, or AAMVA bar-code data. Each sets Count from the caller, tags ValidType as "MRZ", "BC"
 * or "V", keeps the user comment and stamps Datetime with local time text in the current culture's
 * format. Parse turns a flat entry list into many rows by sharing a cursor index with the list
 * constructor.
 */
using RaltaLor.DataAccess;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace RaltaLor.Model
{
	public sealed class MrzHistoryDetails
	{
		public MrzHistoryDetails(MrzData data, string userComment, int count)
		{
			RawMrz = data.RawMrz;
			Type = data.Type;
			DocumentNumber = data.DocumentNumber;
			// Dates are copied raw here; only the MsrRawData overload reformats them.
			DOB = data.DateOfBirth;
			Expiry = data.DateOfExpiry;
			Issuer = data.IssuingState;
			Nationality = data.Nationality;
			LastNames = data.LastName;
			FirstNames = data.FirstName;
			Gender = data.Gender;
			Count = count;
			ValidType = "MRZ";

			UserComment = userComment;

			DateTime now = DateTime.Now;
			Datetime = now.ToString();
		}

		/// <summary>
		/// MRZ date format
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private string FormatMRZDate(string value)
		{
			// Turns YYMMDD into DD-Mon-YY with the current culture's month name cut to three
			// letters, so "850317" gives "17-Mar-85" under English; null or non-six-character
			// input returns unchanged.
			if (value == null || value.Length != 6)
			{
				return value;
			}

			string retVal = null;

			try
			{
				StringBuilder buf = new StringBuilder();
				buf.Append(value.Substring(4, 2));
				buf.Append("-");
				buf.Append(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(value.Substring(2, 2))).Substring(0, 3));
				buf.Append("-");
				buf.Append(value.Substring(0, 2));
				retVal = buf.ToString();
			}
			catch (Exception)
			{
				// Non-numeric text, a month outside 1 to 12 or a month name shorter than three
				// letters throws above, and the input is returned as is.
				retVal = value;
			}

			return retVal;
		}

		public MrzHistoryDetails(MsrRawData mrzRawData, MrzData mrzData, string userComment, int count)
		{
			Count = count;
			ValidType = "MRZ";
			Type = mrzData.Type;
			DocumentNumber = mrzData.DocumentNumber;
			FirstNames = mrzData.FirstName;
			LastNames = mrzData.LastName;
			DOB = FormatMRZDate(mrzData.DateOfBirth);
			Gender = mrzData.Gender;
			Issuer = mrzData.IssuingState;
			Nationality = mrzData.Nationality;
			Expiry = FormatMRZDate(mrzData.DateOfExpiry);

			// Only non-empty reader lines are joined, lines one and two each with a trailing
			// newline, so "A", "B" and no third line give "A\nB\n"; with line one missing,
			// concatenating onto null RawMrz yields just the later text.
			if (mrzRawData.LineOneData != null && mrzRawData.LineOneData.Length > 0)
			{
				RawMrz = mrzRawData.LineOneData + "\n";
			}
			if (mrzRawData.LineTwoData != null && mrzRawData.LineTwoData.Length > 0)
			{
				RawMrz = RawMrz + mrzRawData.LineTwoData + "\n";
			}
			if (mrzRawData.LineThreeData != null && mrzRawData.LineThreeData.Length > 0)
			{
				RawMrz = RawMrz + mrzRawData.LineThreeData;
			}

			UserComment = userComment;
			DateTime now = DateTime.Now;
			Datetime = now.ToString();
		}

		public MrzHistoryDetails(List<BarCodeInfo> data, ref int index, string userComment, int count)
		{
			Count = count;
			ValidType = "BC";

			// From the caller's index, picks up DocType, BarCodeType and BarCode entries; found
			// counts matches, not distinct names, so a repeated name also counts toward three.
			int found = 0;
			while (index < data.Count)
			{
				if (data[index].Name.Equals("DocType"))
				{
					Type = data[index].Item;
					found++;
				}

				if (data[index].Name.Equals("BarCodeType"))
				{
					BarCodeType = data[index].Item;
					found++;
				}
				if (data[index].Name.Equals("BarCode"))
				{
					BarCode = data[index].Item;
					found++;
				}

				// On the third match index moves past that entry and stops, so the next call
				// begins at the following record; if the list ends first, index equals data.Count
				// and unmatched fields stay null.
				if (found == 3)
				{
					index++;
					break;
				}
				index++;
			}
			UserComment = userComment;
			DateTime now = DateTime.Now;
			Datetime = now.ToString();
		}

		public static List<MrzHistoryDetails> Parse(List<BarCodeInfo> data, string userComment, ref int count)
		{
			List<MrzHistoryDetails> arr = new List<MrzHistoryDetails>();

			int index = 0;
			// Each constructor call advances index by at least one, so the loop always ends.
			while (index < data.Count)
			{
				// count is by reference so numbering carries across calls; an AAMVA entry is
				// dropped and its number given back, so kept, AAMVA, kept starting from 0 are
				// numbered 1 and 2.
				count++;
				MrzHistoryDetails newRecord = new MrzHistoryDetails(data, ref index, userComment, count);
				if (newRecord.BarCodeType == "PDF417-AAMVA")
				{
					count--;
				}
				else
				{
					arr.Add(newRecord);
				}
			}
			return arr;
		}

        /// <summary>
        /// Extract item from dictionary
        /// </summary>
        /// <param name="data"></param>
        /// <param name="type"></param>
        /// <returns></returns>
		private string ExtractItem(Dictionary<int, string> data, int type)
		{
			// Gives null for a missing key where the indexer would throw.
			if (data.ContainsKey(type))
			{
				return data[type];
			}
			return null;
		}

		public MrzHistoryDetails(ValidationClass data, string userComment, int count)
		{
			Count = count;
			ValidType = "V";
			// Each field is the AuthValue under its Validation_ key; Gender and Issuer are not set
			// here.
			Type = data.Data[VideoOCRWrapper.Validation_Type].AuthValue;
			DocumentNumber = data.Data[VideoOCRWrapper.Validation_Number].AuthValue;
			FirstNames = data.Data[VideoOCRWrapper.Validation_FirstName].AuthValue;
			LastNames = data.Data[VideoOCRWrapper.Validation_LastName].AuthValue;
			DOB = data.Data[VideoOCRWrapper.Validation_DateOfBirth].AuthValue;
			Nationality = data.Data[VideoOCRWrapper.Validation_Nationality].AuthValue;
			Expiry = data.Data[VideoOCRWrapper.Validation_Expiry].AuthValue;
			IssueDate = data.Data[VideoOCRWrapper.Validation_Issue].AuthValue;
			Address = data.Data[VideoOCRWrapper.Validation_Address].AuthValue;
			ValidationResult = data.Data[VideoOCRWrapper.Validation_Result].AuthValue;
			UserComment = userComment;
			DateTime now = DateTime.Now;
			Datetime = now.ToString();
		}

        /// <summary>
        /// Append value
        /// </summary>
        /// <param name="stringBuilder"></param>
        /// <param name="value"></param>
		private void Append(StringBuilder stringBuilder, string value)
		{
			// The separator goes only between items, giving "Jurisdiction: X, Eye Colour: Y".
			if (stringBuilder.Length > 0)
			{
				stringBuilder.Append(", ");
			}
			stringBuilder.Append(value);
		}

		public MrzHistoryDetails(List<BarCodeParserData> data, string userComment, int count)
		{
			Count = count;
			ValidType = "BC";

			// BarCodeType is the string Parse skips on; Type is replaced below by the parsed
			// document type.
			BarCodeType = "PDF417-AAMVA";
			Type = "Bar Code";

			AamvaData aamvaData = new AamvaData(data);
			StringBuilder additional = new StringBuilder();

			Type = aamvaData.DocumentType;
			DocumentNumber = aamvaData.DocumentNumber;
			LastNames = aamvaData.LastNames;
			FirstNames = aamvaData.FirstNames;
			Address = aamvaData.Address;
			DOB = aamvaData.DOB;
			Expiry = aamvaData.Expiry;
			IssueDate = aamvaData.IssueDate;
			Gender = aamvaData.Gender;
			
			// Each label is written even when its value is null or empty, showing just the label.
			Append(additional, "Jurisdiction: " + aamvaData.Jurisdiction);
			Append(additional, "Eye Colour: " + aamvaData.EyeColour);
			Append(additional, "Height: " + aamvaData.Height);
			Append(additional, "Vehicle Class: " + aamvaData.VehicleClass);
			Append(additional, "Endorsement Codes: " + aamvaData.EndorsementCodes);
			Append(additional, "Restriction Codes: " + aamvaData.RestrictionCodes);

			AdditionalData = additional.ToString();

			UserComment = userComment;
			DateTime now = DateTime.Now;
			Datetime = now.ToString();
		}

		public int Count
		{
			get;
			set;
		}

		public string FirstNames
        {
			get;
			set;
		}

		public string LastNames
        {
			get;
			set;
		}

		public string DOB
		{
			get;
			set;
		}

		public string Gender
        {
			get;
			set;
		}

		public string DocumentNumber
        {
			get;
			set;
		}

		public string Issuer
        {
			get;
			set;
		}

		public string Type
        {
			get;
			set;
		}

		public string Nationality
        {
			get;
			set;
		}

		public string Datetime
        {
			get;
			set;
		}

		public string BarCodeType
        {
			get;
			set;
		}

		public string BarCode
        {
			get;
			set;
		}

		public string RawMrz
        {
			get;
			set;
		}

		public string Expiry
		{
			get;
			set;
		}

		public string IssueDate
		{
			get;
			set;
		}

		public string Address
		{
			get;
			set;
		}

		public string ValidationResult
		{
			get;
			set;
		}

		public string AdditionalData
		{
			get;
			set;
		}

		public string UserComment
		{
			get;
			set;
		}

		/// <summary>
		/// "MRZ", "BC" or "V", telling which constructor filled the row and so which fields are
		/// set.
		/// </summary>
		public string ValidType
		{
			get;
			set;
		}
	}
}
