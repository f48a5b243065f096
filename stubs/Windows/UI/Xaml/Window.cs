// Stand-in for the Windows Runtime: the app's one window; nothing is drawn.
using System.Threading;
using Windows.Foundation;
using Windows.UI.Core;

namespace Windows.UI.Xaml
{
    public delegate void WindowSizeChangedEventHandler(object sender, WindowSizeChangedEventArgs e);

    public sealed class Window
    {
        private UIElement _content;

        internal Window(UIThread uiThread)
        {
            Dispatcher = new CoreDispatcher(uiThread, uiThread.Thread);
            // Bounds start at a fixed 1366 by 768 in this stub, whereas on Windows a window's
            // Bounds follow the real screen and window size.
            Bounds = new Rect(0, 0, 1366, 768);
        }

        public static Window Current { get; internal set; }

        public CoreDispatcher Dispatcher { get; private set; }

        public Rect Bounds { get; private set; }

        public bool Visible { get; private set; }

        public event WindowSizeChangedEventHandler SizeChanged;

        public UIElement Content
        {
            get { return _content; }
            set
            {
                if (_content != null) _content.LeaveWindow();
                _content = value;
                if (_content != null) _content.EnterWindow();
            }
        }

        public void Activate()
        {
            Visible = true;
        }

        /// <summary>
        /// The user resizes the window: its bounds change and SizeChanged is raised.
        /// </summary>
        public void Resize(double width, double height)
        {
            Bounds = new Rect(0, 0, width, height);
            if (SizeChanged != null)
                SizeChanged(this, new WindowSizeChangedEventArgs(new Size(width, height)));
        }
    }
}
