/*
 * Keeps a list of labelled barcode fields, each a BarCodeParserData with an integer type, a label
 * and a value. InitialiseData lays down seventeen empty slots numbered 0 to 16 in a fixed order.
 * The copy constructor relies on that order to copy values slot by slot. The static helpers find
 * items by label, so their strings must match the ones InitialiseData uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RaltaLor.Model
{
    public class BarCodeParserClass
    {
        public List<BarCodeParserData> Data;

        public BarCodeParserClass()
        {
            Data = new List<BarCodeParserData>();
        }

        /// <summary>
        /// Stays empty when the source is empty. Otherwise it builds a fresh set of seventeen slots
        /// and copies a value only where the source item at the same index has the same
        /// InformationType. A misplaced item leaves its slot's value as "". The new slots are
        /// separate objects, so editing them does not touch the source.
        /// </summary>
        public BarCodeParserClass(BarCodeParserClass copyData)
        {
            Data = new List<BarCodeParserData>();
            if (copyData.Count() > 0) 
            {
                InitialiseData();
                for (int i = 0; i < copyData.Count();i++ )
                {
                    if(copyData.Data[i].InformationType==Data[i].InformationType)
                    {
                        Data[i].ParserValue = copyData.Data[i].ParserValue;
                    }
                }
                
            }
        }

        /// <summary>
        /// Returns the item itself. Returns null for a null or empty list, or when no item carries
        /// the "Document Type" label.
        /// </summary>
        public static BarCodeParserData GetDocumentTypeItem(List<BarCodeParserData> items)
        {
            if (items == null || items.Count <= 0)
            {
                return null;
            }
            return items.Find(arg => arg.ParserField == "Document Type");
        }

        /// <summary>
        /// Returns null for a null or empty list; otherwise it reads the value of the first item
        /// labelled "Family Name".
        /// </summary>
        public static string GetFamilyName(List<BarCodeParserData> items)
        {
            if (items == null || items.Count <= 0)
            {
                return null;
            }
            return items.Find(arg => arg.ParserField == "Family Name").ParserValue;
        }

        public static string GetName(List<BarCodeParserData> items)
        {
            if (items == null || items.Count <= 0)
            {
                return null;
            }
            return items.Find(arg => arg.ParserField == "Name").ParserValue;
        }

       


        /// <summary>
        /// Appends rather than replaces, so it runs only on an empty list: from the copy
        /// constructor or after ClearAndInitialiseData clears the list.
        /// </summary>
        private void InitialiseData()
        {
            Data.Add(new BarCodeParserData(0, "Document Type"));
            Data.Add(new BarCodeParserData(1, "Document Id"));
            Data.Add(new BarCodeParserData(2, "Family Name"));
            Data.Add(new BarCodeParserData(3, "Name"));
            Data.Add(new BarCodeParserData(4, "Address"));
            Data.Add(new BarCodeParserData(5, "Date Of Birth"));
            Data.Add(new BarCodeParserData(6, "Eye Colour"));
            Data.Add(new BarCodeParserData(7, "Height"));
            Data.Add(new BarCodeParserData(8, "Gender"));
            Data.Add(new BarCodeParserData(9, "Issue Date"));
            Data.Add(new BarCodeParserData(10, "Expiry Date"));
            Data.Add(new BarCodeParserData(11, "Vehicle Class"));
            Data.Add(new BarCodeParserData(12, "Endorsement Code"));
            Data.Add(new BarCodeParserData(13, "Restriction Code"));
            Data.Add(new BarCodeParserData(14, "Jurisdiction"));
            Data.Add(new BarCodeParserData(15, "AAMVA version"));
            Data.Add(new BarCodeParserData(16, "Jurisdiction Details"));
        }

        public void ClearAndInitialiseData()
        {
            Data.Clear();
            InitialiseData();
        }

        public void ClearData()
        {
            Data.Clear();
        }

        public int Count()
        {
            return Data.Count();
        }
    }

    public class BarCodeParserData
    {
        /// <summary>
        /// Starts the value as "", so a slot that is never filled reads as empty rather than null.
        /// </summary>
        public BarCodeParserData(int type, string field)
        {
            InformationType = type;
            ParserField = field;
            ParserValue = "";
        }

        public BarCodeParserData(int type, string field, string value)
        {
            InformationType = type;
            ParserField = field;
            ParserValue = value;
        }

        public BarCodeParserData Clone()
        {
            return new BarCodeParserData(InformationType, ParserField, ParserValue);
        }

        public string ParserField { get; set; }
        
        public string ParserValue { get; set; }
      
        public int InformationType { get; set; }
    }
}
