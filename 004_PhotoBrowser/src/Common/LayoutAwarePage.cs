using Windows.Foundation;
using Windows.Storage;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

// The Basic Page item template is documented at http://go.microsoft.com/fwlink/?LinkId=234237

namespace PhotoBrowser.Common
{
    /// <summary>
    /// Implementation of Page that maps the application view state to a visual state.
    /// </summary>
    public partial class LayoutAwarePage : Page
    {
        /// <summary>
        /// Keeps the visual state in step with the view state: once the page is loaded, and on
        /// every change of the window's size.
        /// </summary>
        public LayoutAwarePage()
        {
            this.Loaded += LayoutAwarePage_Loaded;
            Window.Current.SizeChanged += WindowSizeChanged;
        }

        /// <summary>
        /// Updates the visual state of the page once it has been loaded.
        /// </summary>
        private void LayoutAwarePage_Loaded(object sender, RoutedEventArgs e)
        {
            InvalidateVisualState();
        }

        /// <summary>
        /// Updates the visual state of the page in response to window size changes.
        /// </summary>
        /// <param name="sender">The current window.</param>
        /// <param name="e">Provides information about the new window size.</param>
        private void WindowSizeChanged(object sender, WindowSizeChangedEventArgs e)
        {
            InvalidateVisualState();
        }

        /// <summary>
        /// Provides an opportunity to specify an alternative visual state that should be used
        /// before the view state has been updated.
        /// </summary>
        /// <param name="viewState">The current view state.</param>
        /// <returns>The desired visual state name.</returns>
        protected virtual string DetermineVisualState(ApplicationViewState viewState)
        {
            // By default the visual state has the same name as the view state, so Snapped becomes
            // "Snapped". The page's XAML needs states with these names, or GoToState leaves the
            // page unchanged.
            return viewState.ToString();
        }

        /// <summary>
        /// Moves the page to the visual state that matches the current view state.
        /// </summary>
        public void InvalidateVisualState()
        {
            var viewState = DetermineVisualState(ApplicationView.Value);
            // Passing false switches states without running any transition animations.
            VisualStateManager.GoToState(this, viewState, false);
        }
    }
}
