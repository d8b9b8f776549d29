using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace TortaRo
{
    /// <summary>
    /// TCP transport under ProtocolClient. It connects on the first message, sends each message
    /// behind its own length prefix and waits for exactly one reply framed the same way. One
    /// request/reply pair runs at a time. Any transport failure returns null and drops the
    /// connection, so the next message connects again.
    /// </summary>
    internal sealed class Client
    {
        private readonly IPAddress address;

        private readonly ushort port;

        private readonly object syncLock = new object();

        private TcpClient connection;

        private NetworkStream stream;

        public Client(IPAddress address, ushort port)
        {
            this.address = address;
            this.port = port;
        }

        /// <summary>
        /// Sends one message and returns the reply bytes, or null when the connection or the
        /// exchange fails. The operation does not change how the message travels.
        /// </summary>
        public byte[] SendMessage(byte[] message, ConnectionOperation operation)
        {
            lock (syncLock)
            {
                try
                {
                    if (connection == null)
                    {
                        connection = new TcpClient(address.AddressFamily);
                        connection.NoDelay = true;
                        connection.Connect(address, port);
                        stream = connection.GetStream();
                    }
                    WriteFrame(stream, message);
                    byte[] reply = ReadFrame(stream);
                    if (reply == null)
                    {
                        Close();
                    }
                    return reply;
                }
                catch (IOException)
                {
                    Close();
                    return null;
                }
                catch (SocketException)
                {
                    Close();
                    return null;
                }
                catch (ObjectDisposedException)
                {
                    Close();
                    return null;
                }
            }
        }

        private void Close()
        {
            if (connection != null)
            {
                connection.Close();
            }
            connection = null;
            stream = null;
        }

        /// <summary>
        /// Writes a frame: the length as a little-endian int, then the bytes.
        /// </summary>
        internal static void WriteFrame(Stream output, byte[] data)
        {
            byte[] frame = new byte[data.Length + 4];
            BitConverter.GetBytes(data.Length).CopyTo(frame, 0);
            data.CopyTo(frame, 4);
            output.Write(frame, 0, frame.Length);
            output.Flush();
        }

        /// <summary>
        /// Reads one frame written by WriteFrame. Returns null when the stream ends before the
        /// frame is complete or the length is negative.
        /// </summary>
        internal static byte[] ReadFrame(Stream input)
        {
            byte[] header = ReadExactly(input, 4);
            if (header == null)
            {
                return null;
            }
            int length = BitConverter.ToInt32(header, 0);
            if (length < 0)
            {
                return null;
            }
            return ReadExactly(input, length);
        }

        private static byte[] ReadExactly(Stream input, int count)
        {
            byte[] data = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = input.Read(data, offset, count - offset);
                if (read == 0)
                {
                    return null;
                }
                offset += read;
            }
            return data;
        }
    }
}
