// Stand-in for the Windows Runtime: Windows.Networking over System.Net.Sockets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Networking
{
    public sealed class HostName
    {
        public HostName(string hostName) { DisplayName = hostName; }
        public string DisplayName { get; private set; }
        public override string ToString() { return DisplayName; }
    }
}

namespace Windows.Networking.Connectivity
{
    public static class NetworkInformation
    {
        /// <summary>This machine's name, then the addresses of its network interfaces.</summary>
        public static IReadOnlyList<HostName> GetHostNames()
        {
            var addresses = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address.ToString());
            return new[] { Dns.GetHostName() }.Concat(addresses).Distinct().Select(n => new HostName(n)).ToList();
        }
    }
}

namespace Windows.Networking.Sockets
{
    internal static class Port
    {
        /// <summary>
        /// Only a decimal port number works here, and a name such as http throws FormatException,
        /// whereas Windows also resolves service names to ports.
        /// </summary>
        public static int Of(string serviceName) { return int.Parse(serviceName); }
    }

    public sealed class StreamSocketInformation
    {
        internal StreamSocketInformation(IPEndPoint remote)
        {
            RemoteHostName = new HostName(remote.Address.ToString());
        }

        public HostName RemoteHostName { get; private set; }
    }

    public sealed class StreamSocket : IDisposable
    {
        private TcpClient _client;
        private DotNetStream _stream;

        public StreamSocket() { }

        internal StreamSocket(TcpClient client) { Attach(client); }

        private void Attach(TcpClient client)
        {
            _client = client;
            _stream = new DotNetStream(client.GetStream());
            Information = new StreamSocketInformation((IPEndPoint)client.Client.RemoteEndPoint);
        }

        public StreamSocketInformation Information { get; private set; }
        public IInputStream InputStream { get { return _stream; } }
        public IOutputStream OutputStream { get { return _stream; } }

        public IAsyncAction ConnectAsync(HostName remoteHostName, string remoteServiceName)
        {
            // The cancellation token goes unused, so Cancel on this action does not stop the
            // connect attempt, unlike Windows, where cancelling aborts it.
            return AsyncInfo.RunAction(async token =>
            {
                var client = new TcpClient();
                await client.ConnectAsync(remoteHostName.DisplayName, Port.Of(remoteServiceName));
                Attach(client);
            });
        }

        public void Dispose()
        {
            if (_client != null) _client.Close();
        }
    }

    public sealed class StreamSocketListenerConnectionReceivedEventArgs
    {
        internal StreamSocketListenerConnectionReceivedEventArgs(StreamSocket socket) { Socket = socket; }
        public StreamSocket Socket { get; private set; }
    }

    /// <summary>Listens on every address of this machine; each accepted connection raises ConnectionReceived.</summary>
    public sealed class StreamSocketListener : IDisposable
    {
        private TcpListener _listener;

        public event TypedEventHandler<StreamSocketListener, StreamSocketListenerConnectionReceivedEventArgs> ConnectionReceived;

        public IAsyncAction BindServiceNameAsync(string localServiceName)
        {
            // IPAddress.Any binds IPv4 addresses only in this stub, while the Windows listener
            // also accepts connections on IPv6 addresses.
            _listener = new TcpListener(IPAddress.Any, Port.Of(localServiceName));
            _listener.Start();
            Task.Run(Accept);
            return AsyncInfo.Completed();
        }

        private async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = await _listener.AcceptTcpClientAsync(); }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { return; }
                var handler = ConnectionReceived;
                if (handler != null)
                    handler(this, new StreamSocketListenerConnectionReceivedEventArgs(new StreamSocket(client)));
            }
        }

        public void Dispose()
        {
            if (_listener != null) _listener.Stop();
        }
    }

    public sealed class DatagramSocketMessageReceivedEventArgs
    {
        private readonly byte[] _datagram;

        internal DatagramSocketMessageReceivedEventArgs(IPEndPoint remote, byte[] datagram)
        {
            RemoteAddress = new HostName(remote.Address.ToString());
            RemotePort = remote.Port.ToString();
            _datagram = datagram;
        }

        public HostName RemoteAddress { get; private set; }
        public string RemotePort { get; private set; }

        public DataReader GetDataReader() { return new DataReader(_datagram); }
    }

    /// <summary>A UDP socket: each store to its output stream sends one datagram to the connected peer.</summary>
    public sealed class DatagramSocket : IDisposable
    {
        private UdpClient _client;

        public event TypedEventHandler<DatagramSocket, DatagramSocketMessageReceivedEventArgs> MessageReceived;

        public IOutputStream OutputStream { get { return new DatagramStream(_client); } }

        public IAsyncAction BindServiceNameAsync(string localServiceName)
        {
            Open(Port.Of(localServiceName));
            return AsyncInfo.Completed();
        }

        public IAsyncAction ConnectAsync(HostName remoteHostName, string remoteServiceName)
        {
            if (_client == null)
                Open(0);
            return AsyncInfo.RunAction(async token =>
            {
                var addresses = await Dns.GetHostAddressesAsync(remoteHostName.DisplayName);
                // Only an IPv4 address of the host is used here, and a host with none makes the
                // action fail, whereas the Windows socket also connects over IPv6.
                _client.Connect(new IPEndPoint(addresses.First(a => a.AddressFamily == AddressFamily.InterNetwork), Port.Of(remoteServiceName)));
            });
        }

        private void Open(int port)
        {
            _client = new UdpClient(port);
            Task.Run(Receive);
        }

        private async Task Receive()
        {
            while (true)
            {
                UdpReceiveResult result;
                try { result = await _client.ReceiveAsync(); }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { return; }
                var handler = MessageReceived;
                if (handler != null)
                    handler(this, new DatagramSocketMessageReceivedEventArgs(result.RemoteEndPoint, result.Buffer));
            }
        }

        public void Dispose()
        {
            if (_client != null) _client.Close();
        }

        private sealed class DatagramStream : ByteStream
        {
            private readonly UdpClient _client;
            public DatagramStream(UdpClient client) { _client = client; }
            public override Task<int> ReadAsync(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
            public override Task WriteAsync(byte[] bytes) { return _client.SendAsync(bytes, bytes.Length); }
        }
    }
}
