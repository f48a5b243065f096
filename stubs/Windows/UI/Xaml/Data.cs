// Stand-in for the Windows Runtime: the converter interface of XAML bindings.
using System;

namespace Windows.UI.Xaml.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, string language);
        object ConvertBack(object value, Type targetType, object parameter, string language);
    }
}
