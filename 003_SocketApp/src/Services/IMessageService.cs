using System;
using System.Collections.Generic;
using SocketApp.Model;
using Windows.Networking;

namespace SocketApp.Services
{
    /// <summary>
    /// Carries the chat between this player and one remote player, over TCP or UDP.
    /// </summary>
    public interface IMessageService
    {
        event EventHandler<ChatMessageReceivedEventArgs> ChatMessageReceived;
        event EventHandler<ConnectionReceivedEventArgs> ConnectionReceived;
        event EventHandler<PlayerJoinedEventArgs> PlayerJoined;
        event EventHandler<PlayerExitedEventArgs> PlayerExited;

        void Connect(Player me, string remoteHostName);
        void Disconnect();
        void Listen(Player me);
        void SendChatMessage(ChatMessage message);
        IReadOnlyList<HostName> GetHostNames();
    }
}
