/*
 * Holds a barcode's text together with a readable symbology name. The constructor turns its
 * integer type into that name through GetString. IsDecoded starts false in both constructors and
 * changes only through its setter.
 */
using System;

namespace RaltaLor.Model
{
    public class BarCodeData
    {
        /// <summary>
        /// Stores the name rather than the number. When a code maps to "NOT RECOGNISED", the
        /// original integer cannot be recovered.
        /// </summary>
        public BarCodeData(string code, int type)
        {
            Data = code;
            Type = GetString(type);
            IsDecoded = false;
        }

        /// <summary>
        /// Leaves Data and Type null; they are filled through the setters.
        /// </summary>
        public BarCodeData()
        {
            IsDecoded = false;
        }
       
        /// <summary>
        /// The barcode content as passed in; this class never alters it.
        /// </summary>
        public string Data { get; set; }
        public string Type { get; set; }
        public bool IsDecoded { get; set; }

        /// <summary>
        /// Maps a symbology code to a fixed label; for example, 5 gives "PDF417" and 13 gives
        /// "C128". Codes 1 to 25 and 27 to 51 have labels. Code 26, zero, negatives and anything
        /// above 51 fall to the default.
        /// </summary>
        public static string GetString(int type)
        {
            switch (type)
            {
                case 1:
                    return "DATAMATRIX";
                case 2:
                    return "QR";
                case 3:
                    return "AZTEC";
                case 4:
                    return "MC";
                case 5:
                    return "PDF417";
                case 6:
                    return "MICRO_PDF417";
                case 7:
                    return "CCA";
                case 8:
                    return "CCB";
                case 9:
                    return "CCC";
                case 10:
                    return "C39";
                case 11:
                    return "I25";
                case 12:
                    return "CODEBAR";
                case 13:
                    return "C128";
                case 14:
                    return "C93";
                case 15:
                    return "UPCA";
                case 16:
                    return "UPCE";
                case 17:
                    return "EAN13";
                case 18:
                    return "EAN8";
                case 19:
                    return "DATABAR_14";
                case 20:
                    return "DATABAR_STACKED";
                case 21:
                    return "DATABAR_LIMITED";
                case 22:
                    return "DATABAR_EXPANDED";
                case 23:
                    return "DATABAR_EXP_STA";
                case 24: //2013-03-18 HanXin
                    return "DATABAR_HAN_XIN";
                case 25: //2013-06-17 Composite QRcode MicroPDF
                    return "BC_DATABAR_QR_MICRO";
                case 27:
                    return "C11";
                case 28:
                    return "C32";
                case 29:
                    return "PLESSEY";
                case 30:
                    return "MSI_PLESSEY";
                case 31:
                    return "TELEPEN";
                case 32:
                    return "TRIOPIC";
                case 33:
                    return "PHARMACODE";
                case 34:
                    return "M25";
                case 35:
                    return "S25";
                case 36:
                    return "C49";
                case 37:
                    return "C16K";
                case 38:
                    return "CODABLOCK";
                case 39:
                    return "POSTNET";
                case 40:
                    return "USPS_PLANET";
                case 41:
                    return "USPS_INTEL_MAIL";
                case 42:
                    return "AUSTRA_POST";
                case 43:
                    return "DUTCH_POST";
                case 44:
                    return "JAPAN_POST";
                case 45:
                    return "ROYAL_MAIL";
                case 46:
                    return "UPU_TAGS";
                case 47:
                    return "KOREA_POST";
                case 48:
                    return "HK25";
                case 49:
                    return "NEC25";
                case 50:
                    return "IATA25";
                case 51:
                    return "CANADA_POST";
                // Every unlisted code, including the gap at 26, ends here rather than throwing.
                default:
                    return "NOT RECOGNISED";
            }
        }
    }
}
