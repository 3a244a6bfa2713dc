/*
 * Fills one grid row per virtual port from ConfigSettings, showing parity as its name in
 * PARITY_NAMES. On OK it reads every row back into four arrays, saves them and writes the config
 * file.
 */
using System;
using System.Windows.Forms;

namespace Brimeto.GpsDataFeedServiceClient
{
    /// <summary>
    /// Edits the name, enabled, baud rate and parity of the five virtual ports.
    /// OK stores them in ConfigSettings and the config file; Cancel changes nothing.
    /// </summary>
    public partial class FormConfig : Form
    {
        // System.IO.Ports.Parity, by value
        internal static readonly String[] PARITY_NAMES = { "None", "Odd", "Even", "Mark", "Space" };

        public FormConfig(bool _bFirstTime)
        {
            InitializeComponent();
            // Added before the rows so that each row's parity name is among the combo's choices.
            columnParity.Items.AddRange(PARITY_NAMES);

            for (int i = 0; i < ConfigSettings.MAXVPORTS; i++)
            {
                // Cells follow the column order; a stored parity of 2, for example, shows as
                // "Even".
                dataGridViewPorts.Rows.Add(i + 1, ConfigSettings.VPortNames[i], ConfigSettings.VPortEnabled[i],
                                           ConfigSettings.VPortBaudRates[i].ToString(), PARITY_NAMES[ConfigSettings.VPortParity[i]]);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            String[] names = new String[ConfigSettings.MAXVPORTS];
            bool[] enabled = new bool[ConfigSettings.MAXVPORTS];
            int[] baudRates = new int[ConfigSettings.MAXVPORTS];
            int[] parity = new int[ConfigSettings.MAXVPORTS];

            // All rows are converted before any Save call, so a baud-rate text that
            // Convert.ToInt32 rejects throws before any setting changes.
            for (int i = 0; i < ConfigSettings.MAXVPORTS; i++)
            {
                DataGridViewCellCollection cells = dataGridViewPorts.Rows[i].Cells;
                names[i] = Convert.ToString(cells[columnName.Index].Value);
                enabled[i] = Convert.ToBoolean(cells[columnEnabled.Index].Value);
                baudRates[i] = Convert.ToInt32(cells[columnBaudRate.Index].Value);
                // Maps the chosen name back to its index, for example "Even" to 2.
                parity[i] = Array.IndexOf(PARITY_NAMES, cells[columnParity.Index].Value);
            }

            ConfigSettings.SaveVportNames(names);
            ConfigSettings.SaveVportEnabled(enabled);
            ConfigSettings.SaveBaudRates(baudRates);
            ConfigSettings.SaveParity(parity);
            ConfigSettings.WrtieToFile();
        }
    }
}
