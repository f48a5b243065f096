/*
 * Opens a TCP stream to a peer in one of two ways: it connects out to a host on port 80, or it
 * listens on port 80 and adopts each accepted connection. One current socket is kept in _socket,
 * and the send methods here write to it. Connect and OnConnectionReceived both dispose and replace
 * that socket, and Disconnect releases both socket and listener. Messages are written with a
 * DataWriter over the socket's output stream and flushed by StoreAsync, so a socket must be set
 * before any send.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Windows.Storage.Streams;
using Windows.Networking;
using Windows.Networking.Sockets;

namespace SocketApp.Services
{
    /// <summary>
    /// Cast to Int32 as the first field of a binary message, so StartMoveForward is 0 and
    /// Enlistment is 7; reordering members changes the values sent.
    /// </summary>
    public enum MessageType
    {
        StartMoveForward, StartMoveBackward, StopMove, StartRotateCounterClockwise, StartRotateClockwise,
        StopRotate, Text, Enlistment
    }

    public class TcpStreamingSocketService : IMessageService
    {
        /// <summary>
        /// Used both as the remote port when connecting and as the local service name the listener
        /// binds to.
        /// </summary>
        public const string PortOrService = "80";
        private StreamSocket _socket;
        private StreamSocketListener _listener;

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;
        public event EventHandler<ConnectionReceivedEventArgs> ConnectionReceived;

        public async void Connect(string address)
        {
            HostName hostname = new HostName(address);

            // Replaces any previous socket, which is disposed; only the latest one is used for
            // sending.
            if (_socket != null)
                _socket.Dispose();
            _socket = new StreamSocket();
            // Connect is async void, so callers cannot await it; the greeting below is sent only
            // after ConnectAsync completes.
            await _socket.ConnectAsync(hostname, PortOrService);

            SendSimpleText("Hello!");
        }

        public void Disconnect()
        {
            if (_socket != null)
            {
                _socket.Dispose();
                // Nulling the fields lets a later Connect or accepted connection skip disposing an
                // already disposed socket.
                _socket = null;
            }
            if (_listener != null)
            {
                _listener.Dispose();
                _listener = null;
            }
        }

        public async void Listen()
        {
            _listener = new StreamSocketListener();
            _listener.ConnectionReceived += OnConnectionReceived;
            // Binds on every local interface at the port named by PortOrService.
            await _listener.BindServiceNameAsync(PortOrService);
        }

        private void OnConnectionReceived(StreamSocketListener sender, StreamSocketListenerConnectionReceivedEventArgs args)
        {
            // Each accepted connection replaces the current socket, which is disposed, so later
            // sends go to the most recent peer.
            if (_socket != null)
                _socket.Dispose();
            _socket = args.Socket;

            Debug.WriteLine("Connection received from " + _socket.Information.RemoteHostName.DisplayName + ":"
                + _socket.Information.RemotePort);

            if (ConnectionReceived != null)
                ConnectionReceived(this, new ConnectionReceivedEventArgs() { RemoteHost = _socket.Information.RemoteHostName.DisplayName });
        }

        private async void InternalSendMessage(MessageType id, double finalX, double finalY, double angle, byte[] remainingMessage)
        {
            var output = _socket.OutputStream;
            DataWriter writer = new DataWriter(output);

            // Fixed header of a 4-byte id then three 8-byte doubles, 28 bytes in all, followed by
            // any extra bytes with no length prefix; nothing is sent until StoreAsync.
            writer.WriteInt32((int)id);
            writer.WriteDouble(finalX);
            writer.WriteDouble(finalY);
            writer.WriteDouble(angle);
            if (remainingMessage != null && remainingMessage.Length > 0)
                writer.WriteBytes(remainingMessage);

            await writer.StoreAsync();
        }

        public async void SendSimpleText(string text)
        {
            var output = _socket.OutputStream;
            DataWriter writer = new DataWriter(output);
            // Only the encoded string bytes are written, with no length or message id before them.
            writer.WriteString(text);
            await writer.StoreAsync();
        }

        public void SendTextMessage(double finalX, double finalY, double angle, string message)
        {

        }

        public void SendEnlistment(double finalX, double finalY, double angle, string name, byte[] image)
        {

        }

        public void SendStartRotateCounterClockwise(double finalX, double finalY, double angle)
        {

        }

        public void SendStartRotateClockwise(double finalX, double finalY, double angle)
        {

        }

        public void SendStopRotating(double finalX, double finalY, double angle)
        {

        }

        public void SendStartMoveForward(double finalX, double finalY, double angle)
        {

        }

        public void SendStartMoveBackward(double finalX, double finalY, double angle)
        {

        }

        public void SendStopMoving(double finalX, double finalY, double angle)
        {

        }
    }
}
