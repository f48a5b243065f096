/*
 * Wraps one received chat message so a chat-received event can hand it to handlers.
 */
using SocketApp.Model;
using System;

namespace SocketApp.Services
{
    public class ChatMessageReceivedEventArgs : EventArgs
    {
        public ChatMessage Message { get; private set; }

        public ChatMessageReceivedEventArgs(ChatMessage message)
        {
            Message = message;
        }
    }
}
