using System.Collections.Generic;
using RaltaLor.Model;

namespace RaltaLor.DataAccess
{
    /// <summary>
    /// Saves a read document (MRZ with images and validation, an MRZ swipe, or a stripe read).
    /// </summary>
    public interface ISaveDocument
    {
        void Save(bool manualSave, BitmapImageData[] images, MrzData mrzData, ValidationClass validationClass, int Mrz_v_DG1, List<BarCodeInfo> barCodes, List<BarCodeParserData> barCodeParserData, string userComment);

        void Save(MsrRawData mrzRawData, MrzData mrzData, string userComment);

        void Save(MsrRawData msrRawData, MsrData msrData, string userComment);
    }
}
