#pragma warning disable 1591

namespace PhotoBrowser
{
    partial class CategoryBrowserPage : global::PhotoBrowser.Common.LayoutAwarePage
    {
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///CategoryBrowserPage.xaml"));
        }
    }
}

#pragma warning restore 1591
