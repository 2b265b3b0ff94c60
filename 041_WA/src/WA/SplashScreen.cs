/*
 * Shows the about form as a borderless, topmost splash that closes itself when its five-second
 * timer first ticks.
 */
using System.Windows.Forms;

namespace WA
{
    public partial class SplashScreen : AboutForm
    {
        public SplashScreen()
        {
            InitializeComponent();
        }

        private void timerTick(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
