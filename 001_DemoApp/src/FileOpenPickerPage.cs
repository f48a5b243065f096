using Windows.UI.Xaml.Controls;

namespace DemoApp
{
    /// <summary>
    /// The page the type information names; nothing navigates to it yet.
    /// </summary>
    public sealed partial class FileOpenPickerPage : Page
    {
    }
}
