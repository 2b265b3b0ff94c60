/*
 * Lets the user pick laser and encoder COM ports from one shared list and asks the owner to
 * connect. The owner sets AvailableComPorts and the stored ports, then calls Initialize. Picking
 * an entry in either box writes back its port, and the Connect button raises Connect once both
 * ports are set.
 */
namespace Falcon.Windows.Controls.Views
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Falcon.Core.Interfaces.View;

    public partial class ConnectTo3DLaserView : UserControl, IConnectToLT3DLaserView
    {
        public ConnectTo3DLaserView()
        {
            this.InitializeComponent();
        }

        public List<string> AvailableComPorts { private get; set; }
        public string LaserComPort { get; set; }
        public string EncoderComPort { get; set; }
        public event EventHandler Connect;
        public List<AvailableSocket> AvailableSockets { private get; set; }
        public string Socket { get; set; }

        public void Initialize()
        {
            // Both boxes are filled from the same list; items are appended, and a stored port is
            // selected only if it matches an item.
            this.AvailableComPorts.ForEach(x => this.LaserComPortCB.Items.Add(x));
            this.AvailableComPorts.ForEach(x => this.EncoderComPortCB.Items.Add(x));
            this.LaserComPortCB.SelectedItem = this.LaserComPort;
            this.EncoderComPortCB.SelectedItem = this.EncoderComPort;
        }

        /// <summary>
        /// Write-only: enables or disables both boxes and the button together.
        /// </summary>
        public bool ChangesAllowed
        {
            set
            {
                LaserComPortCB.Enabled = value;
                EncoderComPortCB.Enabled = value;
                ConnectPB.Enabled = value;
            }
        }

        private void ConnectPB_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.LaserComPort) && !string.IsNullOrEmpty(this.EncoderComPort))
            {
                var handler = this.Connect;
                if (handler != null) handler(this, EventArgs.Empty);
            }
        }

        private void LaserComPortCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SelectComPort(LaserComPortCB, s => { this.LaserComPort = s; });
        }

        private void EncoderComPortCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SelectComPort(EncoderComPortCB, s => { this.EncoderComPort = s; });
        }

        /// <summary>
        /// SelectedItem is null when nothing is chosen, so an empty selection leaves the stored
        /// port unchanged.
        /// </summary>
        private void SelectComPort(ComboBox comboBox, Action<string> setPort)
        {
            var comPort = comboBox.SelectedItem as string;
            if (!string.IsNullOrEmpty(comPort))
            {
                setPort(comPort);
            }
        }
    }
}
