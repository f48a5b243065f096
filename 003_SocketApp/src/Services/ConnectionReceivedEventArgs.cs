/*
 * Pairs a player with a host name so a connection-received event can pass both to its handlers.
 */
using SocketApp.Model;
using System;
using Windows.Networking;

namespace SocketApp.Services
{
    public class ConnectionReceivedEventArgs : EventArgs
    {
        public Player Player { get; private set; }
        public HostName HostName { get; private set; }

        public ConnectionReceivedEventArgs(Player player, HostName hostName)
        {
            Player = player;
            HostName = hostName;
        }
    }
}
