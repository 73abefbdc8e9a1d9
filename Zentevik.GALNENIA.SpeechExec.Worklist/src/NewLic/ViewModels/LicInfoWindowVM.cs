using System;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// Data context of the licence info window: the licensing mode, product key and product with
    /// its licence state, and the actions the window's buttons hand to the worklist.
    /// </summary>
    public class LicInfoWindowVM : ObservableObject
    {
        private string _productKey;
        private bool _isTurnOffAutoLoginEnabled;

        public Action ModifyProductKeyClicked { get; set; }
        public Action ChangePasswordClicked { get; set; }
        public Action ChangeLicensingModeClicked { get; set; }
        /// <summary>Returns true when the user switched auto logon off.</summary>
        public Func<bool> TurnOffAutoLoginClicked { get; set; }

        public SpeechExecLicenseType LicensingMode { get; set; }

        public string ProductKey
        {
            get { return _productKey; }
            set
            {
                _productKey = value;
                RaisePropertyChanged(nameof(ProductKey));
            }
        }

        public ProductType SelectedProductType { get; set; }

        public bool IsTurnOffAutoLoginEnabled
        {
            get { return _isTurnOffAutoLoginEnabled; }
            set
            {
                _isTurnOffAutoLoginEnabled = value;
                RaisePropertyChanged(nameof(IsTurnOffAutoLoginEnabled));
            }
        }

        /// <summary>The selected product as trusted storage holds it; null for no product.</summary>
        public ProductInfo Product { get; private set; }

        /// <summary>Reads the selected product's licence state from trusted storage.</summary>
        public void AttachProductInfo()
        {
            Trace.LogEnter(nameof(LicInfoWindowVM), nameof(AttachProductInfo));
            Product = NewLicController.I.GetProductByProductType(SelectedProductType);
            RaisePropertyChanged(nameof(Product));
        }
    }
}
