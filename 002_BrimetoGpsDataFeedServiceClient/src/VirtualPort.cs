using System.Windows.Forms;
using AxVSPortLib;

namespace Brimeto.GpsDataFeedServiceClient
{
    /// <summary>
    /// Virtual Port Class contains the information of a virtual serial port
    /// This class is used in the COM port manager and part route manager
    /// to open the serial port and receive data from it.
    /// Please note, the purpose of using the serial port object to open
    /// the (virtual serial) port is that we need to close this port when
    /// the app is closed.
    /// </summary>
    public class VirtualPort
    {
        private int m_iPortNum;

        private string m_sPortName;     //virtual port name

        private int m_parity;

        bool m_bEnabled = true;     //true if the virtual ports is enabled

        int m_baudrate = 2400;

        private AxVSPortAx m_vPort;     //the serial port object

        public VirtualPort(AxVSPortAx vPort)
        {
            m_vPort = vPort;
            m_vPort.DeleteOnExit = true;
        }

        public VirtualPort(AxVSPortAx vPort, int _portNum)
        {
            m_vPort = vPort;
            m_iPortNum = _portNum;
            m_vPort.DeleteOnExit = true;
        }

        /// <summary>
        /// Create the virtual (serial) port, or attach to it if it already exists.
        /// </summary>
        public bool Open()
        {
            if (m_sPortName == null || m_sPortName == "")
            {
                MessageBox.Show("Select a COM port name for Virtual Port " + m_iPortNum);
                return false;
            }

            if (!m_vPort.CreatePort(m_sPortName))
            {
                if (!m_vPort.Attach(m_sPortName))
                {
                    MessageBox.Show("Opening a COM port for Virutal Port " + m_iPortNum + " failed.  Please close other application using the COM port then restart this application");
                    return false;
                }
            }

            m_vPort.Baudrate = BaudRate;

            return true;
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        public int BaudRate
        {
            get { return m_baudrate; }
            set { m_baudrate = value; }
        }

        public int Parity
        {
            get { return m_parity; }
            set { m_parity = value; }
        }

        public string PortName
        {
            get { return m_sPortName; }
            set { m_sPortName = value; }
        }

        public AxVSPortAx Port
        {
            get { return m_vPort; }
            set { m_vPort = value; }
        }

        public bool IsOpened
        {
            get { return m_vPort.IsOpened; }
        }
    }
}
