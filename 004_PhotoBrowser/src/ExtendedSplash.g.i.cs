#pragma warning disable 1591

namespace PhotoBrowser
{
    partial class ExtendedSplash : global::Windows.UI.Xaml.Controls.Page
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        private global::Windows.UI.Xaml.Controls.Image SplashScreenImage;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        private global::Windows.UI.Xaml.Controls.Grid ProgressContainer;
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///ExtendedSplash.xaml"));

            SplashScreenImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("SplashScreenImage");
            ProgressContainer = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("ProgressContainer");
        }
    }
}

#pragma warning restore 1591
