#pragma warning disable 1591

namespace DemoApp
{
    partial class MainPage : global::Windows.UI.Xaml.Controls.Page
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        private global::Windows.UI.Xaml.Controls.TextBox FolderName;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        private global::Windows.UI.Xaml.Controls.TextBox FileName;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        private global::Windows.UI.Xaml.Controls.TextBox Contents;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        private global::Windows.UI.Xaml.Controls.ListView ItemsList;
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///MainPage.xaml"));

            FolderName = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("FolderName");
            FileName = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("FileName");
            Contents = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("Contents");
            ItemsList = (global::Windows.UI.Xaml.Controls.ListView)this.FindName("ItemsList");
        }
    }
}

#pragma warning restore 1591
