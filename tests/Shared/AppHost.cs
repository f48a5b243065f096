using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs an app the way the shell does: its Main on a UI thread of its own, with the launch
/// arguments given, until the test is done with it.
/// </summary>
public sealed class AppHost : IDisposable
{
    private readonly Thread _thread;

    public AppHost(Assembly app, string launchArguments = "")
    {
        var before = Window.Current;
        Application.LaunchArguments = launchArguments;
        _thread = new Thread(() => app.EntryPoint.Invoke(null, new object[] { new string[0] })) { IsBackground = true };
        _thread.Start();
        WaitFor(() => Window.Current != before, false);
        // Runs after the launch, which the UI thread delivers before it takes any other work.
        OnUI(() => true);
    }

    public static T OnUI<T>(Func<T> work)
    {
        return Application.Invoke(work);
    }

    /// <summary>Waits until the condition, checked on the UI thread, holds.</summary>
    public static void WaitFor(Func<bool> condition, bool onUI = true)
    {
        var deadline = DateTime.UtcNow.AddSeconds(20);
        while (!(onUI ? OnUI(condition) : condition()))
        {
            Assert.True(DateTime.UtcNow < deadline, "Timed out waiting for the app.");
            Thread.Sleep(20);
        }
    }

    /// <summary>The first element under root, in the page's tree, of type T that matches.</summary>
    public static T Find<T>(object root, Func<T, bool> match) where T : class
    {
        var found = root as T;
        if (found != null && match(found))
            return found;
        var children = root is Panel ? ((Panel)root).Children.Cast<object>()
            : root is ContentControl ? new[] { ((ContentControl)root).Content }
            : root is UserControl ? new object[] { ((UserControl)root).Content } : new object[0];
        return children.Where(c => c != null).Select(c => Find(c, match)).FirstOrDefault(c => c != null);
    }

    public void Dispose()
    {
        Application.Current.Exit();
        _thread.Join();
    }
}

/// <summary>Collects what the app writes with Debug.WriteLine.</summary>
public sealed class DebugOutput : TraceListener
{
    private readonly StringBuilder _text = new StringBuilder();

    public DebugOutput() { Trace.Listeners.Add(this); }

    public string Text { get { lock (_text) return _text.ToString(); } }

    public override void Write(string message) { lock (_text) _text.Append(message); }

    public override void WriteLine(string message) { Write(message + "\n"); }

    protected override void Dispose(bool disposing) { Trace.Listeners.Remove(this); base.Dispose(disposing); }
}
