using System;
using Brimeto.GpsDataFeedService.InterProcessComm;

namespace Brimeto.GpsDataFeedService.NamedPipes {
    /// <summary>
    /// This class encapsulates the handle that is returned by a native API from a native DLL.
    /// The purpose of this class is twofold, firstly it provides explicit control over this
    /// handle as it is an IntPtr. APIs that need this handle are implemented as class
    /// methods so that the controlling class need not pass the handle around.
    /// This is because the SafeHandles are not available under .Net Framework CF v 2.0.
    /// Secondly even with the introduction of SafeHandles under .Net Compact Framework V3.5
    /// the .Net wrappers are not available for all the named pipe APIs.
    /// Having .Net wrappers over handling of these pipes maintains symmetry of the code. 
    /// </summary>
    public sealed class PipeHandle {

        /// <summary>
        /// This is the default constructor to create an invalid handle.
        /// An invalid handle is represented by -1
        /// </summary>
        public PipeHandle() {
            Handle = new IntPtr( -1 );
            State = InterProcessConnectionState.NotSet;
        }
        public PipeHandle( int hnd ) {
            Handle = new IntPtr( hnd );
            State = InterProcessConnectionState.NotSet;
        }
        public PipeHandle( int hnd , InterProcessConnectionState state )
        {
            Handle = new IntPtr( hnd );
            State = state;
        }
        /// <summary>
        /// Represents IntPtr handle for the pipe
        /// </summary>
        public System.IntPtr Handle;
        /// <summary>
        /// Represents the pipe state, whether ready to read, ready to write etc.
        /// </summary>
        public InterProcessConnectionState State;
        
    }
}
