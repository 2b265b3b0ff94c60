/*
 * Lets the user pick a tilt sensitivity with four radio buttons and start a USB or wireless
 * connection, and shows the previous interface and SSID in read-only boxes with a Clear button.
 * The TiltSensitivity property and the radio buttons are synced both ways: Initialize pushes the
 * property into the buttons, and each connect click pulls the buttons back into the property
 * before raising its event. Callers drive the rest through write-only properties, and Clear is
 * passed on as the ClearPrevious event.
 */
using System;
using System.Collections.Generic;
using Leica.Disto.Networking.PlatformWindowsNet;
using System.Windows.Forms;
using Falcon.Core.Interfaces.View;

namespace Falcon.Windows.Controls.Views
{
    public partial class ConnectToDirectDisto3DLaserView : UserControl, IConnectToDirectDisto3DLaserView
    {
        /// <summary>
        /// Off matches the designer, where TiltOffRB starts checked, so the property and the
        /// buttons agree before Initialize is called.
        /// </summary>
        public ConnectToDirectDisto3DLaserView()
        {
            this.InitializeComponent();
            this.TiltSensitivity = DistoTiltSensitivity.Off;
        }

        private Button USBConnectPB;
        private Button WirelessConnectPB;

        private void USBConnectPB_Click(object sender, EventArgs e)
        {
            // The property is read back from the radio buttons here, on the USB path, so
            // handlers of ConnectUSB see the current choice.
            this.SetSenstivity();

            this.ConnectUSB?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The four buttons share one group box, so at most one is checked. They are tested in the
        /// order As Is, Sensitive, Rugged, and anything else, including no button checked, falls
        /// back to Off.
        /// </summary>
        private void SetSenstivity()
        {
            if (this.TiltAsIsRB.Checked)
                this.TiltSensitivity = DistoTiltSensitivity.AsIs;
            else if (TiltSensitiveRB.Checked)
                this.TiltSensitivity = DistoTiltSensitivity.IsSensitive;
            else if (this.TiltRuggedRB.Checked)
                this.TiltSensitivity = DistoTiltSensitivity.IsRugged;
            else
                this.TiltSensitivity = DistoTiltSensitivity.Off;
        }

        private void WirelessConnectPB_Click(object sender, EventArgs e)
        {
            // The tilt radio buttons are read here too, so handlers of ConnectWireless see the
            // current choice.
            this.SetSenstivity();

            this.ConnectWireless?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ConnectWireless;
        public event EventHandler ConnectUSB;
        public event EventHandler ClearPrevious;
        public event EventHandler ScanWifi;
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<WlanInterfaceWithNetwork> AvailableWiFiConnections { get; set; } = new List<WlanInterfaceWithNetwork>();
        public WlanInterfaceWithNetwork SelectedNetwork { get; set; }

        public DistoTiltSensitivity TiltSensitivity { get; set; }

        /// <summary>
        /// Each button is set from its own comparison, so one button is checked for each of the
        /// four values and a value outside them leaves all four unchecked. Call this after setting
        /// TiltSensitivity for the buttons to show it.
        /// </summary>
        public void Initialize()
        {
            this.TiltAsIsRB.Checked = this.TiltSensitivity == DistoTiltSensitivity.AsIs;
            this.TiltSensitiveRB.Checked = this.TiltSensitivity == DistoTiltSensitivity.IsSensitive;
            this.TiltRuggedRB.Checked = this.TiltSensitivity == DistoTiltSensitivity.IsRugged;
            this.TiltOffRB.Checked = this.TiltSensitivity ==DistoTiltSensitivity.Off;
        }

        /// <summary>
        /// Write-only. It disables only the two connect buttons; the tilt buttons and Clear stay
        /// usable.
        /// </summary>
        public bool ChangesAllowed
        {
            set
            {
                this.USBConnectPB.Enabled = value;
                this.WirelessConnectPB.Enabled = value;
            }
        }

        /// <summary>
        /// Write-only. Both text boxes are read-only, so these setters and ClearPB_Click are the
        /// only ways their text changes.
        /// </summary>
        public string PreviousInterface
        {
            set
            {
                this.PreviousInterfaceET.Text = value;
            }
        }

        public string PreviousSSID
        {
            set
            {
                this.PreviousSSIDET.Text = value;
            }
        }

        private RadioButton TiltAsIsRB;
        private RadioButton TiltSensitiveRB;
        private RadioButton TiltRuggedRB;
        private RadioButton TiltOffRB;
        private GroupBox TiltSensitivityGB;
        private Label PreviousInterfaceST;
        private Label PreviousSSIDST;
        private TextBox PreviousInterfaceET;
        private TextBox PreviousSSIDET;
        private Button ClearPB;

        /// <summary>
        /// With no ClearPrevious subscriber this returns before clearing, so the shown values stay.
        /// The boxes are emptied only after the handler returns, so an exception from the handler
        /// leaves them as they were.
        /// </summary>
        private void ClearPB_Click(object sender, EventArgs e)
        {
            var handler = this.ClearPrevious;
            if (handler == null)
                return;

            handler(this, EventArgs.Empty);

            this.PreviousInterfaceET.Text = String.Empty;
            this.PreviousSSIDET.Text = String.Empty;
        }
    }
}
