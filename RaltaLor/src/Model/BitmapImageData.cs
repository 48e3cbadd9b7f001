/*
 * Pairs a captured BitmapImage with a duration and a BitmapType saying which capture it came from.
 * The main constructor also builds imageType, a list of display names whose positions follow the
 * BitmapType values 0 to 12. Indexing it with the numeric value of Type gives the label; for
 * example, Ultraviolet (2) gives "UltraViolet".
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace RaltaLor.Model
{
    public class BitmapImageData
    {
        public enum FormatType
        {
            Bitmap,
            Jpeg,
            Png,
            Tiff
        }

        /// <summary>
        /// Values 8 to 11 are the second-capture counterparts of InfraRed, Colour, Ultraviolet and
        /// BadDecode; Visitor is the photo a visitor barcode carries.
        /// </summary>
        public enum BitmapType
        {
            InfraRed = 0,
            Colour = 1,
            Ultraviolet = 2,
            Rfid = 3,
            FaceDetect = 4,
            BadDecode = 5,
            LeftFingerPrint = 6,
            RightFingerPrint = 7,
            InfraRed_Sec = 8,
            Colour_Sec = 9,
            Ultraviolet_Sec = 10,
            BadDecode_Sec = 11,
            Visitor = 12,
        }

        public BitmapImageData(BitmapImage bitmap, TimeSpan seconds, BitmapType type)
        {
            Bitmap = bitmap;
            Duration = seconds;
            Type = type;

            // Keep one entry per BitmapType value, in the same order, so that lookup by Type's
            // numeric value finds the right name.
            imageType = new List<string>();
            imageType.Add("InfraRed");
            imageType.Add("Colour");
            imageType.Add("UltraViolet");
            imageType.Add("RFID");
            imageType.Add("Face");
            imageType.Add("Bad Decode");
            imageType.Add("Left FP");
            imageType.Add("Right FP");
            imageType.Add("InfraRed Second");
            imageType.Add("Colour Second");
            imageType.Add("UltraViolet Second");
            imageType.Add("Bad Decode Second");
            imageType.Add("Visitor");
        }

        /// <summary>
        /// Copies only Bitmap, Duration and Type. The BitmapImage instance is shared with the
        /// source, not duplicated.
        /// </summary>
        public BitmapImageData(BitmapImageData myBitmapImage)
        {
            Bitmap = myBitmapImage.Bitmap;
            Duration = myBitmapImage.Duration;
            Type = myBitmapImage.Type;
        }

        public BitmapImage Bitmap
        {
            get;
            set;
        }

        public TimeSpan Duration
        {
            get;
            set;
        }

        public BitmapType Type
        {
            get;
            set;
        }

        public List<string> imageType;
       
    }
}
