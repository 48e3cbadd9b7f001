/*
 * Backs an editor for one conditional-if rule. The rule has a left-hand field picked from data
 * items, a comparison operator suited to that field's format, and a right-hand value. That value
 * is free text, a count of years or months, a fixed date or the current date. Load copies a
 * FormatItemConditionalIf into the view model and Save writes it back, encoding the right-hand
 * side as a string. Changing the field, the operator or the date-compare mode runs ShowControls.
 * It sets the visibility flags that decide which input is shown and, in turn, which value Save
 * stores.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RaltaLor.FormatItem;

namespace RaltaLor.ViewModel
{
    public class FormatItemConditionalIfConfigurationViewModel : ViewModelBase
    {
        private const string FixedDate = "Fixed Date";
        private const string CurrentDate = "Current Date";
        private ObservableCollection<IFormatItem> _lhsItems;
        private IFormatItem _lhs;
        private bool _showDatePicker;
        private bool _showTextInput;
        private bool _showDateCompare;
        private bool _showYearsOrMonths;
        private string _yearsOrMonths;
        private string _yearsOrMonthsLabel;
        private ObservableCollection<string> _dateCompareItems;
        private string _dateCompare;
        private ObservableCollection<string> _operatorItems;
        private string _rhs;
        private DateTime _rhsDate;
        private string _operator;

        /// <summary>
        /// Offers every group of data items.
        /// </summary>
        public FormatItemConditionalIfConfigurationViewModel() : this(true, true, true)
        {                   
        }

        public FormatItemConditionalIfConfigurationViewModel(bool includeMsr, bool includeMrz, bool includeBarcode)
        {
            var lhsItems = new List<IFormatItem>();
            // Each group is inserted at the front, so the final order is AAMVA, bar code, MRZ,
            // then MSR items, the reverse of the order they are added.
            if (includeMsr)
            {
                lhsItems.InsertRange(0, FormatItemBuilder.GetMsrItems());
            }
            if (includeMrz)
            {
                lhsItems.InsertRange(0, FormatItemBuilder.GetMrzItems());                
            }
            if (includeBarcode)
            {
                lhsItems.InsertRange(0, FormatItemBuilder.GetBarCodeItems());
                lhsItems.InsertRange(0, FormatItemBuilder.GetAAMVAItems());
            }
            _lhsItems = new ObservableCollection<IFormatItem>(lhsItems);
            // Starts at the default DateTime value. DateCompare stays null, so no date picker is
            // shown until a compare mode is chosen.
            RHSDate = new DateTime();
            _dateCompareItems = new ObservableCollection<string>();
            _dateCompareItems.Add(FixedDate);
            _dateCompareItems.Add(CurrentDate);
        }

        

        public ObservableCollection<IFormatItem> LHSItems
        {
            get
            {
                return _lhsItems;
            }
            set
            {
                _lhsItems = value;
                OnPropertyChanged("LHSItems");
            }
        }

        public IFormatItem LHS
        {
            get
            {                
                return _lhs;
            }
            set
            {
                // The value is matched with Compare against the offered items, and the matching
                // list instance is stored, so LHS always refers to an entry of LHSItems. A value
                // with no match, or one matching the current field, changes nothing and raises no
                // notification.
                foreach (var item in _lhsItems)
                {
                    if (item.Compare(value))
                    {
                        _lhsItems.IndexOf(item);
                        if (_lhs != item)
                        {
                            _lhs = item;
                            // The operator list depends on the field's format, so it is rebuilt
                            // before ShowControls recomputes the inputs.
                            OperatorItems = new ObservableCollection<string>(FormatItemConditionalIf.ConditionalOperators(_lhs.Format));                            
                            ShowControls();
                            OnPropertyChanged("LHS");
                            break;
                        }
                    }
                }                
            }
        }

        public bool ShowDatePicker
        {
            get
            {
                return _showDatePicker;
            }
            set
            {
                _showDatePicker = value;
                OnPropertyChanged("ShowDatePicker");
            }
        }

        public bool ShowTextInput
        {
            get
            {
                return _showTextInput;
            }
            set
            {
                _showTextInput = value;
                OnPropertyChanged("ShowTextInput");
            }
        }

        public bool ShowDateCompare
        {
            get
            {
                return _showDateCompare;
            }
            set
            {
                _showDateCompare = value;
                OnPropertyChanged("ShowDateCompare");
            }
        }

        public bool ShowYearsOrMonths
        {
            get
            {
                return _showYearsOrMonths;
            }
            set
            {
                _showYearsOrMonths = value;
                OnPropertyChanged("ShowYearsOrMonths");
            }
        }

        public string YearsOrMonths
        {
            get
            {
                return _yearsOrMonths;
            }
            set
            {
                _yearsOrMonths = value;
                OnPropertyChanged("YearsOrMonths");
            }
        }

        public string YearsOrMonthsLabel
        {
            get
            {
                return _yearsOrMonthsLabel;
            }
            set
            {
                _yearsOrMonthsLabel = value;
                OnPropertyChanged("YearsOrMonthsLabel");
            }
        }

        public ObservableCollection<string> DateCompareItems
        {
            get
            {
                return _dateCompareItems;
            }
            set
            {
                _dateCompareItems = value;
                OnPropertyChanged("DateCompareItems");
            }
        }

        public string DateCompare
        {
            get
            {
                return _dateCompare;
            }
            set
            {
                // ShowControls runs only when the mode actually changes. The notification is
                // raised either way.
                bool isDateCompareChanged = _dateCompare != value;
                _dateCompare = value;
                if (isDateCompareChanged)
                {
                    ShowControls();
                }                
                OnPropertyChanged("DateCompare");
            }
        }

        public ObservableCollection<string> OperatorItems
        {
            get
            {
                return _operatorItems;
            }
            set
            {
                _operatorItems = value;
                OnPropertyChanged("OperatorItems");
            }
        }

        public string RHS
        {
            get
            {
                return _rhs;
            }
            set
            {
                _rhs = value;
                OnPropertyChanged("RHS");
            }
        }

        public DateTime RHSDate
        {
            get
            {
                return _rhsDate;
            }
            set
            {
                _rhsDate = value;
                OnPropertyChanged("RHSDate");
            }
        }

        private void ShowControls()
        {
            // All flags stay as they are while no field is selected.
            if (LHS != null)
            {
                if (LHS.Format == ValueFormat.Date)
                {
                    ShowTextInput = false;
                    // Example: a Date field with "Check Validity <" shows the years-or-months box
                    // and hides the date-compare list and picker. With any other operator the
                    // date-compare list is shown instead.
                    ShowYearsOrMonths = 
                        _operator == "Check Age >=" || 
                        _operator == "Check Validity >=" ||
                        _operator == "Check Age <" ||
                        _operator == "Check Validity <";                    
                    // Only the two age operators count years. The validity operators get "Months",
                    // and so does any other operator, whose box is hidden anyway.
                    YearsOrMonthsLabel = (_operator == "Check Age >=" ||
                        _operator == "Check Age <") ? 
                        "Years" : "Months";
                    ShowDateCompare = !ShowYearsOrMonths;
                    // The picker appears only for a fixed-date comparison, since Current Date
                    // needs no value.
                    ShowDatePicker = ShowDateCompare && (DateCompare == FixedDate) && !ShowYearsOrMonths;                    
                }
                else
                {
                    ShowTextInput = true;
                    ShowDateCompare = false;
                    ShowYearsOrMonths = false;
                    ShowDatePicker = false;
                }
            }
        }

        public string Operator
        {
            get
            {                
                return _operator;
            }
            set
            {
                // Stored before ShowControls, which reads _operator to choose the inputs.
                _operator = value;                
                ShowControls();
                OnPropertyChanged("Operator");                
            }
        }

        /// <summary>
        /// Returns without changes for null input. When the rule has no field, only the final
        /// ShowControls pass runs.
        /// </summary>
        public void Load(FormatItemConditionalIf formatItemConditionalIf)
        {
            if (formatItemConditionalIf == null)
            {
                return;
            }
            if (formatItemConditionalIf.LHS != null)
            {
                // Operator is set before LHS because the LHS setter calls ShowControls, which
                // needs the operator already in place.
                Operator = formatItemConditionalIf.ComparisonOperator;                
                LHS = formatItemConditionalIf.LHS;
                if (LHS != null && LHS.Format == ValueFormat.Date)
                {                    
                    ShowTextInput = false;
                    
                    if (formatItemConditionalIf.ComparisonOperator == "Check Age >=" || 
                        formatItemConditionalIf.ComparisonOperator == "Check Age <" ||
                        formatItemConditionalIf.ComparisonOperator == "Check Validity >=" ||
                        formatItemConditionalIf.ComparisonOperator == "Check Validity <")
                    {
                        YearsOrMonths = formatItemConditionalIf.RHS;
                    }
                    else if (String.IsNullOrEmpty(formatItemConditionalIf.RHS))
                    {                                                                                                        
                        // A null or empty right-hand side on a date field means comparison with
                        // the current date. Save writes null in this case.
                        DateCompare = CurrentDate;                                               
                    }
                    else 
                    {                        
                        DateCompare = FixedDate;
                        // A non-empty value is turned into a DateTime by
                        // DateConverters.DDMMYYYYConversion, the counterpart of the conversion
                        // Save uses.
                        RHSDate = DateConverters.DDMMYYYYConversion(formatItemConditionalIf.RHS);                        
                    }
                                                           
                }
                // This test uses the format of the passed item. A field whose format is neither
                // Date nor String gets no right-hand value loaded.
                if (formatItemConditionalIf.LHS != null && formatItemConditionalIf.LHS.Format == ValueFormat.String)
                {
                    ShowTextInput = true;
                    RHS = formatItemConditionalIf.RHS;                    
                }                                                            
            }
            // Recomputes every visibility flag from the loaded field, operator and compare mode,
            // bringing the flags set above into one consistent state.
            ShowControls();
            
        }

        public void Save(FormatItemConditionalIf formatItemConditionalIf)
        {
            if (formatItemConditionalIf == null)
            {
                return;
            }            
            formatItemConditionalIf.LHS = LHS;
            formatItemConditionalIf.ComparisonOperator = Operator;
            // The visibility flags from ShowControls decide which value is saved. The value of any
            // hidden input is not written.
            if (ShowTextInput)
            {
                formatItemConditionalIf.RHS = RHS;
            }                        
            else
            {
                if (Operator == "Check Age >=" || 
                    Operator == "Check Age <" || 
                    Operator == "Check Validity >=" || 
                    Operator == "Check Validity <")
                {
                    // The years or months count is stored as the entered text.
                    formatItemConditionalIf.RHS = YearsOrMonths;
                }
                else if (DateCompare == FixedDate)
                {
                    formatItemConditionalIf.RHS = DateConverters.DDMMYYYYConversion(RHSDate);
                }
                else 
                {
                    // Null marks a current-date comparison, which Load turns back into Current
                    // Date.
                    formatItemConditionalIf.RHS = null;
                }               
            }

        }        
    }
}
