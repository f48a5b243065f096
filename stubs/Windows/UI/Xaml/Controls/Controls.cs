// Stand-in for the Windows Runtime: XAML controls as property holders with their events; nothing is drawn.
using System.Collections.Generic;
using System.Windows.Input;

namespace Windows.UI.Xaml.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        private readonly List<UIElement> _children = new List<UIElement>();
        public IList<UIElement> Children { get { return _children; } }
    }

    public class Grid : Panel { }

    public class StackPanel : Panel { }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
        public TextWrapping TextWrapping { get; set; }
    }

    public class TextBox : Control
    {
        public TextBox() { Text = ""; }
        public string Text { get; set; }
        public bool AcceptsReturn { get; set; }
        public TextWrapping TextWrapping { get; set; }
    }

    public class Button : ContentControl
    {
        public ICommand Command { get; set; }

        public event RoutedEventHandler Click;

        /// <summary>The user clicks the button: Click is raised, then its command runs when it can.</summary>
        public void RaiseClick()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
            if (Command != null && Command.CanExecute(null))
                Command.Execute(null);
        }
    }
}
