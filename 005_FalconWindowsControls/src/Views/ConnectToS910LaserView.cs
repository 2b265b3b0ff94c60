using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core.Interfaces.View;
using Leica.Disto.Networking.PlatformWindowsNet;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// Connects to the sensor over USB or Wi-Fi: Scan lists the Wi-Fi networks found, the chosen one is
    /// used to connect wirelessly; the interface and network used last time are shown.
    /// </summary>
    public class ConnectToS910LaserView : UserControl, IConnectToS910LaserView
    {
        private Button USBConnectPB;
        private Button WirelessConnectPB;
        private Button ScanPB;
        private ListBox NetworksLB;
        private Label PreviousInterfaceST;
        private TextBox PreviousInterfaceET;
        private Label PreviousSSIDST;
        private TextBox PreviousSSIDET;

        public ConnectToS910LaserView()
        {
            InitializeComponent();
            AvailableWiFiConnections = new List<WlanInterfaceWithNetwork>();
        }

        public event EventHandler ConnectWireless;
        public event EventHandler ConnectUSB;
        public event EventHandler ScanWifi;

        public List<WlanInterfaceWithNetwork> AvailableWiFiConnections { get; set; }

        public WlanInterfaceWithNetwork SelectedNetwork
        {
            get { return NetworksLB.SelectedItem as WlanInterfaceWithNetwork; }
            set { NetworksLB.SelectedItem = value; }
        }

        public void Initialize()
        {
            ShowNetworks();
        }

        public bool ChangesAllowed
        {
            set
            {
                USBConnectPB.Enabled = value;
                WirelessConnectPB.Enabled = value;
                ScanPB.Enabled = value;
            }
        }

        public string PreviousInterface
        {
            set { PreviousInterfaceET.Text = value; }
        }

        public string PreviousSSID
        {
            set { PreviousSSIDET.Text = value; }
        }

        private void ShowNetworks()
        {
            NetworksLB.Items.Clear();
            foreach (var network in AvailableWiFiConnections) NetworksLB.Items.Add(network);
        }

        private void ScanPB_Click(object sender, EventArgs e)
        {
            ScanWifi?.Invoke(this, EventArgs.Empty);
            ShowNetworks();
        }

        private void InitializeComponent()
        {
            this.USBConnectPB = new Button { Name = "USBConnectPB", Text = "Connect USB", Location = new Point(12, 12), Size = new Size(130, 30) };
            this.USBConnectPB.Click += (s, e) => ConnectUSB?.Invoke(this, EventArgs.Empty);
            this.ScanPB = new Button { Name = "ScanPB", Text = "Scan Wi-Fi", Location = new Point(12, 52), Size = new Size(130, 30) };
            this.ScanPB.Click += this.ScanPB_Click;
            this.NetworksLB = new ListBox { Name = "NetworksLB", Location = new Point(150, 52), Size = new Size(380, 120) };
            this.WirelessConnectPB = new Button { Name = "WirelessConnectPB", Text = "Connect Wi-Fi", Location = new Point(12, 92), Size = new Size(130, 30) };
            this.WirelessConnectPB.Click += (s, e) => ConnectWireless?.Invoke(this, EventArgs.Empty);
            this.PreviousInterfaceST = new Label { Name = "PreviousInterfaceST", Text = "Previous Interface:", Location = new Point(12, 190), Size = new Size(130, 20) };
            this.PreviousInterfaceET = new TextBox { Name = "PreviousInterfaceET", ReadOnly = true, Location = new Point(150, 187), Size = new Size(380, 20) };
            this.PreviousSSIDST = new Label { Name = "PreviousSSIDST", Text = "Previous Network:", Location = new Point(12, 220), Size = new Size(130, 20) };
            this.PreviousSSIDET = new TextBox { Name = "PreviousSSIDET", ReadOnly = true, Location = new Point(150, 217), Size = new Size(380, 20) };
            this.SuspendLayout();
            this.Name = "ConnectToS910LaserView";
            this.Size = new Size(545, 335);
            this.Controls.AddRange(new Control[] { USBConnectPB, ScanPB, NetworksLB, WirelessConnectPB, PreviousInterfaceST, PreviousInterfaceET, PreviousSSIDST, PreviousSSIDET });
            this.ResumeLayout(false);
        }
    }
}
