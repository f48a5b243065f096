/*
 * Turns the text payload of an incoming share operation into bindable properties. The constructor
 * stores the operation and starts an asynchronous read that fills Text and the sender's metadata.
 * Each setter raises change notifications, so a bound page updates when the data arrives.
 */
using System;
using System.Linq;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.DataTransfer.ShareTarget;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using GalaSoft.MvvmLight;

namespace PhotoBrowser.ViewModel
{
    public class ShareTargetViewModel : ViewModelBase
    {
        private String _text;
        private String _applicationName;
        private Uri _applicationListingUri;
        private String _description;
        private String _title;
        private ShareOperation _operation;

        public ShareTargetViewModel(ShareOperation operation)
        {
            _operation = operation;
            // ProcessOperation is async void and not awaited, so the constructor returns before
            // any property is set and every property starts out null.
            ProcessOperation();
        }

        private async void ProcessOperation()
        {
            // Only the Text format is handled; a share without text leaves every property null.
            if (_operation.Data.AvailableFormats.Contains(StandardDataFormats.Text))
            {
                Text = await _operation.Data.GetTextAsync();
                // The metadata is copied only after the text has been read, so it reaches the page
                // together with the text.
                ApplicationName = _operation.Data.Properties.ApplicationName;
                ApplicationListingUri = _operation.Data.Properties.ApplicationListingUri;
                Description = _operation.Data.Properties.Description;
                Title = _operation.Data.Properties.Title;
            }
        }

        public String Text
        {
            get { return _text; }
            // Setters are private so that only ProcessOperation fills the values; MvvmLight's Set
            // raises PropertyChanged only when the new value differs from the stored one.
            private set { Set(() => Text, ref _text, value); }
        }

        public String ApplicationName
        {
            get { return _applicationName; }
            private set { Set(() => ApplicationName, ref _applicationName, value); }
        }

        public Uri ApplicationListingUri
        {
            get { return _applicationListingUri; }
            private set { Set(() => ApplicationListingUri, ref _applicationListingUri, value); }
        }

        public String Description
        {
            get { return _description; }
            private set { Set(() => Description, ref _description, value); }
        }

        public String Title
        {
            get { return _title; }
            private set { Set(() => Title, ref _title, value); }
        }
    }
}
