using System;
using System.Collections.Generic;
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

        private class PlayerConnection
        {
            public Player LocalPlayer { get; set; }
            public Player RemotePlayer { get; set; }
            public DataWriter Writer { get; set; }
            public DataReader Reader { get; set; }
            public StreamSocket Socket { get; set; }
        }

        private const string PortOrService = "5150";
        private const int MaxMessageSize = 1024;
        private StreamSocketListener _listener;
        private PlayerConnection _connection;

        public async void Connect(Player me, string remoteHostName)
        {
            var hostName = new HostName(remoteHostName);
            var connection = new PlayerConnection();
            connection = new PlayerConnection();
            connection.Socket = new StreamSocket();
            connection.LocalPlayer = me;
            connection.RemotePlayer = null;
            await connection.Socket.ConnectAsync(hostName, PortOrService);
            connection.Reader = new DataReader(connection.Socket.InputStream);
            connection.Writer = new DataWriter(connection.Socket.OutputStream);
            _connection = connection;
            this.ProcessIncomingMessages();
            this.SendPlayerJoinMessage();
        }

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

        public void Disconnect()
        {
            SendPlayerLeaveMessage();
            CloseConnection();

        }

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
                _connection = connection;

                if (this.ConnectionReceived != null)
                    this.ConnectionReceived(this, new ConnectionReceivedEventArgs(connection.RemotePlayer, remoteHostName));
                
                this.SendPlayerJoinMessage();
                this.ProcessIncomingMessages();
            };
            await _listener.BindServiceNameAsync(PortOrService);
        }

        private void ProcessIncomingMessages()
        {
            var task = Task.Factory.StartNew(async () =>
            {
                _connection.Reader.InputStreamOptions = InputStreamOptions.Partial;
                while (true)
                {
                    uint bytesRead = await _connection.Reader.LoadAsync(MaxMessageSize);
                    WireMessageType messageType = (WireMessageType)_connection.Reader.ReadInt32();
                    switch (messageType)
                    {
                        case WireMessageType.PlayerLeave:
                            if (this.PlayerExited != null)
                                this.PlayerExited(this, new PlayerExitedEventArgs(_connection.RemotePlayer));    
                            break;

                        case WireMessageType.PlayerJoin:
                            if (this.PlayerJoined != null)
                            {
                                if (!await EnsureLoadedAsync(_connection.Reader, sizeof(int)))
                                    return;
                                int strLen = _connection.Reader.ReadInt32();
                                if (strLen < 0 || !await EnsureLoadedAsync(_connection.Reader, (uint)strLen))
                                    return;
                                var playerName = _connection.Reader.ReadString((uint)strLen);
                                var player = new Player() { Name = playerName };
                                _connection.RemotePlayer = player;
                                this.PlayerJoined(this, new PlayerJoinedEventArgs(player));
                            }    
                            break;

                        case WireMessageType.ChatMessage:
                            if (!await EnsureLoadedAsync(_connection.Reader, sizeof(int)))
                                return;
                            int len = _connection.Reader.ReadInt32();
                            if (len < 0 || !await EnsureLoadedAsync(_connection.Reader, (uint)len))
                                return;
                            var message = _connection.Reader.ReadString((uint)len);
                            var chatMessage = new ChatMessage() { Message = message, Player = _connection.RemotePlayer };
                            if (this.ChatMessageReceived != null)
                                this.ChatMessageReceived(this, new ChatMessageReceivedEventArgs(chatMessage));
                            break;
                    }
                }
            });
        }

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

        private async void SendPlayerJoinMessage()
        {
            if (_connection.Writer != null)
            {
                var me = "(unknown)";
                if (_connection.LocalPlayer != null)
                    me = _connection.LocalPlayer.Name;

                _connection.Writer.WriteInt32((int)WireMessageType.PlayerJoin);
                _connection.Writer.WriteInt32((int)_connection.Writer.MeasureString(me));
                _connection.Writer.WriteString(me);
                await _connection.Writer.StoreAsync();
            }
        }

        private async void SendPlayerLeaveMessage()
        {
            if (_connection != null && _connection.Writer != null)
            {
                _connection.Writer.WriteInt32((int)WireMessageType.PlayerLeave);
                await _connection.Writer.StoreAsync();
            }
        }

        public async void SendChatMessage(ChatMessage message)
        {
            if (_connection.Writer != null)
            {
                _connection.Writer.WriteInt32((int)WireMessageType.ChatMessage);
                _connection.Writer.WriteInt32((int)_connection.Writer.MeasureString(message.Message));
                _connection.Writer.WriteString(message.Message);
                await _connection.Writer.StoreAsync();
            }
        }

        public IReadOnlyList<HostName> GetHostNames()
        {
            return NetworkInformation.GetHostNames();
        }
    }
}
