/*
 * A handle is created by Create, then used by Connect, Read and Write, then Disconnect, and
 * Connect again for the next client, until Close. Connect, Disconnect and Close record each step
 * in the handle's State. Failed Win32 calls become an IOException carrying the last Win32 error.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Brimeto.GpsDataFeedService.InterProcessComm;

namespace Brimeto.GpsDataFeedService.NamedPipes
{
    /// <summary>
    /// The server's named-pipe operations over the Win32 calls of NamedPipeNative.
    /// A message on the pipe is its length (4 bytes, little-endian) followed by its UTF-8 bytes.
    /// </summary>
    public sealed class NamedPipeWrapper
    {
        /// <summary>
        /// Creates the pipe \\.\pipe\name. A secure pipe gets a security descriptor with a NULL DACL,
        /// so that the tray program of any account may connect to the service.
        /// </summary>
        public static PipeHandle Create(string name, uint outBuffer, uint inBuffer, bool secure)
        {
            SECURITY_ATTRIBUTES sa = new SECURITY_ATTRIBUTES();
            sa.nLength = Marshal.SizeOf(sa);
            GCHandle sdHandle = new GCHandle();
            if (secure)
            {
                SECURITY_DESCRIPTOR sd = new SECURITY_DESCRIPTOR();
                NamedPipeNative.InitializeSecurityDescriptor(ref sd, NamedPipeNative.SECURITY_DESCRIPTOR_REVISION);
                NamedPipeNative.SetSecurityDescriptorDacl(ref sd, true, IntPtr.Zero, false);
                // Pinned so the descriptor's address stays fixed while CreateNamedPipe reads it;
                // it is freed right after the call, whether the call succeeded or not.
                sdHandle = GCHandle.Alloc(sd, GCHandleType.Pinned);
                sa.lpSecurityDescriptor = sdHandle.AddrOfPinnedObject();
            }

            PipeHandle handle = new PipeHandle();
            // Byte mode keeps no message boundaries, which is why every message carries its length
            // prefix.
            handle.Handle = NamedPipeNative.CreateNamedPipe(@"\\.\pipe\" + name, NamedPipeNative.PIPE_ACCESS_DUPLEX,
                NamedPipeNative.PIPE_TYPE_BYTE | NamedPipeNative.PIPE_READMODE_BYTE | NamedPipeNative.PIPE_WAIT,
                NamedPipeNative.PIPE_UNLIMITED_INSTANCES, outBuffer, inBuffer, NamedPipeNative.NMPWAIT_WAIT_FOREVER, ref sa);
            // A default GCHandle is not allocated, so for a non-secure pipe nothing is freed.
            if (sdHandle.IsAllocated)
            {
                sdHandle.Free();
            }
            if (handle.Handle == NamedPipeNative.INVALID_HANDLE_VALUE)
            {
                throw new IOException("Error creating named pipe " + name + ". Internal error: " + Marshal.GetLastWin32Error());
            }
            return handle;
        }

        // Waits for a client to connect.
        public static void Connect(PipeHandle handle)
        {
            // Set before the blocking call; if ConnectNamedPipe fails, the state stays
            // WaitingForClient.
            handle.State = InterProcessConnectionState.WaitingForClient;
            if (!NamedPipeNative.ConnectNamedPipe(handle.Handle, IntPtr.Zero))
            {
                throw new IOException("Error connecting a client to the pipe. Internal error: " + Marshal.GetLastWin32Error());
            }
            handle.State = InterProcessConnectionState.ConnectedToClient;
        }

        public static void Disconnect(PipeHandle handle)
        {
            NamedPipeNative.DisconnectNamedPipe(handle.Handle);
            handle.State = InterProcessConnectionState.Disconnected;
        }

        public static void Close(PipeHandle handle)
        {
            if (handle.Handle != NamedPipeNative.INVALID_HANDLE_VALUE)
            {
                NamedPipeNative.CloseHandle(handle.Handle);
                // Resetting the handle makes a second Close do nothing.
                handle.Handle = NamedPipeNative.INVALID_HANDLE_VALUE;
                handle.State = InterProcessConnectionState.Closed;
            }
        }

        public static string Read(PipeHandle handle, int maxBytes)
        {
            int length = BitConverter.ToInt32(ReadBytes(handle, 4), 0);
            // Example: a prefix of 04 00 00 00 gives length 4, and the next 4 bytes are decoded as
            // UTF-8; a prefix of 0 yields the empty string.
            if (length < 0 || length > maxBytes)
            {
                throw new IOException("Message of " + length + " bytes on the pipe, at most " + maxBytes + " are read");
            }
            return Encoding.UTF8.GetString(ReadBytes(handle, length));
        }

        public static void Write(PipeHandle handle, string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            byte[] message = new byte[4 + body.Length];
            // BitConverter uses the machine's byte order, which is little-endian on x86 and x64;
            // "NMEA" goes out as 04 00 00 00 4E 4D 45 41.
            BitConverter.GetBytes(body.Length).CopyTo(message, 0);
            body.CopyTo(message, 4);
            uint written;
            // A partial write counts as failure, so a message is either written whole or an
            // IOException is thrown.
            if (!NamedPipeNative.WriteFile(handle.Handle, message, (uint)message.Length, out written, IntPtr.Zero)
                || written != message.Length)
            {
                throw new IOException("Error writing to the pipe. Internal error: " + Marshal.GetLastWin32Error());
            }
        }

        private static byte[] ReadBytes(PipeHandle handle, int count)
        {
            byte[] data = new byte[count];
            byte[] buffer = new byte[count];
            int done = 0;
            while (done < count)
            {
                uint read;
                // ReadFile may return fewer bytes than asked, so the loop requests only what is
                // still missing, and a zero-byte read throws instead of looping. Example: count 4
                // read as 3, then 1, fills data[0..2], then data[3].
                if (!NamedPipeNative.ReadFile(handle.Handle, buffer, (uint)(count - done), out read, IntPtr.Zero) || read == 0)
                {
                    throw new IOException("Error reading from the pipe. Internal error: " + Marshal.GetLastWin32Error());
                }
                Array.Copy(buffer, 0, data, done, (int)read);
                done += (int)read;
            }
            return data;
        }
    }
}
