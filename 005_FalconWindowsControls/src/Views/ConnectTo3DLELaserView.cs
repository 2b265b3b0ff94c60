/*
 * Lets the user pick an encoder COM port from a list and asks the owner to connect. The owner sets
 * AvailableComPorts and EncoderComPort and then calls Initialize. Choosing an entry writes back
 * EncoderComPort, and the Connect button raises Connect.
 */
namespace Falcon.Windows.Controls.Views
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Falcon.Core.Interfaces.View;

    public partial class ConnectTo3DLELaserView : UserControl, IConnectToLT3DLELaserView
    {
        public ConnectTo3DLELaserView()
        {
            this.InitializeComponent();
        }

        public List<string> AvailableComPorts { private get; set; }
        public string LaserComPort { get; set; }
        public string EncoderComPort { get; set; }
        public event EventHandler Connect;

        public void Initialize()
        {
            // Appends every port to the box, so AvailableComPorts must be set first; the stored
            // port is selected only if it matches an item.
            this.AvailableComPorts.ForEach(x => this.EncoderComPortCB.Items.Add(x));
            this.EncoderComPortCB.SelectedItem = this.EncoderComPort;
        }

        public bool ChangesAllowed
        {
            set
            {
                EncoderComPortCB.Enabled = value;
                ConnectPB.Enabled = value;
            }
        }

        private void ConnectPB_Click(object sender, EventArgs e)
        {
            // Connect is raised only when both LaserComPort and EncoderComPort are non-empty;
            // otherwise the click does nothing.
            if (!string.IsNullOrEmpty(this.LaserComPort) && !string.IsNullOrEmpty(this.EncoderComPort))
            {
                var handler = this.Connect;
                if (handler != null) handler(this, EventArgs.Empty);
            }
        }

        private void EncoderComPortCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SelectComPort(EncoderComPortCB, s => { this.EncoderComPort = s; });
        }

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
