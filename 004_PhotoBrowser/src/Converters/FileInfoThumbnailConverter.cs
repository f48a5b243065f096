/*
 * Turns a bound thumbnail stream into a BitmapImage the UI can show, or gives no value for null,
 * so only one-way bindings work.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media.Imaging;
using Windows.Storage.Streams;

namespace PhotoBrowser.Converters
{
    internal class FileInfoThumbnailConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, string culture)
        {
            if (value != null)
            {
                // Any non-null value other than a stream throws InvalidCastException here.
                var thumb = (IRandomAccessStream)value;
                var image = new BitmapImage();
                image.SetSource(thumb);
                return image;
            }
            // UnsetValue makes the binding use its fallback value.
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
