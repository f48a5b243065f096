/*
 * Launches the AsyncExamples app in an AppHost and checks its start, its suspension, and that
 * MainPage cancels a download that runs past its short deadline. The static constructor points
 * http_proxy at a listener on the loopback address that holds every connection for two seconds
 * before it answers. Because of this, the page's download is still running when its deadline
 * passes.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using AsyncExamples;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

public class AppTests
{
    /// <summary>
    /// Every launch starts the page's download, so the blog's host is reached, from the first one
    /// on, through a proxy on this machine that answers late. Mono reads http_proxy once.
    /// </summary>
    static AppTests()
    {
        // Port 0 lets the system choose a free port, which is then read back from LocalEndpoint to
        // build the proxy address.
        var proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
        Task.Run(async () =>
        {
            while (true)
            {
                var client = await proxy.AcceptTcpClientAsync();
                // The delay task is discarded, so the accept loop goes straight back to waiting
                // and several connections can sit out their two seconds at once.
                var _ = Task.Delay(2000).ContinueWith(t =>
                {
                    var reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 4\r\n\r\nlate");
                    client.GetStream().Write(reply, 0, reply.Length);
                    client.Close();
                });
            }
        });
    }

    [Fact]
    public void StartShowsMainPageInAnActiveWindowAndSuspendingCompletesItsDeferral()
    {
        using (new AppHost(typeof(MainPage).Assembly))
        {
            var frame = AppHost.OnUI(() => Window.Current.Content as Frame);
            Assert.IsType<MainPage>(frame.Content);
            Assert.True(Window.Current.Visible);
            Assert.True(Application.Current.Suspend());
        }
    }

    [Fact]
    public void MainPageCancelsADownloadThatTakesLongerThanFiveMilliseconds()
    {
        using (var output = new DebugOutput())
        using (new AppHost(typeof(MainPage).Assembly))
        {
            AppHost.WaitFor(() => output.Text.Contains("Download was cancelled\n"), false);
        }
    }
}
