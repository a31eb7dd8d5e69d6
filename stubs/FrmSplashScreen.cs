// Stand-in for the voicemail server's client library (not served anywhere): the small "please
// wait" window shown while a page loads its data.
using System.Drawing;
using System.Windows.Forms;

namespace Cisco.Utility
{
    public class FrmSplashScreen : Form
    {
        public FrmSplashScreen()
        {
            var oLabel = new Label
            {
                Dock = DockStyle.Fill,
                Text = "Loading, please wait...",
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold)
            };
            Controls.Add(oLabel);
            ClientSize = new Size(300, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Please wait";
        }
    }
}
