/*
 * Lets the user pick one remote camera setting and stores it as a numeric code in a public field.
 * Every button has DialogResult.OK, so one click sets the code and closes a modal dialog.
 */
using System;
using System.Windows.Forms;

namespace CameraRemotePC
{
    public partial class FormRemoteSettings : Form
    {
        /// <summary>
        /// Stays 0 if the form closes without any button being clicked.
        /// </summary>
        public int RemoteSettingRequest;

        public FormRemoteSettings()
        {
            InitializeComponent();
        }

        private void btnPictureSize_Click(object sender, EventArgs e)
        {
            RemoteSettingRequest = 51;
        }

        private void btnPictureQuality_Click(object sender, EventArgs e)
        {
            RemoteSettingRequest = 52;
        }

        private void btnFocusMode_Click(object sender, EventArgs e)
        {
            RemoteSettingRequest = 53;
        }

        private void btnFlashMode_Click(object sender, EventArgs e)
        {
            RemoteSettingRequest = 54;
        }

        private void btnVideoSize_Click(object sender, EventArgs e)
        {
            RemoteSettingRequest = 502;
        }

        private void btnRecordDuration_Click(object sender, EventArgs e)
        {
            RemoteSettingRequest = 503;
        }
    }
}
