/*
 * Holds labelled document fields as entries, each with a type code, a label and a text value.
 * ValidationClass keeps the entries in Data. InitialiseData builds a fixed sequence of fourteen
 * entries with empty values, keyed by VideoOCRWrapper constants. The copy constructor rebuilds
 * that sequence and then copies values position by position. ValidationData.ExpiryState classifies
 * an entry whose label contains "Expiry Date" against the current date.
 */
using System.Collections.Generic;
using System.Linq;
using RaltaLor.DataAccess;
using System;
using System.Globalization;

namespace RaltaLor.Model
{
    public class ValidationData
    {
        /// <summary>
        /// Sets AuthValue to an empty string, not null, so the entry starts with no value.
        /// </summary>
        public ValidationData(int type, string field)
        {
            InformationType = type;
            AuthField = field;
            AuthValue = "";
        }

        public ValidationData(int type, string field, string value)
        {
            InformationType = type;
            AuthField = field;
            AuthValue = value;
        }

        public ExpiryState ExpiryState
        {
            get
            {
                // Any entry whose label does not contain "Expiry Date" is always reported as Good.
                if (AuthField.Contains("Expiry Date"))
                {
                    try
                    {
                        // The value must match dd/MM/yyyy exactly. If parsing fails, the
                        // FormatException is caught and the result is Good. A MonthDiff result of
                        // zero or less gives Expired, 1 to 5 gives CloseToExpiryDate, and 6 or
                        // more gives Good.
                        var date2 = DateTime.ParseExact(AuthValue, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                        var date1 = DateTime.Now;
                        int result = DateTimeSpan.MonthDiff(date2, date1);
                        
                        if (result <= 0)
                        {
                            return ExpiryState.Expired;
                        }
                        
                        if (result < 6)
                        {
                            return ExpiryState.CloseToExpiryDate;
                        }
                    }
                    catch (FormatException) { }
                }

                return ExpiryState.Good;
            }
        }

        public string AuthField { get; set; }
        public string AuthValue { get; set; }
        public int InformationType { get; set; }
    }

    public class ValidationClass
    {
        public List<ValidationData> Data;

        public ValidationClass()
        {
            Data = new List<ValidationData>();
        }

        /// <summary>
        /// An empty source leaves Data empty. Otherwise, a value is copied only where the type
        /// codes at the same index match. A source built by InitialiseData therefore copies all
        /// fourteen values, while a reordered source leaves mismatched entries empty.
        /// </summary>
        public ValidationClass(ValidationClass copyData)
        {
            Data = new List<ValidationData>();

            if (copyData.Count() > 0)
            {
                this.InitialiseData();

                for (int count = 0; count < copyData.Count(); count++)
                {
                    if (copyData.Data[count].InformationType == Data[count].InformationType)
                    {
                        Data[count].AuthValue = copyData.Data[count].AuthValue;
                    }
                }
            }
        }

        /// <summary>
        /// The order of these entries matters, because the copy constructor pairs source and new
        /// entries by index.
        /// </summary>
        private void InitialiseData()
        {
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_Type, "Document Type"));
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_Issue, "Year of Issue"));
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_FullName, "Full Name"));
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_FirstName, "First Name"));
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_LastName, "Surname"));
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_Address, "Address"));
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_DateOfBirth, "Date Of Birth"));
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_PlaceOfBirth, "Place Of Birth"));
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_Nationality, "Nationality"));
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_Number, "Document Number"));
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_Expiry, "Expiry Date"));
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_Class, "Document Class"));
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_Code, "Document Code"));
            Data.Add(new ValidationData(VideoOCRWrapper.Validation_Result, "Validation Result"));
        }

        public void ClearAndInitialiseData()
        {
            Data.Clear();
            InitialiseData();
        }

        /// <summary>
        /// Unlike ClearAndInitialiseData, this leaves Data empty, and a copy made from an empty
        /// instance is also empty.
        /// </summary>
        public void ClearData()
        {
            Data.Clear();
        }

        public int Count()
        {
            return Data.Count();
        }
    }
}
