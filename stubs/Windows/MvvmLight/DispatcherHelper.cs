// Stand-in for MVVM Light's DispatcherHelper (GalaSoft.MvvmLight.Platform), whose WPF dispatcher
// does not run under Mono: it hands work to the stand-in's UI thread instead.
using System;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace GalaSoft.MvvmLight.Threading
{
    public static class DispatcherHelper
    {
        public static CoreDispatcher UIDispatcher { get; private set; }

        /// <summary>Must be called on the UI thread: takes the window's dispatcher.</summary>
        public static void Initialize()
        {
            UIDispatcher = Window.Current.Dispatcher;
        }

        /// <summary>Runs the action at once on the UI thread, or queues it there from any other thread.</summary>
        public static void CheckBeginInvokeOnUI(Action action)
        {
            if (UIDispatcher == null)
                throw new InvalidOperationException("The DispatcherHelper is not initialized.");
            if (UIDispatcher.HasThreadAccess)
                action();
            else
                UIDispatcher.RunAsync(CoreDispatcherPriority.Normal, () => action());
        }
    }
}
