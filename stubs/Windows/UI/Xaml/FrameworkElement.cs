// Stand-in for the Windows Runtime: the XAML element tree as property holders; nothing is drawn.
using System;
using System.Collections.Generic;

namespace Windows.UI.Xaml
{
    public enum Visibility { Visible = 0, Collapsed = 1 }

    public enum TextWrapping { NoWrap = 1, Wrap = 2 }

    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public sealed class DependencyProperty
    {
        public static readonly object UnsetValue = new object();

        internal DependencyProperty() { }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            object value;
            // A property that was never set gives DependencyProperty.UnsetValue here, whereas
            // Windows returns the property's default value.
            return _values.TryGetValue(dp, out value) ? value : DependencyProperty.UnsetValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            _values[dp] = value;
        }
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }

        internal virtual void EnterWindow() { }

        internal virtual void LeaveWindow() { }
    }

    public class FrameworkElement : UIElement
    {
        private Dictionary<string, object> _names;
        private bool _loaded;

        public string Name { get; set; }
        public object DataContext { get; set; }
        /// <summary>
        /// These start at 0 in this stub; on Windows, an unset Width or Height is NaN, meaning the
        /// size is automatic.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }
        public Thickness Margin { get; set; }

        public event RoutedEventHandler Loaded;

        /// <summary>Finds an element by its x:Name in the XAML this element was loaded from.</summary>
        public object FindName(string name)
        {
            object element = null;
            if (_names != null) _names.TryGetValue(name, out element);
            return element;
        }

        internal void SetNameScope(Dictionary<string, object> names) { _names = names; }

        internal override void EnterWindow()
        {
            if (_loaded) return;
            _loaded = true;
            if (Loaded != null)
                Loaded(this, new RoutedEventArgs());
        }

        internal override void LeaveWindow() { _loaded = false; }
    }
}
