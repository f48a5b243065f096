// Stand-in for the Windows Runtime: pages and the frame that navigates between them.
using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Controls
{
    public class Page : UserControl
    {
        public Frame Frame { get; internal set; }

        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }

        protected virtual void OnNavigatedFrom(NavigationEventArgs e) { }

        internal void NavigatedTo(NavigationEventArgs e) { OnNavigatedTo(e); }

        internal void NavigatedFrom(NavigationEventArgs e) { OnNavigatedFrom(e); }

        internal override void EnterWindow()
        {
            base.EnterWindow();
            if (Content != null) Content.EnterWindow();
        }
    }

    /// <summary>
    /// Navigate creates the page, calls OnNavigatedFrom on the page it leaves and OnNavigatedTo on
    /// the new one, and keeps the pages it left on a back stack that GoBack returns to.
    /// </summary>
    public class Frame : ContentControl
    {
        private readonly Stack<KeyValuePair<Type, object>> _backStack = new Stack<KeyValuePair<Type, object>>();
        private object _parameter;
        private bool _inWindow;

        public bool CanGoBack { get { return _backStack.Count > 0; } }

        public bool Navigate(Type sourcePageType)
        {
            return Navigate(sourcePageType, null);
        }

        public bool Navigate(Type sourcePageType, object parameter)
        {
            var leaving = Content as Page;
            if (!Show(sourcePageType, parameter))
                return false;
            if (leaving != null)
                _backStack.Push(new KeyValuePair<Type, object>(leaving.GetType(), _parameter));
            _parameter = parameter;
            return true;
        }

        public void GoBack()
        {
            if (!CanGoBack)
                throw new InvalidOperationException("There is no page to go back to.");
            // The page being left is dropped here, since this stub has no forward stack; on
            // Windows, GoBack keeps it for GoForward.
            var entry = _backStack.Pop();
            Show(entry.Key, entry.Value);
            _parameter = entry.Value;
        }

        private bool Show(Type sourcePageType, object parameter)
        {
            var page = Activator.CreateInstance(sourcePageType) as Page;
            if (page == null)
                return false;
            page.Frame = this;
            var args = new NavigationEventArgs(parameter);
            var leaving = Content as Page;
            if (leaving != null)
            {
                leaving.NavigatedFrom(args);
                leaving.LeaveWindow();
            }
            Content = page;
            page.NavigatedTo(args);
            if (_inWindow)
                page.EnterWindow();
            return true;
        }

        internal override void EnterWindow()
        {
            _inWindow = true;
            base.EnterWindow();
            var page = Content as Page;
            if (page != null) page.EnterWindow();
        }

        internal override void LeaveWindow()
        {
            _inWindow = false;
            base.LeaveWindow();
        }
    }
}

namespace Windows.UI.Xaml.Navigation
{
    public sealed class NavigationEventArgs
    {
        internal NavigationEventArgs(object parameter) { Parameter = parameter; }

        public object Parameter { get; private set; }
    }
}
