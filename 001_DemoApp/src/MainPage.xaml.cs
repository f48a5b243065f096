/*
 * Code-behind for a page whose data context is its own MainViewModel, so XAML bindings show
 * whatever the view model's load and create methods produce. Three buttons hand straight off to
 * those load methods. The file-picker button runs entirely here and reports the outcome in a
 * dialog. The create button reads three text boxes, asks the view model for a file and writes the
 * text into it.
 */
using DemoApp.ViewModel;
using System;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace DemoApp
{
    public sealed partial class MainPage : Page
    {
        private MainViewModel _vm = new MainViewModel();

        public MainPage()
        {
            this.InitializeComponent();
            // Set after InitializeComponent so bindings resolve against the same _vm instance that
            // the click handlers update.
            this.DataContext = _vm;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            
        }

        private void GetDocumentLibraryClick(object sender, RoutedEventArgs e)
        {
            _vm.LoadDocumentsLibrary();
        }

        private void GetMusicLibraryClick(object sender, RoutedEventArgs e)
        {
            _vm.LoadMusicLibrary();
        }

        private void GetRemovableDevicesClick(object sender, RoutedEventArgs e)
        {
            _vm.LoadRemovableDevices();
        }

        private async void OpenFilePickerClick(object sender, RoutedEventArgs e)
        {
            FileOpenPicker picker = new FileOpenPicker();
            picker.ViewMode = PickerViewMode.List;
            picker.SuggestedStartLocation = PickerLocationId.Downloads;

            // Only these five extensions can be picked; FileOpenPicker requires at least one
            // filter entry.
            picker.FileTypeFilter.Add(".jpg");
            picker.FileTypeFilter.Add(".png");
            picker.FileTypeFilter.Add(".satxt");
            picker.FileTypeFilter.Add(".txt");
            picker.FileTypeFilter.Add(".docx");

            StorageFile file;
            
            // A null result means the user cancelled, which leads to the "No file picked." dialog.
            file = await picker.PickSingleFileAsync();

            if (file != null)
            {
                MessageDialog msg = new MessageDialog(file.DisplayName + " was picked.");
                await msg.ShowAsync();
            }
            else
            {
                MessageDialog msg = new MessageDialog("No file picked.");
                await msg.ShowAsync();
            }
        }

        private async void CreateFileClick(object sender, RoutedEventArgs e)
        {
            // Trimming keeps leading and trailing whitespace out of the folder name, the file name
            // and the written text.
            string folder = this.FolderName.Text.Trim();
            string name = this.FileName.Text.Trim();
            string text = this.Contents.Text.Trim();
            // A null file is treated as failure; otherwise the text is appended, so any existing
            // content is kept.
            StorageFile file = await _vm.CreateFile(folder, name);
            if (file != null)
            {
                await FileIO.AppendTextAsync(file, text);
            }
            else
            {
                MessageDialog msg = new MessageDialog("Unable to create file.");
                await msg.ShowAsync();
            }
        }
    }
}
