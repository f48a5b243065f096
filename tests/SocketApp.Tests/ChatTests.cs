/*
 * Drives the chat app in one process with two peers. The page's view model listens, a second
 * MainViewModel connects to it through localhost, and raw TcpClients send hand-built frames. Every
 * view model access goes through AppHost.OnUI, and asynchronous effects are awaited with
 * AppHost.WaitFor. ChatFixture.Listen and Connect return early on repeated calls, so every test
 * calls them and tests can run in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using SocketApp;
using SocketApp.Services;
using SocketApp.ViewModel;
using Windows.Networking.Connectivity;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

/// <summary>
/// Two peers on this machine: the app's own page listens on port 5150, and a second MainViewModel,
/// as the locator would build it in another instance, connects to it as "localhost". Every status
/// each peer shows is kept, in order.
/// </summary>
public sealed class ChatFixture : IDisposable
{
    private readonly AppHost _app = new AppHost(typeof(MainPage).Assembly);
    /// <summary>
    /// Guards ListenCommand so it runs at most once per fixture, however many tests call Listen or
    /// Connect.
    /// </summary>
    private bool _listening;

    public ChatFixture()
    {
        // Takes the DataContext of the page shown in the window's frame, which is the view model
        // the running app built.
        Listener = AppHost.OnUI(() => (MainViewModel)((Page)((Frame)Window.Current.Content).Content).DataContext);
        ListenerStatuses = Record(Listener);
    }

    public MainViewModel Listener { get; private set; }
    public MainViewModel Connector { get; private set; }
    public List<string> ListenerStatuses { get; private set; }
    public List<string> ConnectorStatuses { get; private set; }

    private static List<string> Record(MainViewModel peer)
    {
        return AppHost.OnUI(() =>
        {
            // Seeds the list with the current status so the initial value is kept. Later
            // ConnectionStatus changes are appended in order by the handler.
            var statuses = new List<string> { peer.ConnectionStatus };
            peer.PropertyChanged += (s, e) => { if (e.PropertyName == "ConnectionStatus") statuses.Add(peer.ConnectionStatus); };
            return statuses;
        });
    }

    public void Listen()
    {
        if (_listening) return;
        _listening = true;
        AppHost.OnUI(() => { Listener.ListenCommand.Execute(null); return true; });
    }

    /// <summary>Connects the Connector once, or a new one again when the listener has had other peers.</summary>
    public void Connect(bool again = false)
    {
        Listen();
        // Without again, the first Connector is reused. With again, a new Connector and a new
        // status list replace the old ones.
        if (Connector != null && !again) return;
        Connector = AppHost.OnUI(() => new MainViewModel());
        ConnectorStatuses = Record(Connector);
        AppHost.OnUI(() =>
        {
            Connector.Player.Name = "Peer";
            Connector.ServerAddress = "localhost";
            Connector.ConnectCommand.Execute(null);
            return true;
        });
        // Waits until both sides show the other's join. The listener must name "Peer"; the
        // connector may see any name.
        AppHost.WaitFor(() => ListenerStatuses.Contains("Just joined: Peer") && ConnectorStatuses.Any(s => s.StartsWith("Just joined: ")));
    }

    public void Dispose() { _app.Dispose(); }
}

public class ChatTests : IClassFixture<ChatFixture>
{
    private readonly ChatFixture _peers;

    public ChatTests(ChatFixture peers) { _peers = peers; }

    [Fact]
    public void StartShowsTheLocatorsViewModelNotConnectedWithThisMachinesUserAsPlayer()
    {
        // The locator's Main and the page's DataContext must be the same instance.
        Assert.Same(new ViewModelLocator().Main, _peers.Listener);
        // Index 0 is the status captured in the constructor, before Listen ran.
        Assert.Equal("Not connected.", _peers.ListenerStatuses[0]);
        Assert.Equal("chat-server.example", AppHost.OnUI(() => _peers.Listener.ServerAddress));
        Assert.Equal(Environment.UserName, AppHost.OnUI(() => _peers.Listener.Player.Name));
    }

    [Fact]
    public void ListenBindsPort5150AndShowsThisMachinesHostNames()
    {
        _peers.Listen();

        Assert.Contains(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners(), e => e.Port == 5150);
        // The expected text joins all host names with " and ". For names A and B it reads "Waiting
        // for connection on: A and B".
        var names = string.Join(" and ", NetworkInformation.GetHostNames().Select(h => h.DisplayName));
        Assert.Equal("Waiting for connection on: " + names, _peers.ListenerStatuses.Last(s => s.StartsWith("Waiting")));
    }

    [Fact]
    public void ConnectingToLocalhostIntroducesEachPeerToTheOther()
    {
        _peers.Connect();

        // The connector's join status names the listener's player, which is this machine's user.
        Assert.Equal(new[] { "Not connected.", "Connected to server at localhost.", "Just joined: " + Environment.UserName }, _peers.ConnectorStatuses);
        var received = _peers.ListenerStatuses.FindIndex(s => s.StartsWith("Connection received from 127.0.0.1"));
        // A value above 0 means the status is not the initial one; the order check requires the
        // connection to be received before the join.
        Assert.True(received > 0 && received < _peers.ListenerStatuses.IndexOf("Just joined: Peer"));
    }

    [Fact]
    public void PostedMessagesReachTheOtherPeerInBothDirections()
    {
        _peers.Connect();

        Post(_peers.Connector, "Hello from the connector");
        Post(_peers.Listener, "Hello from the listener");

        AppHost.WaitFor(() => _peers.Listener.ChatMessages.Any(m => m.Message == "Hello from the connector" && m.Player.Name == "Peer"));
        AppHost.WaitFor(() => _peers.Connector.ChatMessages.Any(m => m.Message == "Hello from the listener" && m.Player.Name == Environment.UserName));
    }

    [Fact]
    public void TheListenerShowsEachFrameOfAPeerAndEndsTheChatWhenThePeerClosesOrLeaves()
    {
        _peers.Listen();

        // Writing three frames at once makes the listener separate frames that arrive in one read.
        // Closing the client without a leave frame must still end the chat.
        using (var stranger = new TcpClient("localhost", 5150))
        {
            // Three frames in one write.
            Send(stranger, Frame(WireMessageType.PlayerJoin, "Stranger").Concat(Frame(WireMessageType.ChatMessage, "one")).Concat(Frame(WireMessageType.ChatMessage, "two")));
            AppHost.WaitFor(() => _peers.Listener.ChatMessages.Count(m => m.Player.Name == "Stranger") == 2);
        }
        AppHost.WaitFor(() => _peers.ListenerStatuses.Contains("Just exited: Stranger"));

        using (var leaver = new TcpClient("localhost", 5150))
        {
            // A PlayerLeave frame carries only its type, with no text.
            Send(leaver, Frame(WireMessageType.PlayerJoin, "Leaver").Concat(Frame(WireMessageType.PlayerLeave)));
            AppHost.WaitFor(() => _peers.ListenerStatuses.Contains("Just exited: Leaver"));
            // The listener closes its side too: the leaver reads the listener's join, then the end.
            var stream = leaver.GetStream();
            stream.ReadTimeout = 20000;
            // Read returns 0 once the listener closes its side. If it never closes, the 20-second
            // ReadTimeout makes Read throw.
            while (stream.Read(new byte[64], 0, 64) > 0) { }
        }

        // Checks that a new peer can still join after the stranger and leaver sessions ended.
        _peers.Connect(again: true);
    }

    /// <summary>A frame as the app writes it: a big-endian Int32 type, then a length-prefixed UTF-8 text.</summary>
    private static IEnumerable<byte> Frame(WireMessageType type, string text = null)
    {
        // The type is written as four bytes in network order, so a value of 1 becomes 00 00 00 01.
        var frame = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)type));
        if (text == null)
            return frame;
        var utf8 = Encoding.UTF8.GetBytes(text);
        // The length counts UTF-8 bytes, not chars, so "one" is sent as 00 00 00 03 followed by
        // its three bytes.
        return frame.Concat(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(utf8.Length))).Concat(utf8);
    }

    private static void Send(TcpClient peer, IEnumerable<byte> frames)
    {
        // Materialising the frames first lets them all go out in a single Write.
        var bytes = frames.ToArray();
        peer.GetStream().Write(bytes, 0, bytes.Length);
    }

    private static void Post(MainViewModel peer, string text)
    {
        AppHost.OnUI(() =>
        {
            // Posting must append this same NewMessage object to ChatMessages and replace
            // NewMessage with a fresh one whose Message is null.
            var message = peer.NewMessage;
            message.Message = text;
            peer.PostNewMessageCommand.Execute(null);
            Assert.Same(message, peer.ChatMessages.Last());
            Assert.NotSame(message, peer.NewMessage);
            Assert.Null(peer.NewMessage.Message);
            return true;
        });
    }
}
