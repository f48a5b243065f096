/*
 * Sends requests to the site's message API through an HttpClient whose handler is an in-memory
 * HttpServer set up by WebApiConfig, so no socket is opened. The tests start from four messages
 * with ids 1 to 4. Answers are read by deserializing their JSON. Each test that posts, puts or
 * deletes restores the list in a finally block, so the ordering and count checks in the other
 * tests still hold.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using NetworkingClient.Model;
using Newtonsoft.Json;
using Site;
using Xunit;

/// <summary>
/// The message API through WebApiConfig on an in-memory server. The messages are one list for the
/// whole site, so each test that changes them puts them back as they were.
/// </summary>
public class MessagesApiTests : IDisposable
{
    private readonly HttpServer _server;
    private readonly HttpClient _client;

    public MessagesApiTests()
    {
        // A server whose culture puts the day before the month.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-GB");
        var config = new HttpConfiguration();
        WebApiConfig.Register(config);
        _server = new HttpServer(config);
        _client = new HttpClient(_server) { BaseAddress = new Uri("http://localhost/") };
    }

    public void Dispose()
    {
        _client.Dispose();
        _server.Dispose();
    }

    /// <summary>Reads the answer's JSON, so the test holds copies and not the site's own messages.</summary>
    private T Get<T>(string uri)
    {
        // Result blocks until the answer arrives, and EnsureSuccessStatusCode throws on any status
        // outside 2xx, so a failing call surfaces here as an exception.
        var json = _client.GetAsync(uri).Result.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;
        return JsonConvert.DeserializeObject<T>(json);
    }

    private InstantMessage[] GetAll() { return Get<InstantMessage[]>("api/messages"); }

    private InstantMessage Get(int id) { return Get<InstantMessage>("api/messages/" + id); }

    private static InstantMessage Message(int id, string text)
    {
        // The fixed timestamp has different values for day and month (3 and 2), so any
        // culture-driven swap would change it.
        return new InstantMessage { Id = id, From = "Tester", To = "Pilot", Text = text, Timestamp = new DateTime(2013, 2, 3, 4, 5, 6) };
    }

    [Fact]
    public void GetListsTheFourMessagesInOrder()
    {
        var messages = GetAll();

        Assert.Equal(new[] { 1, 2, 3, 4 }, messages.Select(m => m.Id));
        Assert.Equal(new[] { "Pilot", "Pilot", "Pilot", "CapAvatar" }, messages.Select(m => m.From));
        Assert.Equal("Tell them they're idiots!", messages[3].Text);
        Assert.Equal(new DateTime(2012, 6, 1, 14, 57, 0), messages[0].Timestamp);
    }

    [Fact]
    public void GetByIdFindsTheMessageOrAnswersNull()
    {
        Assert.Equal("What shall I tell them?", Get(3).Text);
        // An unknown id still returns a success status, with a JSON null body that deserializes to
        // null.
        Assert.Null(Get(42));
    }

    [Fact]
    public void PostAddsAMessageWithANewIdOnly()
    {
        _client.PostAsJsonAsync("api/messages", Message(5, "new")).Result.EnsureSuccessStatusCode();
        // Posting an id that is already taken succeeds but changes nothing: message 1 keeps its
        // original text.
        _client.PostAsJsonAsync("api/messages", Message(1, "taken")).Result.EnsureSuccessStatusCode();
        try
        {
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, GetAll().Select(m => m.Id));
            Assert.Equal("new", Get(5).Text);
            Assert.Equal("A message from the Gamilon ship, sir:", Get(1).Text);
        }
        finally
        {
            // Only message 5 needs removing, because the duplicate post added nothing.
            _client.DeleteAsync("api/messages/5").Wait();
        }
    }

    [Fact]
    public void PutChangesTheMessageWithThatIdOnly()
    {
        var original = Get(2);
        // The Id of 99 in the body is ignored: the message keeps id 2 from the URI and takes every
        // other field from the body.
        _client.PutAsJsonAsync("api/messages/2", Message(99, "changed")).Result.EnsureSuccessStatusCode();
        // Putting an id that does not exist returns success without adding a message.
        _client.PutAsJsonAsync("api/messages/77", Message(77, "nobody")).Result.EnsureSuccessStatusCode();
        try
        {
            var changed = Get(2);
            Assert.Equal(new object[] { 2, "Tester", "Pilot", "changed", new DateTime(2013, 2, 3, 4, 5, 6) },
                new object[] { changed.Id, changed.From, changed.To, changed.Text, changed.Timestamp });
            Assert.Equal(new[] { 1, 2, 3, 4 }, GetAll().Select(m => m.Id));
        }
        finally
        {
            // The message is put back from the copy read before the change.
            _client.PutAsJsonAsync("api/messages/2", original).Wait();
        }
    }

    [Fact]
    public void DeleteRemovesTheMessageWithThatIdOnly()
    {
        var original = Get(4);
        _client.DeleteAsync("api/messages/4").Result.EnsureSuccessStatusCode();
        // Deleting an id that does not exist also returns success.
        _client.DeleteAsync("api/messages/77").Result.EnsureSuccessStatusCode();
        try
        {
            Assert.Equal(new[] { 1, 2, 3 }, GetAll().Select(m => m.Id));
        }
        finally
        {
            // Posting the saved copy restores message 4, since its id is free again.
            _client.PostAsJsonAsync("api/messages", original).Wait();
        }
    }
}
