using SocketApp.ViewModel;
using Windows.UI.Xaml.Controls;

namespace SocketApp
{
    /// <summary>
    /// The chat page. Its DataContext is the locator's MainViewModel, taken in code so that it does
    /// not depend on a binding to an application resource.
    /// </summary>
    public sealed partial class MainPage : Page
    {
        public MainPage()
        {
            this.InitializeComponent();
            this.DataContext = new ViewModelLocator().Main;
        }
    }
}
