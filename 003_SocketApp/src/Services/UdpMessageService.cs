/*
 * Runs a two-peer chat over one UDP socket bound to a fixed port. Listen only binds. Connect
 * binds, connects to the named host and then announces the local player. While the connecting flag
 * is clear, an incoming datagram makes the socket connect back to its sender, and that connect
 * sends the local join frame. This is how a listening peer comes to answer. Each frame starts with
 * a 32-bit type, and join and chat frames add a length-prefixed string. Decoded frames are raised
 * as join, exit and chat events. All methods share one connection object, which Listen, Connect
 * and Disconnect replace or drop.
 */
using SocketApp.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Networking;
using Windows.Networking.Connectivity;
using Windows.Networking.Sockets;
using Windows.Storage.Streams;

namespace SocketApp.Services
{
    public class UdpMessageService : IMessageService
    {
        /// <summary>
        /// Serves as both the local bind port and the remote port in Connect, so both peers must
        /// use the same value.
        /// </summary>
        private const string PortOrService = "5150";
        private const int MaxMessageSize = 1024;
        public event EventHandler<ChatMessageReceivedEventArgs> ChatMessageReceived;
        public event EventHandler<ConnectionReceivedEventArgs> ConnectionReceived;
        public event EventHandler<PlayerJoinedEventArgs> PlayerJoined;
        public event EventHandler<PlayerExitedEventArgs> PlayerExited;

        /// <summary>
        /// Read by every send and receive path; replaced on each Listen or Connect and set to null
        /// by CloseConnection.
        /// </summary>
        private PlayerConnection _connection;
        
        private class PlayerConnection
        {
            public Player LocalPlayer { get; set; }
            public Player RemotePlayer { get; set; }
            public DataWriter Writer { get; set; }
            public DatagramSocket Socket { get; set; }
            /// <summary>
            /// Set when a connect starts and cleared only when it fails, so after a successful
            /// connect later datagrams start no further connect.
            /// </summary>
            public bool Connecting { get; set; }
        }

        /// <summary>
        /// Binds the local port, connects to the remote host, then announces the local player.
        /// The connect starts once the bind is done; the rest is started without awaiting.
        /// </summary>
        public async void Connect(Player me, string remoteHostName)
        {
            // Disposes any earlier writer and socket before a new socket is created and bound.
            CloseConnection();
            _connection = new PlayerConnection();
            _connection.LocalPlayer = me;
            await BindLocalSocket();
            ConnectToRemoteSocket(new HostName(remoteHostName), PortOrService);
            // Runs once ConnectToRemoteSocket reaches its first await, usually before Writer is
            // set, so it sends only if a writer already exists; after a successful connect the
            // join is sent from ConnectToRemoteSocket.
            SendPlayerJoinMessage();
        }
        
        private async Task BindLocalSocket()
        {
            _connection.Socket = new DatagramSocket();
            // Subscribed before the bind, so datagrams that arrive right after binding already
            // reach the handler.
            _connection.Socket.MessageReceived += OnSocketMessageReceived;
            await _connection.Socket.BindServiceNameAsync(PortOrService);
        }

        private async void ConnectToRemoteSocket(HostName hostName, string portOrService)
        {
            // Set before the await, so a datagram that arrives meanwhile starts no second connect.
            _connection.Connecting = true;
            try
            {
                await _connection.Socket.ConnectAsync(hostName, portOrService);
            }
            catch (Exception ex)
            {
                // An unknown host leaves the socket unconnected; a peer's datagram can still
                // connect it back.
                Debug.WriteLine(ex.Message);
                _connection.Connecting = false;
                return;
            }
            // The writer targets the connected socket, so each StoreAsync sends the buffered frame
            // to that one peer.
            _connection.Writer = new DataWriter(_connection.Socket.OutputStream);
            // On a listener, this is the reply to the first datagram it received.
            SendPlayerJoinMessage();
        }

        private async void OnSocketMessageReceived(DatagramSocket sender,
                                                   DatagramSocketMessageReceivedEventArgs args)
        {
            // Runs before the frame is checked, so even a short or unknown datagram makes a
            // listener connect back to the sender's address and port.
            if (!_connection.Connecting)
                ConnectToRemoteSocket(args.RemoteAddress, args.RemotePort);

            var reader = args.GetDataReader();
            reader.InputStreamOptions = InputStreamOptions.Partial;

            // A datagram under four bytes has no type field and raises no event.
            if (reader.UnconsumedBufferLength < sizeof(int))
                return;

            // Type values with no case below are read and ignored.
            switch ((WireMessageType)reader.ReadInt32())
            {
                case WireMessageType.PlayerLeave:
                    // RemotePlayer is null here if no join frame has been decoded since the last
                    // Listen or Connect.
                    if (PlayerExited != null)
                        PlayerExited(this, new PlayerExitedEventArgs(_connection.RemotePlayer));
                    break;

                case WireMessageType.PlayerJoin:
                    {
                        string playerName;
                        if (!TryReadLengthPrefixedString(reader, out playerName))
                            break;
                        var player = new Player();
                        player.Name = playerName;
                        // Stored so later chat and leave frames are attributed to this player; a
                        // second join replaces it.
                        _connection.RemotePlayer = player;
                        if (PlayerJoined != null)
                            PlayerJoined(this, new PlayerJoinedEventArgs(player));
                    }
                    break;

                case WireMessageType.ChatMessage:
                    {
                        string text;
                        if (!TryReadLengthPrefixedString(reader, out text))
                            break;
                        var message = new ChatMessage();
                        message.Message = text;
                        // Null if no join frame has arrived yet.
                        message.Player = _connection.RemotePlayer;

                        if (ChatMessageReceived != null)
                            ChatMessageReceived(this, new ChatMessageReceivedEventArgs(message));
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Example: for a join naming Ann, the bytes after the type are a length of 3 and then
        /// three name bytes. A length of 10 with only 3 bytes left returns false, and so does a
        /// negative length. In both cases the caller breaks without raising an event.
        /// </summary>
        private static bool TryReadLengthPrefixedString(DataReader reader, out string value)
        {
            value = null;
            if (reader.UnconsumedBufferLength < sizeof(int))
                return false;
            var length = reader.ReadInt32();
            // The sign test comes first so the uint cast cannot turn a negative length into a huge
            // value that is then compared against the buffer.
            if (length < 0 || (uint)length > reader.UnconsumedBufferLength)
                return false;
            value = reader.ReadString((uint)length);
            return true;
        }

        private void CloseConnection()
        {
            if (_connection != null)
            {
                if (_connection.Writer != null) _connection.Writer.Dispose();
                if (_connection.Socket != null) _connection.Socket.Dispose();
                // Clearing the reference means a later send without Listen or Connect sends nothing.
                _connection.LocalPlayer = null;
                _connection.RemotePlayer = null;
                _connection = null;
            }
        }

        public async void Disconnect()
        {
            // The leave frame is stored before the socket is disposed.
            await SendPlayerLeaveMessage();
            CloseConnection();
        }

        /// <summary>
        /// Leaves Writer null, so the send methods do nothing until a peer's datagram triggers the
        /// connect back.
        /// </summary>
        public async void Listen(Player me)
        {
            CloseConnection();
            _connection = new PlayerConnection();
            _connection.LocalPlayer = me;
            await BindLocalSocket();
        }

        private async void SendPlayerJoinMessage()
        {
            if (_connection.Writer != null)
            {
                // Falls back to the placeholder when no local player was supplied.
                var name = "(unknown)";
                if (_connection.LocalPlayer != null) name = _connection.LocalPlayer.Name;
                _connection.Writer.WriteInt32((int)WireMessageType.PlayerJoin);
                // The prefix is MeasureString's count in the writer's encoding, which matches what
                // the receiver passes to ReadString. In UTF-8 a name such as é counts 2, not 1.
                _connection.Writer.WriteInt32((int)_connection.Writer.MeasureString(name));
                _connection.Writer.WriteString(name);
                await _connection.Writer.StoreAsync();
            }
        }

        private async Task SendPlayerLeaveMessage()
        {
            if (_connection != null && _connection.Writer != null)
            {
                // A leave frame is only the type value; the receiver reports whichever player last
                // joined.
                _connection.Writer.WriteInt32((int)WireMessageType.PlayerLeave);
                await _connection.Writer.StoreAsync();
            }
        }

        public async void SendChatMessage(ChatMessage message)
        {
            if (_connection != null && _connection.Writer != null)
            {
                _connection.Writer.WriteInt32((int)WireMessageType.ChatMessage);
                // Uses the same length-prefixed layout as the join frame, which the ChatMessage
                // case of the receive handler decodes.
                _connection.Writer.WriteInt32((int)_connection.Writer.MeasureString(message.Message));
                _connection.Writer.WriteString(message.Message);
                await _connection.Writer.StoreAsync();
            }
        }

        public IReadOnlyList<HostName> GetHostNames()
        {
            // Returns the local machine's host names as the system reports them.
            return NetworkInformation.GetHostNames();
        }
    }
}
