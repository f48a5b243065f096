using Windows.Networking;
using Windows.Networking.Sockets;
using SocketApp.Model;

namespace SocketApp.Services
{
    /// <summary>
    /// Possible types of messages that are sent over the wire.
    /// </summary>
    public enum WireMessageType
    {
        /// <summary>
        /// A chat message.
        /// </summary>
        ChatMessage,
        /// <summary>
        /// Joins the party.
        /// </summary>
        PlayerJoin,
        /// <summary>
        /// Removes the player.
        /// </summary>
        PlayerLeave
    }
}
