// Stand-in for the Windows Runtime: Windows.Storage.Streams over .NET streams. DataReader and
// DataWriter use UTF-8 and big-endian byte order, as their defaults are on Windows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
    public enum InputStreamOptions { None = 0, Partial = 1, ReadAhead = 2 }

    public interface IInputStream : IDisposable { }

    public interface IOutputStream : IDisposable { }

    public interface IRandomAccessStream : IInputStream, IOutputStream
    {
        ulong Size { get; }
    }

    /// <summary>The stand-in's byte streams: a socket's, a datagram socket's, a file's.</summary>
    internal abstract class ByteStream : IRandomAccessStream
    {
        public virtual ulong Size { get { throw new NotSupportedException(); } }
        public abstract Task<int> ReadAsync(byte[] buffer, int offset, int count);
        public abstract Task WriteAsync(byte[] bytes);
        public virtual void Dispose() { }
    }

    internal sealed class DotNetStream : ByteStream
    {
        private readonly Stream _stream;
        public DotNetStream(Stream stream) { _stream = stream; }
        public override ulong Size { get { return (ulong)_stream.Length; } }
        public override Task<int> ReadAsync(byte[] buffer, int offset, int count) { return _stream.ReadAsync(buffer, offset, count); }
        public override async Task WriteAsync(byte[] bytes) { await _stream.WriteAsync(bytes, 0, bytes.Length); await _stream.FlushAsync(); }
        public override void Dispose() { _stream.Dispose(); }
    }

    public sealed class DataReader : IDisposable
    {
        private readonly ByteStream _stream;
        private readonly List<byte> _buffer = new List<byte>();

        public DataReader(IInputStream inputStream)
        {
            _stream = (ByteStream)inputStream;
        }

        internal DataReader(byte[] loaded)
        {
            _buffer.AddRange(loaded);
        }

        public InputStreamOptions InputStreamOptions { get; set; }

        public uint UnconsumedBufferLength { get { return (uint)_buffer.Count; } }

        /// <summary>
        /// Loads count bytes from the stream, fewer when the stream ends. With Partial it completes
        /// after the first read that gives anything. Completes with the number of bytes loaded, 0
        /// at the end of the stream.
        /// </summary>
        public IAsyncOperation<uint> LoadAsync(uint count)
        {
            return AsyncInfo.Run(async token =>
            {
                var chunk = new byte[count];
                uint loaded = 0;
                while (loaded < count)
                {
                    int read = await _stream.ReadAsync(chunk, 0, (int)(count - loaded));
                    if (read == 0)
                        break;
                    for (var i = 0; i < read; i++) _buffer.Add(chunk[i]);
                    loaded += (uint)read;
                    if (InputStreamOptions == InputStreamOptions.Partial)
                        break;
                }
                return loaded;
            });
        }

        private byte[] Take(uint count)
        {
            if (count > _buffer.Count)
                throw new InvalidOperationException("The buffer holds fewer bytes than are read.");
            var bytes = _buffer.GetRange(0, (int)count).ToArray();
            _buffer.RemoveRange(0, (int)count);
            return bytes;
        }

        public int ReadInt32()
        {
            var bytes = Take(4);
            return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
        }

        public string ReadString(uint codeUnitCount)
        {
            return Encoding.UTF8.GetString(Take(codeUnitCount));
        }

        public void Dispose()
        {
            if (_stream != null) _stream.Dispose();
        }
    }

    public sealed class DataWriter : IDisposable
    {
        private readonly ByteStream _stream;
        private readonly MemoryStream _buffer = new MemoryStream();

        public DataWriter(IOutputStream outputStream)
        {
            // As with DataReader, any IOutputStream that is not a ByteStream throws
            // InvalidCastException here, unlike Windows.
            _stream = (ByteStream)outputStream;
        }

        public void WriteInt32(int value)
        {
            _buffer.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
        }

        public uint WriteString(string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value);
            _buffer.Write(bytes, 0, bytes.Length);
            return (uint)bytes.Length;
        }

        public uint MeasureString(string value)
        {
            return (uint)Encoding.UTF8.GetByteCount(value);
        }

        /// <summary>Writes what was buffered to the stream; completes with the number of bytes.</summary>
        public IAsyncOperation<uint> StoreAsync()
        {
            var bytes = _buffer.ToArray();
            _buffer.SetLength(0);
            return AsyncInfo.Run(async token =>
            {
                await _stream.WriteAsync(bytes);
                return (uint)bytes.Length;
            });
        }

        public void Dispose()
        {
            _stream.Dispose();
        }
    }

    public sealed class RandomAccessStreamReference
    {
        private readonly string _path;

        private RandomAccessStreamReference(string path) { _path = path; }

        public static RandomAccessStreamReference CreateFromFile(StorageFile file)
        {
            return new RandomAccessStreamReference(file.Path);
        }

        public IAsyncOperation<IRandomAccessStream> OpenReadAsync()
        {
            return AsyncInfo.Run(token => Task.FromResult((IRandomAccessStream)new DotNetStream(File.OpenRead(_path))));
        }
    }
}
