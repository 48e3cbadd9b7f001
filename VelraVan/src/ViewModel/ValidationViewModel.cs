/*
 * Holds the fields of one document validation result as bindable strings. ValidationUpdateEvent
 * fills them all at once from a ValidationClass, reading the AuthValue at fixed positions named by
 * VideoOCRWrapper constants. Each property setter raises PropertyChanged under its own name, so a
 * bound view refreshes field by field as they are assigned. ExtractItem is a dictionary lookup
 * that yields null for a missing key instead of throwing.
 */
using System;
using System.Collections.Generic;
using RaltaLor.DataAccess;
using RaltaLor.ViewModel;
using RaltaLor.Model;


namespace VelraVan.ViewModel
{


    public class ValidationViewModel : ViewModelBase
    {
        /// <summary>
        /// All fields start null and are written only through their property setters, so every
        /// change produces a notification.
        /// </summary>
        string _documentType;
        string _documentNumber;
        string _documentIssue;
        string _documentExpiry;
        string _documentClass;
        string _documentCode;
        string _fullName;
        string _firstName;
        string _lastName;
        string _address;
        string _dateOfBirth;
        string _placeOfBirth;
        string _nationality;
        string _documentResult;

        /// <summary>
        /// The name is a fixed literal, unlike HistoryViewModel, which reads its name from
        /// resources.
        /// </summary>
        public string Name
        {
            get { return "Validation"; }
        }

        /// <summary>
        /// Nothing is initialised, so every property reads null until a setter or
        /// ValidationUpdateEvent assigns it.
        /// </summary>
        public ValidationViewModel()
        {
        }

 
        /// <summary>
        /// DocumentType property
        /// </summary>
        /// 
        public string DocumentType
        {
            get
            {
                return _documentType;
            }
            set
            {
                // The literal passed to OnPropertyChanged must equal the property name exactly, or
                // bindings to it never refresh. Every setter below follows this rule.
                _documentType = value;
                OnPropertyChanged("DocumentType");
            }
        }

        /// <summary>
        /// DocumentNumber property
        /// </summary>
        /// 
        public string DocumentNumber
        {
            get
            {
                return _documentNumber;
            }
            set
            {
                // There is no equality check, so assigning the same number again still raises a
                // change notification.
                _documentNumber = value;
                OnPropertyChanged("DocumentNumber");
            }
        }

        /// <summary>
        /// DocumentIssue property
        /// </summary>
        /// 
        public string DocumentIssue
        {
            get
            {
                return _documentIssue;
            }
            set
            {
                _documentIssue = value;
                OnPropertyChanged("DocumentIssue");
            }
        }

        /// <summary>
        /// DocumentExpiry property
        /// </summary>
        /// 
        public string DocumentExpiry
        {
            get
            {
                return _documentExpiry;
            }
            set
            {
                _documentExpiry = value;
                OnPropertyChanged("DocumentExpiry");
            }
        }

        /// <summary>
        /// DocumentClass property
        /// </summary>
        /// 
        public string DocumentClass
        {
            get
            {
                return _documentClass;
            }
            set
            {
                // Like the other properties, this stores whatever string it is given, including
                // null or empty, without checking it.
                _documentClass = value;
                OnPropertyChanged("DocumentClass");
            }
        }

        /// <summary>
        /// DocumentCode property
        /// </summary>
        /// 
        public string DocumentCode
        {
            get
            {
                return _documentCode;
            }
            set
            {
                _documentCode = value;
                OnPropertyChanged("DocumentCode");
            }
        }

        /// <summary>
        /// FullName property
        /// </summary>
        /// 
        public string FullName
        {
            get
            {
                return _fullName;
            }
            set
            {
                _fullName = value;
                OnPropertyChanged("FullName");
            }
        }

        /// <summary>
        /// FirstName property
        /// </summary>
        /// 
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                _firstName = value;
                OnPropertyChanged("FirstName");
            }
        }

        /// <summary>
        /// LastName property
        /// </summary>
        /// 
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                _lastName = value;
                OnPropertyChanged("LastName");
            }
        }

        /// <summary>
        /// Address property
        /// </summary>
        /// 
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
                OnPropertyChanged("Address");
            }
        }

        /// <summary>
        /// DateOfBirth property
        /// </summary>
        /// 
        public string DateOfBirth
        {
            get
            {
                return _dateOfBirth;
            }
            set
            {
                _dateOfBirth = value;
                OnPropertyChanged("DateOfBirth");
            }
        }

        /// <summary>
        /// PlaceOfBirth property
        /// </summary>
        /// 
        public string PlaceOfBirth
        {
            get
            {
                return _placeOfBirth;
            }
            set
            {
                _placeOfBirth = value;
                OnPropertyChanged("PlaceOfBirth");
            }
        }

        /// <summary>
        /// Nationality property
        /// </summary>
        /// 
        public string Nationality
        {
            get
            {
                return _nationality;
            }
            set
            {
                _nationality = value;
                OnPropertyChanged("Nationality");
            }
        }

        /// <summary>
        /// DocumentResult property
        /// </summary>
        /// 
        public string DocumentResult
        {
            get
            {
                return _documentResult;
            }
            set
            {
                _documentResult = value;
                OnPropertyChanged("DocumentResult");
            }
        }

        /// <summary>
        /// ExtractItem method
        /// Method used for extracting validation relevant data from Text and Graphic list
        /// </summary>
        /// 
        private string ExtractItem(Dictionary<int, String> data, int type)
        {

            // ContainsKey followed by the indexer returns the stored text. For example, data {3:
            // "X"} gives "X" for type 3 and null for type 4.
            if (data.ContainsKey(type))
            {
                {
                    return data[type];
                }

            }
            return null;
        }

        /// <summary>
        /// ValidationUpdateEvent method
        /// Method to populate data on validation result
        /// </summary>
        /// 
        public void ValidationUpdateEvent(ValidationClass data)
        {
            // Every position up to Validation_Result must exist, or the lookup throws part way
            // through and the fields already assigned keep their new values.
            DocumentType = data.Data[VideoOCRWrapper.Validation_Type].AuthValue;
            DocumentNumber = data.Data[VideoOCRWrapper.Validation_Number].AuthValue;
            DocumentIssue = data.Data[VideoOCRWrapper.Validation_Issue].AuthValue;
            DocumentExpiry = data.Data[VideoOCRWrapper.Validation_Expiry].AuthValue;
            DocumentClass = data.Data[VideoOCRWrapper.Validation_Class].AuthValue;
            DocumentCode = data.Data[VideoOCRWrapper.Validation_Code].AuthValue;
            FullName = data.Data[VideoOCRWrapper.Validation_FullName].AuthValue;
            FirstName = data.Data[VideoOCRWrapper.Validation_FirstName].AuthValue;
            LastName = data.Data[VideoOCRWrapper.Validation_LastName].AuthValue;
            Address = data.Data[VideoOCRWrapper.Validation_Address].AuthValue;
            DateOfBirth = data.Data[VideoOCRWrapper.Validation_DateOfBirth].AuthValue;
            PlaceOfBirth = data.Data[VideoOCRWrapper.Validation_PlaceOfBirth].AuthValue;
            Nationality = data.Data[VideoOCRWrapper.Validation_Nationality].AuthValue;
            // The result is assigned last, so a listener reacting to DocumentResult sees every
            // other field already updated.
            DocumentResult = data.Data[VideoOCRWrapper.Validation_Result].AuthValue;
        }
     }

}
