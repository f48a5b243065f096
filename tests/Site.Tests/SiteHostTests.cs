/*
 * Starts the built site as a separate process, waits until it answers over HTTP, and shares that
 * one host across the tests in SiteHostTests. The tests check the JSON of the Web API route and of
 * the WCF-style message service. They also run the app's start-up code inside the test process to
 * inspect the global filter and route tables. SiteHost.Dispose stops the server when the class's
 * tests are done.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web.Mvc;
using System.Web.Routing;
using Site;
using Xunit;

/// <summary>The built site served by host/serve: fastcgi-mono-server4 behind nginx on 127.0.0.1:8085.</summary>
public sealed class SiteHost : IDisposable
{
    private readonly Process _serve;

    public SiteHost()
    {
        var root = AppDomain.CurrentDomain.BaseDirectory;
        // Walks up from the test output folder until the serve script is found; TrimEnd is needed
        // because BaseDirectory ends in '/' and GetDirectoryName would otherwise return the same
        // folder. If nothing is found, root eventually becomes null and Path.Combine throws.
        while (!File.Exists(Path.Combine(root, "005_Site", "host", "serve")))
            root = Path.GetDirectoryName(root.TrimEnd('/'));
        var serve = new ProcessStartInfo("bash", Path.Combine(root, "005_Site", "host", "serve")) { UseShellExecute = false };
        // A server whose culture puts the day before the month.
        serve.EnvironmentVariables["LANG"] = "en_GB.UTF-8";
        _serve = Process.Start(serve);
        Client = new HttpClient(new HttpClientHandler { UseProxy = false }) { BaseAddress = new Uri("http://127.0.0.1:8085/"), Timeout = TimeSpan.FromSeconds(60) };
        var deadline = DateTime.UtcNow.AddSeconds(60);
        while (true)
        {
            // Blocking on .Result wraps connection failures in AggregateException, which is
            // swallowed while the server is still starting. A non-success status also keeps
            // polling.
            try { if (Client.GetAsync("api/messages").Result.IsSuccessStatusCode) break; }
            catch (AggregateException) { }
            Assert.True(DateTime.UtcNow < deadline, "The site did not answer.");
            Thread.Sleep(500);
        }
    }

    public HttpClient Client { get; private set; }

    public void Dispose()
    {
        // Sends TERM through the kill command, which the script can handle, then gives the script
        // up to ten seconds to exit.
        Process.Start("kill", "-TERM " + _serve.Id).WaitForExit();
        _serve.WaitForExit(10000);
    }
}

public class SiteHostTests : IClassFixture<SiteHost>
{
    private readonly SiteHost _host;

    public SiteHostTests(SiteHost host) { _host = host; }

    [Fact]
    public void StartServesTheApiRouteAndRegistersTheErrorFilter()
    {
        var answer = _host.Client.GetAsync("api/messages/1").Result;
        Assert.Contains("\"From\":\"Pilot\"", answer.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result);

        // Runs the non-public Application_Start on a fresh instance in this process. The asserts
        // below therefore read this process's static filter and route tables, not the served
        // site's.
        typeof(WebApiApplication).GetMethod("Application_Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new WebApiApplication(), null);
        Assert.Contains(GlobalFilters.Filters, f => f.Instance is HandleErrorAttribute);
        Assert.Contains(RouteTable.Routes.OfType<Route>(), r => r.Url == "api/{controller}/{id}");
    }

    [Fact]
    public void MessageServiceAnswersWithTheFourMessagesOfNappaAndVegeta()
    {
        var answer = _host.Client.PostAsync("MessageService.svc/GetMessages", new StringContent("{}", Encoding.UTF8, "application/json")).Result;
        var json = answer.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;

        Assert.StartsWith("{\"d\":[", json);
        // Counts "Id": occurrences. Splitting on n separators gives n+1 pieces, so 4 messages give
        // 5 pieces.
        Assert.Equal(4, json.Split(new[] { "\"Id\":" }, StringSplitOptions.None).Length - 1);
        Assert.Contains("\"Text\":\"It's over 9000!!\"", json);
        Assert.DoesNotContain("Pilot", json);
        // Builds the first message's local time in this machine's zone, converts it to UTC and
        // takes milliseconds since the Unix epoch. The /Date( prefix is then matched without its
        // closing part, so any zone suffix is accepted.
        var firstTimestamp = (long)(new DateTime(2012, 6, 1, 14, 57, 0).ToUniversalTime() - new DateTime(1970, 1, 1)).TotalMilliseconds;
        Assert.Contains("\"Timestamp\":\"\\/Date(" + firstTimestamp, json);
    }
}
