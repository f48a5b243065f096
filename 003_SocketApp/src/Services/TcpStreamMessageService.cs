/*
 * Runs a one-to-one chat over a TCP stream socket, where one side listens on service "5150" and
 * the other connects to it. Whichever way a connection forms, it becomes the single current
 * connection in _connection, and any earlier one is closed. Each side then starts a background
 * read loop and sends a join frame carrying its player's name. Every frame starts with an Int32
 * type; join and chat frames add an Int32 length and a string of that length. The read loop turns
 * frames into events and closes the connection when it ends, unless another connection has taken
 * over.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Windows.Networking;
using Windows.Networking.Connectivity;
using Windows.Networking.Sockets;
using Windows.Storage.Streams;
using SocketApp.Model;

namespace SocketApp.Services
{
    public class PlayerJoinedEventArgs : EventArgs
    {
        public Player Player { get; private set; }

        public PlayerJoinedEventArgs(Player player)
        {
            this.Player = player;
        }
    }

    public class PlayerExitedEventArgs : EventArgs
    {
        public Player Player { get; private set; }

        public PlayerExitedEventArgs(Player player)
        {
            this.Player = player;
        }
    }

    public class TcpStreamMessageService : IMessageService
    {
        public event EventHandler<ChatMessageReceivedEventArgs> ChatMessageReceived;
        public event EventHandler<ConnectionReceivedEventArgs> ConnectionReceived;
        public event EventHandler<PlayerJoinedEventArgs> PlayerJoined;
        public event EventHandler<PlayerExitedEventArgs> PlayerExited;

        /// <summary>
        /// Holds one peer's socket with the reader and writer on its streams; RemotePlayer stays
        /// null until that peer's join frame is read.
        /// </summary>
        private class PlayerConnection
        {
            public Player LocalPlayer { get; set; }
            public Player RemotePlayer { get; set; }
            public DataWriter Writer { get; set; }
            public DataReader Reader { get; set; }
            public StreamSocket Socket { get; set; }
        }

        /// <summary>
        /// Used both to connect and to bind the listener, so both sides must use the same value.
        /// </summary>
        private const string PortOrService = "5150";
        /// <summary>
        /// Caps the size of one LoadAsync request, not the length of a message; a longer field is
        /// loaded over several requests.
        /// </summary>
        private const int MaxMessageSize = 1024;
        private StreamSocketListener _listener;
        /// <summary>
        /// The only connection that sends use; read loops compare against it to tell whether they
        /// are still current.
        /// </summary>
        private PlayerConnection _connection;

        public async void Connect(Player me, string remoteHostName)
        {
            var hostName = new HostName(remoteHostName);
            var connection = new PlayerConnection();
            connection.Socket = new StreamSocket();
            connection.LocalPlayer = me;
            connection.RemotePlayer = null;
            try
            {
                await connection.Socket.ConnectAsync(hostName, PortOrService);
            }
            catch (Exception ex)
            {
                // An unreachable host leaves this side as it was.
                Debug.WriteLine(ex.Message);
                connection.Socket.Dispose();
                return;
            }
            // The reader and writer are set up before the old connection is closed, so the swap to
            // the new connection happens in one step.
            connection.Reader = new DataReader(connection.Socket.InputStream);
            connection.Writer = new DataWriter(connection.Socket.OutputStream);
            CloseConnection();
            _connection = connection;
            // The loop captures _connection when it starts, so it must come after the assignment
            // above.
            this.ProcessIncomingMessages();
            this.SendPlayerJoinMessage();
        }

        /// <summary>
        /// Disposes the writer, reader and socket of the current connection; because it checks for
        /// null first, a second call does nothing.
        /// </summary>
        private void CloseConnection()
        {
            if (_connection != null)
            {
                if (_connection.Writer != null)
                    _connection.Writer.Dispose();

                if (_connection.Reader != null)
                    _connection.Reader.Dispose();

                if (_connection.Socket != null)
                    _connection.Socket.Dispose();

                _connection.LocalPlayer = null;
                _connection.RemotePlayer = null;
                _connection = null;
            }
        }

        /// <summary>
        /// Awaits the leave frame so it is written before CloseConnection disposes the writer; the
        /// peer's loop reads it and raises PlayerExited.
        /// </summary>
        public async void Disconnect()
        {
            // The leave message is stored before the writer is disposed.
            await SendPlayerLeaveMessage();
            CloseConnection();

        }

        /// <summary>
        /// Every accepted socket becomes the current connection, replacing whatever peer was there.
        /// </summary>
        public async void Listen(Player me)
        {
            _listener = new StreamSocketListener();
            _listener.ConnectionReceived += (s, e) =>
            {
                var remoteHostName = e.Socket.Information.RemoteHostName;
                var connection = new PlayerConnection();
                connection.Socket = e.Socket;
                connection.Reader = new DataReader(connection.Socket.InputStream);
                connection.Writer = new DataWriter(connection.Socket.OutputStream);
                connection.LocalPlayer = me;
                connection.RemotePlayer = null;
                // A new peer replaces the previous one, whose connection is closed.
                CloseConnection();
                _connection = connection;

                // RemotePlayer is always null here, because the peer's name arrives later in its
                // join frame and is reported through PlayerJoined.
                if (this.ConnectionReceived != null)
                    this.ConnectionReceived(this, new ConnectionReceivedEventArgs(connection.RemotePlayer, remoteHostName));
                
                this.SendPlayerJoinMessage();
                this.ProcessIncomingMessages();
            };
            // The handler is attached before binding, so no connection can arrive without being
            // handled.
            await _listener.BindServiceNameAsync(PortOrService);
        }

        private void ProcessIncomingMessages()
        {
            // The loop keeps to the connection it started with, though _connection may change.
            var connection = _connection;
            // StartNew with an async lambda returns a Task of Task; Unwrap below yields the task
            // that completes only when the loop itself ends.
            var task = Task.Factory.StartNew(async () =>
            {
                // With Partial, LoadAsync may finish once any bytes arrive, which is why
                // EnsureLoadedAsync loops until enough bytes are buffered.
                connection.Reader.InputStreamOptions = InputStreamOptions.Partial;
                while (true)
                {
                    // Loads only what the next field lacks, so frames that arrive in one read are
                    // each handled at once.
                    if (!await EnsureLoadedAsync(connection.Reader, sizeof(int)))
                    {
                        // The peer closed the connection without a leave message.
                        if (_connection == connection && this.PlayerExited != null)
                            this.PlayerExited(this, new PlayerExitedEventArgs(connection.RemotePlayer));
                        return;
                    }
                    // A type that matches no case consumes only its four bytes, and the next four
                    // are then read as a new type.
                    WireMessageType messageType = (WireMessageType)connection.Reader.ReadInt32();
                    switch (messageType)
                    {
                        case WireMessageType.PlayerLeave:
                            // Raised without checking whether this connection is still current,
                            // unlike the end-of-stream path above.
                            if (this.PlayerExited != null)
                                this.PlayerExited(this, new PlayerExitedEventArgs(connection.RemotePlayer));    
                            return;

                        case WireMessageType.PlayerJoin:
                            if (!await EnsureLoadedAsync(connection.Reader, sizeof(int)))
                                return;
                            int strLen = connection.Reader.ReadInt32();
                            // A negative length ends the loop. For the name "Ann" the frame is 4
                            // type bytes, 4 bytes holding 3, then 3 name bytes, 11 in total.
                            if (strLen < 0 || !await EnsureLoadedAsync(connection.Reader, (uint)strLen))
                                return;
                            var playerName = connection.Reader.ReadString((uint)strLen);
                            var player = new Player() { Name = playerName };
                            // Later chat frames are attributed to this player; chat that arrives
                            // before any join carries a null Player.
                            connection.RemotePlayer = player;
                            if (this.PlayerJoined != null)
                                this.PlayerJoined(this, new PlayerJoinedEventArgs(player));
                            break;

                        case WireMessageType.ChatMessage:
                            if (!await EnsureLoadedAsync(connection.Reader, sizeof(int)))
                                return;
                            int len = connection.Reader.ReadInt32();
                            if (len < 0 || !await EnsureLoadedAsync(connection.Reader, (uint)len))
                                return;
                            var message = connection.Reader.ReadString((uint)len);
                            var chatMessage = new ChatMessage() { Message = message, Player = connection.RemotePlayer };
                            if (this.ChatMessageReceived != null)
                                this.ChatMessageReceived(this, new ChatMessageReceivedEventArgs(chatMessage));
                            break;
                    }
                }
            });
            // However the loop ends (the peer left or closed, or a read failed), this side closes
            // the connection too, unless it has closed or replaced it already.
            task.Unwrap().ContinueWith(t =>
            {
                // Skips everything if CloseConnection already ran or a newer connection replaced
                // this one.
                if (_connection != connection)
                    return;
                // A truncated frame returns normally, so it closes the connection without raising
                // PlayerExited; only a faulted read raises it here.
                if (t.IsFaulted)
                {
                    // A failed read ends the chat with this peer, as a closed connection does.
                    Debug.WriteLine(t.Exception.GetBaseException().Message);
                    if (this.PlayerExited != null)
                        this.PlayerExited(this, new PlayerExitedEventArgs(connection.RemotePlayer));
                }
                CloseConnection();
            });
        }

        /// <summary>
        /// Returns true once at least count bytes are buffered and unconsumed, and false as soon as
        /// LoadAsync reports the stream has ended. With count 3000 and nothing buffered, the first
        /// request is min(3000, 1024) = 1024, and the loop keeps requesting until 3000 bytes are
        /// held; a count of 0 returns true at once.
        /// </summary>
        private static async Task<bool> EnsureLoadedAsync(DataReader reader, uint count)
        {
            while (reader.UnconsumedBufferLength < count)
            {
                uint toLoad = Math.Min(count - reader.UnconsumedBufferLength, (uint)MaxMessageSize);
                if (await reader.LoadAsync(toLoad) == 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reads _connection without a null check, so it relies on being called right after a
        /// connection has been assigned.
        /// </summary>
        private async void SendPlayerJoinMessage()
        {
            if (_connection.Writer != null)
            {
                var me = "(unknown)";
                if (_connection.LocalPlayer != null)
                    me = _connection.LocalPlayer.Name;

                _connection.Writer.WriteInt32((int)WireMessageType.PlayerJoin);
                // Writes the measured length of the name first, which the peer's loop uses to read
                // exactly that many units of the string.
                _connection.Writer.WriteInt32((int)_connection.Writer.MeasureString(me));
                _connection.Writer.WriteString(me);
                // Frames are only buffered until StoreAsync writes them to the socket's stream.
                await _connection.Writer.StoreAsync();
            }
        }

        /// <summary>
        /// Returns a Task, unlike the other sends, so Disconnect can wait for it before closing.
        /// </summary>
        private async Task SendPlayerLeaveMessage()
        {
            if (_connection != null && _connection.Writer != null)
            {
                _connection.Writer.WriteInt32((int)WireMessageType.PlayerLeave);
                await _connection.Writer.StoreAsync();
            }
        }

        /// <summary>
        /// Does nothing when there is no connection, so a message sent before connecting or after
        /// disconnecting is dropped.
        /// </summary>
        public async void SendChatMessage(ChatMessage message)
        {
            if (_connection != null && _connection.Writer != null)
            {
                _connection.Writer.WriteInt32((int)WireMessageType.ChatMessage);
                _connection.Writer.WriteInt32((int)_connection.Writer.MeasureString(message.Message));
                _connection.Writer.WriteString(message.Message);
                await _connection.Writer.StoreAsync();
            }
        }

        /// <summary>
        /// Lists the host names of this machine's network adapters as reported by
        /// NetworkInformation.
        /// </summary>
        public IReadOnlyList<HostName> GetHostNames()
        {
            return NetworkInformation.GetHostNames();
        }
    }
}
