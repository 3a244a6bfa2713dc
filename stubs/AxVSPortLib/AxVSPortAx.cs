// Stand-in for the AxVSPortLib virtual serial port control (an ActiveX control of a device driver).
// A created port is the file named after the port in the folder PortFolder ($TMPDIR/vsport, by
// default /tmp/vsport); WriteStr appends to it, Delete removes it.
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace AxVSPortLib
{
    public class AxVSPortAx : Control, ISupportInitialize
    {
        public static readonly string PortFolder = Path.Combine(Path.GetTempPath(), "vsport");

        private string m_portFile;

        public AxHost.State OcxState { get; set; }

        public bool DeleteOnExit { get; set; }

        public int Baudrate { get; set; }

        public bool IsOpened
        {
            get { return m_portFile != null; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        // Creates the port; false when a port of that name exists already.
        public bool CreatePort(string portName)
        {
            string file = Path.Combine(PortFolder, portName);
            if (File.Exists(file))
            {
                return false;
            }
            Directory.CreateDirectory(PortFolder);
            File.WriteAllText(file, "");
            m_portFile = file;
            return true;
        }

        // Attaches to an existing port.
        public bool Attach(string portName)
        {
            string file = Path.Combine(PortFolder, portName);
            m_portFile = File.Exists(file) ? file : null;
            return m_portFile != null;
        }

        public bool Delete()
        {
            if (m_portFile == null)
            {
                return false;
            }
            File.Delete(m_portFile);
            m_portFile = null;
            return true;
        }

        public bool ResetBus()
        {
            return true;
        }

        public bool WriteStr(string text)
        {
            if (m_portFile == null)
            {
                return false;
            }
            File.AppendAllText(m_portFile, text);
            return true;
        }

        public void PurgeQueue()
        {
        }
    }
}
