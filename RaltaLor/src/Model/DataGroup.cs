/*
 * Holds one named data group for data binding. It stores a text label, a required flag, a power
 * value and a colour brush, and each setter stores its value and then calls OnPropertyChanged with
 * the property's name so that bound views refresh.
 */
using RaltaLor.ViewModel;

using System;
using System.Windows;
using System.Windows.Media;

namespace RaltaLor.Model
{
	public class DataGroup : ViewModelBase
	{
        private string _dataGroupText;
        private bool _dataGroup;
        private SolidColorBrush _colour;
        private UInt16 _power;

        /// <summary>
        /// The brush starts out gray and changes only when ColourValidity is set.
        /// </summary>
        public DataGroup(string name, bool isReq, UInt16 power)
		{
            _dataGroupText = name;
            _dataGroup = isReq;
            _power = power;
            _colour = new SolidColorBrush(Colors.Gray);
		}

        public string DataGroupText
        {
            get
            {
                return _dataGroupText;
            }
            set
            {
                _dataGroupText = value;
                // The string passed here must match the property name exactly, or bound views will
                // not pick up the change.
                OnPropertyChanged("DataGroupText");
            }
        }
        public bool DataGroupReq
        {
            get
            {
                return _dataGroup;
            }
            set
            {
                _dataGroup = value;
                OnPropertyChanged("DataGroupReq");
            }
        }

        public SolidColorBrush ColourValidity
        {
            get
            {
                return _colour;
            }
            set
            {
                _colour = value;
                OnPropertyChanged("ColourValidity");
            }
        }
        public UInt16 Power
        {
            get
            {
                return _power;
            }
            set
            {
                _power = value;
                OnPropertyChanged("Power");
            }
        }

	}
}
