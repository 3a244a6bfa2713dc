/*
 * Wraps one server-side pipe handle and forwards reads and writes to NamedPipeWrapper, refusing
 * both once the connection is disposed. Subclasses supply Connect and Close, and Dispose closes
 * the handle at most once.
 */
using System;

namespace Brimeto.GpsDataFeedService.NamedPipes
{
    /// <summary>
    /// Base of the pipe connections: holds the pipe's handle, reads a request and writes a reply.
    /// </summary>
    public abstract class APipeConnection : IDisposable
    {
        protected PipeHandle Handle = new PipeHandle();
        protected string Name;
        protected int maxReadBytes;
        /// <summary>
        /// Set by the first Dispose; later Dispose calls do nothing, and Read or Write throw
        /// ObjectDisposedException.
        /// </summary>
        protected bool disposed = false;

        public string Read()
        {
            CheckIfDisposed();
            // maxReadBytes caps the length prefix, so a longer message throws IOException before
            // its body is read.
            return NamedPipeWrapper.Read(Handle, maxReadBytes);
        }

        public void Write(string text)
        {
            CheckIfDisposed();
            NamedPipeWrapper.Write(Handle, text);
        }

        public abstract void Connect();

        public abstract void Close();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                NamedPipeWrapper.Close(Handle);
                disposed = true;
            }
        }

        public void CheckIfDisposed()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("The pipe connection " + Name + " is disposed");
            }
        }
    }
}
