/*
 * Collects scanned-document data into a SaveDocumentData and, when the configuration or the caller
 * asks for it, builds a SavePDF from it on a background task. The three Save overloads cover
 * image/MRZ/barcode scans, MRZ-only data and magnetic-stripe data, and each ends in
 * SaveTheDocument. The include-images flag and the PDF location come from the shared
 * configuration. Save returns without waiting for the PDF, so a failure only reaches the log.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using RaltaLor.Model;

using NLog;

namespace RaltaLor.DataAccess
{
    public class SaveDocument : ISaveDocument, IDisposable
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private IConfigurableData _configData;
        private bool _disposed;

        public SaveDocument(IConfigurableData configData)
        {
            _disposed = false;
            _configData = configData;
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~SaveDocument()
        {
            Dispose(false);
        }

        #region Dispose Methods

        /// <summary>
        /// Dispose of this object and call GC.SuppressFinalize so the finalizer does not run
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Mark the object as disposed
        /// </summary>
        /// <param name="disposing">Whether or not to Dispose of managed resources</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls stop here; the flag is the only state this class releases.
            if (_disposed) return;

            // Mark object as disposed
            _disposed = true;
        }

        #endregion Dispose Methods

        #region Public Methods

        public void Save(bool manualSave, BitmapImageData[] images, MrzData mrzData, ValidationClass validationClass, int Mrz_v_DG1, List<BarCodeInfo> barCodes, List<BarCodeParserData> barCodeParserData, string userComment)
        {
            // The raw MRZ is decoded only when MRZ data is present; otherwise the raw data stays
            // null.
            MsrRawData mrzRawData = mrzData != null ? MsrRawData.Decode(mrzData.RawMrz) : null;


            SaveDocumentData data = new SaveDocumentData(
                images,
                mrzData,
                mrzRawData,
                _configData.IncludeImages,
                _configData.LocationOfPDFImages,
                validationClass,
                Mrz_v_DG1,
                barCodes,
                null,
                null,
                barCodeParserData,
                userComment);

            SaveTheDocument(manualSave, data);
        }

        public void Save(MsrRawData mrzRawData, MrzData mrzData, string userComment)
        {
            // Passes no images, validation or barcodes and a fixed Mrz_v_DG1 of 1, and is never a
            // manual save, so a PDF results only when SavePDFByDefault is set.
            var data = new SaveDocumentData(null, mrzData, mrzRawData, _configData.IncludeImages, _configData.LocationOfPDFImages, null, 1, null, null, null, null, userComment);

            SaveTheDocument(false, data);
        }

        public void Save(MsrRawData msrRawData, MsrData msrData, string userComment)
        {
            // Images are always excluded here whatever the configuration says, and the MSR data
            // fills the later slots while the MRZ slots stay null.
            var data = new SaveDocumentData(null, null, null, false, _configData.LocationOfPDFImages, null, 1, null, msrRawData, msrData, null, userComment);
            SaveTheDocument(false, data);
        }

        #endregion Public Methods

        #region Private Methods

        private void SaveTheDocument(bool manualSave, SaveDocumentData data)
        {
            // With neither the default setting nor a manual request, the data is dropped and no
            // PDF is made.
            if (_configData.SavePDFByDefault | manualSave)
            {
                // Nothing reads the task's integer result; building the SavePDF is the work being
                // done.
                Task<int> t = Task.Factory.StartNew(() =>
                {
                    SavePDF pdf = new SavePDF(
                        data.ImageArray,
                        data.MrzRawData,
                        data.MrzData,
                        data.IncludeImages,
                        data.LocationOfPDFFiles,
                        data.ValidationClass,
                        data.Mrz_v_DG1,
                        data.BarCodes,
                        data.BarCodeParserData,
                        data.MsrRawData,
                        data.MsrData,
                        data.UserComment
                        );
                    return 0;
                });
                // A PDF that could not be built is logged, since nobody waits for the task.
                t.ContinueWith(task => logger.Error("SaveDocument " + task.Exception), TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        #endregion Private Methods
    }
}
