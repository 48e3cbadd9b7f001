/*
 * Turns a list of parsed barcode fields into named identity-document properties. The constructor
 * passes the list to Decode. Decode casts each item's InformationType to PDF417_AAMVA_DataType,
 * switches on it and copies the item's ParserValue into the matching property. The three date
 * kinds also go through FormatAAMVADate, which yields a display string plus separate day, month
 * and year parts. A property whose type never appears in the list stays null, except DocumentType,
 * which defaults to "Bar Code".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RaltaLor.Model
{
    public class AamvaData
    {
 public string DocumentType { get; set; }
 
      public string DocumentNumber { get; set; }
     
       public string LastNames { get; set; }

       public string FirstNames { get; set; }

       public string Address { get; set; }

       /// <summary>
       /// Holds the display form from FormatAAMVADate, such as "15-Jul-1985", or the raw value when
       /// it could not be formatted. DOBDay, DOBMonth and DOBYear hold its parts or "-".
       /// </summary>
       public string DOB { get; set; }

       public string DOBDay { get; set; }

       public string DOBMonth { get; set; }

       public string DOBYear { get; set; }

       public string Expiry { get; set; }

       public string ExpiryDay { get; set; }

       public string ExpiryMonth { get; set; }

       public string ExpiryYear { get; set; }

       public string IssueDate { get; set; }

       public string IssueDateDay { get; set; }

       public string IssueDateMonth { get; set; }

       public string IssueDateYear { get; set; }

       public string Gender { get; set; }

       public string Jurisdiction { get; set; }

       public string EyeColour { get; set; }

       public string Height { get; set; }

       public string VehicleClass { get; set; }

       public string EndorsementCodes { get; set; }

       public string RestrictionCodes { get; set; }

       /// <summary>
       /// Decoding happens at once. A null list leaves every property null, DocumentType included.
       /// </summary>
       public AamvaData(List<BarCodeParserData> barCodeParserData)
       {
           Decode(barCodeParserData);
       }

        /// <summary>
        /// Returns false only for a null list; an empty list still sets DocumentType to "Bar Code".
        /// Items whose type matches no case are skipped. When one type occurs more than once, the
        /// later item wins.
        /// </summary>
        private bool Decode(List<BarCodeParserData> barCodeParserData)
        {
            if (barCodeParserData == null)
            {
                return false;
            }
            // This default is overwritten when a DocumentType item appears in the list.
            DocumentType = "Bar Code";
            // These receive the day, month and year parts from each FormatAAMVADate call and are
            // reused for all three date kinds.
            string subfield_1;
            string subfield_2;
            string subfield_3;

            foreach (BarCodeParserData data in barCodeParserData)
            {
                switch ((PDF417_AAMVA_DataType)data.InformationType)
                {
                    case PDF417_AAMVA_DataType.DocumentType:
                        DocumentType = data.ParserValue;
                        break;
                    case PDF417_AAMVA_DataType.DocumentNumber:
                        DocumentNumber = data.ParserValue;
                        break;
                    case PDF417_AAMVA_DataType.Surname:
                        LastNames = data.ParserValue;
                        break;
                    case PDF417_AAMVA_DataType.FirstNames:
                        FirstNames = data.ParserValue;
                        break;
                    case PDF417_AAMVA_DataType.Address:
                        Address = data.ParserValue;
                        break;
                    case PDF417_AAMVA_DataType.DateOfBirth:
                        DOB = FormatAAMVADate(data.ParserValue, out subfield_1, out subfield_2, out subfield_3);
                        DOBDay = subfield_1;
                        DOBMonth = subfield_2;
                        DOBYear = subfield_3;
                        break;
                    case PDF417_AAMVA_DataType.ExpiryDate:
                        Expiry = FormatAAMVADate(data.ParserValue, out subfield_1, out subfield_2, out subfield_3);
                        ExpiryDay = subfield_1;
                        ExpiryMonth = subfield_2;
                        ExpiryYear = subfield_3;
                        break;
                    case PDF417_AAMVA_DataType.IssueDate:
                        IssueDate = FormatAAMVADate(data.ParserValue, out subfield_1, out subfield_2, out subfield_3);
                        IssueDateDay = subfield_1;
                        IssueDateMonth = subfield_2;
                        IssueDateYear = subfield_3;
                        break;
                    case PDF417_AAMVA_DataType.Gender:
                        Gender = data.ParserValue;
                        break;
                    case PDF417_AAMVA_DataType.Jurisdiction:
                        Jurisdiction = data.ParserValue;
                        break;
                    case PDF417_AAMVA_DataType.EyeColour:
                        EyeColour = data.ParserValue;
                        break;
                    case PDF417_AAMVA_DataType.Height:
                        Height = data.ParserValue;
                        break;
                    case PDF417_AAMVA_DataType.VehicleClass:
                        VehicleClass = data.ParserValue;
                        break;
                    case PDF417_AAMVA_DataType.EndorsementCodes:
                        EndorsementCodes = data.ParserValue;
                        break;
                    case PDF417_AAMVA_DataType.RestrictionCodes:
                        RestrictionCodes = data.ParserValue;
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Accepts only 8-character values: anything else, null included, comes back unchanged with
        /// every part set to "-". The layout is chosen by where a "19" or "20" century prefix sits.
        /// The month must be 1 to 12 for its name to resolve.
        /// </summary>
        public static string FormatAAMVADate(string value, out string day, out string month, out string year)
        {
            day = "-";
            month = "-";
            year = "-";

            if ((value == null) || (value.Length != 8))
            {
                return value;
            }

            string resultDate = value;

            try
            {
                // Positions 4-5 are checked first, so this MMDDYYYY layout wins over YYYYMMDD when
                // both could match. Example: "07151985" gives day "15", month "07", year "1985"
                // and, in an English culture, "15-Jul-1985".
                if ((value[4] == '1' && value[5] == '9') || (value[4] == '2' && value[5] == '0'))
                {
                    day = value.Substring(2, 2);
                    month = value.Substring(0, 2);
                    year = value.Substring(4, 4);

                    StringBuilder dateString = new System.Text.StringBuilder();
                    dateString.Append(day);
                    dateString.Append("-");
                    // Takes the first three letters of the current culture's month name, so the
                    // output differs by culture. A month of "00" or "13" makes GetMonthName throw.
                    // The catch then returns the raw value, but day, month and year already hold
                    // their substrings.
                    dateString.Append(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(month)).Substring(0, 3));
                    dateString.Append("-");
                    dateString.Append(year);

                    resultDate = dateString.ToString();
                }
                else if ((value[0] == '1' && value[1] == '9') || ((value[0] == '2') && (value[1] == '0')))
                {
                    // YYYYMMDD layout: "19850715" gives day "15", month "07", year "1985" and the
                    // same "15-Jul-1985".
                    day = value.Substring(6, 2);
                    month = value.Substring(4, 2);
                    year = value.Substring(0, 4);

                    StringBuilder dateString = new System.Text.StringBuilder();
                    dateString.Append(day);
                    dateString.Append("-");
                    dateString.Append(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Convert.ToInt32(month)).Substring(0, 3));
                    dateString.Append("-");
                    dateString.Append(value.Substring(0, 4));

                    resultDate = dateString.ToString();
                }
            }
            catch (Exception)
            {
                
            }
            // This is either the formatted date or, when no layout matched or formatting threw,
            // the input unchanged.
            return resultDate;
        }
    }
}
