/*
 * Declares the class UdpSocketService, which has no members.
 */
using Windows.Networking.Sockets;
using Windows.Networking;
using Windows.Storage.Streams;

namespace SocketApp.Services
{
    class UdpSocketService
    {
    }
}
