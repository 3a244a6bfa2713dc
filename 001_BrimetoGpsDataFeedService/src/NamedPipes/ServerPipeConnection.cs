using Brimeto.GpsDataFeedService.InterProcessComm;

namespace Brimeto.GpsDataFeedService.NamedPipes
{
    /// <summary>
    /// Encapsulates the NamedPipeServer functionality. Provides the connection entry point to a pipe client.
    /// But does not allow reading or writing. 
    /// 
    /// </summary>
    public sealed class ServerPipeConnection : APipeConnection
    {
        /// <summary>
        /// Disconnect a connected client pipe. This does not close the pipe but waits for another
        /// client to connect to this pipe
        /// </summary>
        public void Disconnect()
        {
            CheckIfDisposed();
            NamedPipeWrapper.Disconnect( this.Handle );
        }
        /// <summary>
        /// Closes the pipe instance.
        /// </summary>
        public override void Close()
        {
            CheckIfDisposed();
            NamedPipeWrapper.Close( this.Handle );
        }
        /// <summary>
        /// Creation of the server pipe instance is encapsulated within the constructor.
        /// The Pipe creation includes creation of the pipe handle of kind overlapped. This pipe handle
        /// is asynchronous. 
        /// </summary>
        /// <param name="name">Pipe name, this is based on a convention '\pipe\<name>'</param>
        /// <param name="outBuffer">Size of the out buffer</param>
        /// <param name="inBuffer">Size of the in buffer</param>        
        public ServerPipeConnection(string name, uint outBuffer, uint inBuffer, int maxReadBytes )
        {
            this.Name = name;
            this.Handle = NamedPipeWrapper.Create( name, outBuffer, inBuffer, true );
            this.maxReadBytes = maxReadBytes;
        }

        public ServerPipeConnection(string name, uint outBuffer, uint inBuffer, int maxReadBytes, bool secure)
        {
            this.Name = name;
            this.Handle = NamedPipeWrapper.Create(name, outBuffer, inBuffer, secure);
            this.maxReadBytes = maxReadBytes;
        }

        public override void Connect()
        {
            CheckIfDisposed();
            NamedPipeWrapper.Connect( this.Handle );
        }
        /// <summary>
        /// 1. Deletes all managed resources first
        /// 2. Releases only those unmanaged resources that are expensive.
        /// 3. This destructor can be expensive if it tries to clean up expensive unmanaged resources. Thus in case of critical situations
        /// it is recommended to release unmanaged resources using the DIspose() or use the Using{} clause in C#.
        /// </summary>
        ~ServerPipeConnection()
        {
            Dispose( false );
        }
    }
}
