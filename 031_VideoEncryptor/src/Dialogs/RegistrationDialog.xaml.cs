/*
 * Takes a license key from the user and saves it to Settings only when LicenseManager.ChkStr
 * accepts it. It shows the result in a message box and then closes.
 */
using System.Windows;
using System.Windows.Input;

namespace VideoEncryptor.Dialogs
{
    public partial class RegistrationDialog : Window
    {
        public RegistrationDialog()
        {
            InitializeComponent();
        }

        private void btOK_Click(object sender, RoutedEventArgs e)
        {
            var licenseKey = edLicenseKey.Text;
            // When the box is empty, no check is run and no message is shown, but the dialog still
            // closes below.
            if(!string.IsNullOrEmpty(licenseKey))
            {
                var res = LicenseManager.ChkStr(licenseKey);
                // Only a zero result counts as valid. Any other value leaves the stored key
                // unchanged.
                if(res == 0)
                {
                    Settings.LicenseKey = licenseKey;

                    MessageBox.Show("Licensed");
                }
                else
                {
                    MessageBox.Show("Invalid license key");
                }
            }

            // This runs on every OK press, so the user cannot retry within the same dialog.
            Close();
        }

        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.TextBlock).FontWeight = FontWeights.Heavy;
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as System.Windows.Controls.TextBlock).FontWeight = FontWeights.Normal;
        }

        private void btPurchase_MouseDown(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo("https://www.visioforge.com/cart/?add-to-cart=840&quantity=1", "");
            System.Diagnostics.Process.Start(sInfo);
        }
    }
}
