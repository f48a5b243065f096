// Stand-in for the Windows Runtime: images, canvases, visual states and view states; nothing is drawn.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Windows.Storage.Streams;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Media
{
    public class ImageSource : DependencyObject { }
}

namespace Windows.UI.Xaml.Media.Imaging
{
    public sealed class BitmapImage : ImageSource
    {
        /// <summary>
        /// The stream is ignored in this stub and nothing is read or decoded, while Windows loads
        /// the image from it.
        /// </summary>
        public void SetSource(IRandomAccessStream streamSource) { }
    }
}

namespace Windows.UI.Xaml.Controls
{
    public sealed class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public class Canvas : Panel
    {
        private static readonly DependencyProperty LeftProperty = new DependencyProperty();
        private static readonly DependencyProperty TopProperty = new DependencyProperty();

        public static void SetLeft(UIElement element, double length) { element.SetValue(LeftProperty, length); }

        public static void SetTop(UIElement element, double length) { element.SetValue(TopProperty, length); }
    }
}

namespace Windows.UI.Xaml
{
    public static class VisualStateManager
    {
        private static readonly ConditionalWeakTable<Controls.Control, string> States = new ConditionalWeakTable<Controls.Control, string>();

        public static bool GoToState(Controls.Control control, string stateName, bool useTransitions)
        {
            // Any name is recorded and the call always reports success here; Windows returns false
            // when the control defines no state of that name.
            States.Remove(control);
            States.Add(control, stateName);
            return true;
        }

        /// <summary>Host side: the visual state a control was last moved to.</summary>
        public static string GetCurrentStateName(Controls.Control control)
        {
            string state;
            return States.TryGetValue(control, out state) ? state : null;
        }
    }
}

namespace Windows.UI.ViewManagement
{
    public enum ApplicationViewState { FullScreenLandscape = 0, Filled = 1, Snapped = 2, FullScreenPortrait = 3 }

    /// <summary>The view state follows the window's size: 320 pixels wide or less is snapped.</summary>
    public static class ApplicationView
    {
        public static ApplicationViewState Value
        {
            get
            {
                var bounds = Windows.UI.Xaml.Window.Current.Bounds;
                if (bounds.Width <= 320) return ApplicationViewState.Snapped;
                return bounds.Width < bounds.Height ? ApplicationViewState.FullScreenPortrait : ApplicationViewState.FullScreenLandscape;
            }
        }
    }
}
