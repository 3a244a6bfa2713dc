using System;
using System.Windows.Forms;

namespace Brimeto.GpsDataFeedServiceClient
{
    /// <summary>
    /// Shows each virtual port's number, name, enabled, baud rate, parity and whether it is opened.
    /// </summary>
    public partial class FormPortInfo : Form
    {
        public FormPortInfo(VirtualPort[] ports)
        {
            InitializeComponent();

            for (int i = 0; i < ports.Length; i++)
            {
                listViewPorts.Items.Add(new ListViewItem(new String[] { (i + 1).ToString(), ports[i].PortName,
                    ports[i].Enabled.ToString(), ports[i].BaudRate.ToString(),
                    FormConfig.PARITY_NAMES[ports[i].Parity], ports[i].IsOpened.ToString() }));
            }
        }
    }
}
