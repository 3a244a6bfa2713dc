/*
 * Connect opens the service's existing pipe, Write sends one framed request, Read waits for the
 * framed reply, and Close releases the handle. The framing matches the service's, so the server's
 * length-prefixed Read gets a request written here whole. m_handle is the only state; Close and
 * Dispose reset it, so closing twice does nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using Brimeto.GpsDataFeedServiceClient.InterProcessComm;

namespace Brimeto.GpsDataFeedServiceClient.NamedPipes
{
    /// <summary>
    /// The client end of the service's pipe \\server\pipe\name: one request and one reply a connection.
    /// A message on the pipe is its length (4 bytes, little-endian) followed by its UTF-8 bytes.
    /// </summary>
    public sealed class ClientPipeConnection : IInterProcessConnection
    {
        private string m_pipeName;
        private IntPtr m_handle = NamedPipeNative.INVALID_HANDLE_VALUE;

        public ClientPipeConnection(string name, string server)
        {
            // A server of "." names the local machine, as in \\.\pipe\name.
            m_pipeName = @"\\" + server + @"\pipe\" + name;
        }

        public void Connect()
        {
            // OPEN_EXISTING fails unless the service has a pipe instance open; the Win32 error
            // code travels in the NamedPipeIOException.
            m_handle = NamedPipeNative.CreateFile(m_pipeName, NamedPipeNative.GENERIC_READ | NamedPipeNative.GENERIC_WRITE,
                0, IntPtr.Zero, NamedPipeNative.OPEN_EXISTING, 0, IntPtr.Zero);
            if (m_handle == NamedPipeNative.INVALID_HANDLE_VALUE)
            {
                int error = Marshal.GetLastWin32Error();
                throw new NamedPipeIOException("Error connecting to pipe " + m_pipeName + ". Internal error: " + error, error);
            }
        }

        public void Write(string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            byte[] message = new byte[4 + body.Length];
            BitConverter.GetBytes(body.Length).CopyTo(message, 0);
            body.CopyTo(message, 4);
            uint written;
            // A short write counts as failure, the same rule the server's Write keeps.
            if (!NamedPipeNative.WriteFile(m_handle, message, (uint)message.Length, out written, IntPtr.Zero)
                || written != message.Length)
            {
                int error = Marshal.GetLastWin32Error();
                throw new NamedPipeIOException("Error writing to pipe. Internal error: " + error, error);
            }
        }

        public string Read()
        {
            // The length comes straight from the server's prefix; a reply of length 0 reads no
            // body and returns the empty string.
            int length = BitConverter.ToInt32(ReadBytes(4), 0);
            return Encoding.UTF8.GetString(ReadBytes(length));
        }

        public void Close()
        {
            if (m_handle != NamedPipeNative.INVALID_HANDLE_VALUE)
            {
                NamedPipeNative.CloseHandle(m_handle);
                m_handle = NamedPipeNative.INVALID_HANDLE_VALUE;
            }
        }

        public void Dispose()
        {
            Close();
        }

        private byte[] ReadBytes(int count)
        {
            byte[] data = new byte[count];
            byte[] buffer = new byte[count];
            int done = 0;
            while (done < count)
            {
                uint read;
                // ReadFile may deliver fewer bytes than requested, so the loop asks only for the
                // rest, and a zero-byte read throws instead of looping.
                if (!NamedPipeNative.ReadFile(m_handle, buffer, (uint)(count - done), out read, IntPtr.Zero) || read == 0)
                {
                    int error = Marshal.GetLastWin32Error();
                    throw new NamedPipeIOException("Error reading from pipe. Internal error: " + error, error);
                }
                Array.Copy(buffer, 0, data, done, (int)read);
                done += (int)read;
            }
            return data;
        }
    }
}
