/*
 * Sealed view model that passes its OCR wrapper and connected device straight to the base class.
 */
using System.Windows;
using RaltaLor.DataAccess;
using RaltaLor.Model;
using RaltaLor.ViewModel;

namespace VelraVan.ViewModel
{
    public sealed class MsrViewModel  : MsrViewModelBase
    {
        public MsrViewModel(VideoOCRWrapper videoOCRWrapper, DeviceConnected deviceConnected) : base(videoOCRWrapper, deviceConnected)
        {
        }

        /// <summary>
        /// Fixed display name, the same constant on every read.
        /// </summary>
        public string Name => "MSR"; 
    }
}
