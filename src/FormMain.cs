/*
 * Runs the main window that remote-controls a phone over a socket. Button handlers turn clicks
 * into one-line text commands whose fields are joined by ":::", and WifiService sends them.
 * Replies arrive on socket threads and are posted to the UI thread, where OnDataReceived
 * dispatches on their numeric code and reads bulk data from the static fields the reader fills.
 * Live preview is a request-reply loop: only one frame request is outstanding at a time, and each
 * frame reply asks for the next. The download path, the setting being edited and the recording
 * flag carry state from a request to its reply.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace CameraRemotePC
{
    public partial class FormMain : Form
    {
        // Written by WifiService's reader thread as the phone's replies come in.
        public static byte[] gPreviewDataReceived;
        public static int gPreviewWidth;
        public static int gPreviewHeight;
        public static bool gDataProcessing;
        public static string gWifiInfoIp;
        public static int gWifiInfoPort;
        public static int FileLength;
        public static int FileReceivedLength;
        public static byte[] gFileContentsDataReceived;
        public static int FileListDataLength;
        public static int FileListReceivedLength;
        public static int gFolderFilesCount;
        public static byte[] gFolderFileListData;

        /// <summary>
        /// StringSplitOptions.None keeps empty fields, so positions stay fixed: "A:::::::B" splits
        /// into "A", "" and "B", and parts[2] is still the third field.
        /// </summary>
        private static readonly string[] mSplitter = { ":::" };

        private WifiService mWifiService;
        /// <summary>
        /// Set only by OnConnectionEvent, and RequestFrame checks it before every frame request.
        /// </summary>
        private bool mConnected;
        /// <summary>
        /// True while a frame request is unanswered, so at most one is outstanding; cleared by a
        /// frame reply or by a fresh connection.
        /// </summary>
        private bool mFrameAsked;
        /// <summary>
        /// Mirrors the recording state the phone last reported, not the last click, so
        /// btnRecord_Click always asks for the opposite of what the phone confirmed.
        /// </summary>
        private bool mRecording;
        /// <summary>
        /// The request field (parts[1]) of the last options reply, sent back unchanged with the
        /// chosen value.
        /// </summary>
        private string mSettingRequest;
        /// <summary>
        /// Chosen before FILECONTENT is sent and read later by SaveDownload when the reply arrives.
        /// </summary>
        private string mDownloadPath;

        /// <summary>Asks where to save a file of the phone's; null when the user cancels.</summary>
        internal Func<string, string> mAskSavePath = AskSavePath;

        public FormMain()
        {
            InitializeComponent();

            // Both events come from socket threads.
            mWifiService = new WifiService(this);
            // BeginInvoke queues the handler on the UI thread and returns at once, so the socket
            // thread never waits on the window and the handlers can touch controls.
            mWifiService.ConnectionEvent += (sender, e) => BeginInvoke(new Action(() => OnConnectionEvent(e)));
            mWifiService.DataReceivedEvent += (sender, e) => BeginInvoke(new Action(() => OnDataReceived(e)));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Closes the connection before the base class finishes closing the window.
            mWifiService.Stop();
            base.OnFormClosed(e);
        }

        private string SelectedFile
        {
            // Null when nothing is selected, which every file button checks before sending.
            get { return lstFiles.SelectedItem as string; }
        }

        private void Send(string command)
        {
            // Each command is one CRLF-terminated line.
            mWifiService.Send(command + "\r\n");
        }

        private void RequestFrame()
        {
            // All three gates must pass: connected, live preview on, and no request outstanding;
            // otherwise the loop simply pauses until a later call.
            if (!mConnected || !chkLive.Checked || mFrameAsked) return;
            mFrameAsked = true;
            Send("PREVIEW");
        }

        private void ShowImage(byte[] data)
        {
            Image old = pbPreview.Image;
            // The MemoryStream stays undisposed because GDI+ needs the source stream open for as
            // long as the image lives.
            pbPreview.Image = Image.FromStream(new MemoryStream(data));
            // The old image is disposed only after the new one is assigned, so the box never holds
            // a disposed image.
            if (old != null) old.Dispose();
        }

        private void ShowFileResult(int result, string done)
        {
            // Any result other than success or no-file, including FR_READY and FR_FILE_ERROR,
            // gives the generic error text.
            if (result == (int)FileResult.FR_SUCCESS) lblStatus.Text = done;
            else if (result == (int)FileResult.FR_NO_FILE) lblStatus.Text = "No such file on the phone.";
            else lblStatus.Text = "The phone reported an error.";
        }

        private void OnConnectionEvent(ConnectionEventArgs e)
        {
            // Stop() tells of the closing, then the reader thread tells of it again.
            if (e.Status == ConnectionStatus.LostConnection && !mConnected) return;

            // Every status except Connected, Connecting included, leaves the form disconnected
            // with the Connect button enabled.
            mConnected = e.Status == ConnectionStatus.Connected;
            btnConnect.Enabled = !mConnected;
            lblStatus.Text = e.Message;
            if (mConnected)
            {
                Send("WIFIINFO");
                // Clears a flag left over from an earlier connection, since an unanswered request
                // from it would otherwise block the preview loop forever.
                mFrameAsked = false;
                RequestFrame();
            }
        }

        private void OnDataReceived(DataReceivedEventArgs e)
        {
            // Fields are indexed by position below: for example parts[2] is the third ":::" field
            // of the reply text.
            string[] parts = e.Message.Split(mSplitter, StringSplitOptions.None);
            switch (e.Code)
            {
                case 9:
                    // Cleared first so that RequestFrame below may ask again; with live preview
                    // off the frame is dropped and RequestFrame ends the loop.
                    mFrameAsked = false;
                    if (chkLive.Checked) ShowImage(e.Data);
                    RequestFrame();
                    break;
                case 27:
                    // Unchecking first stops the live loop, so no later live frame overwrites this
                    // picture; the CheckedChanged it raises calls RequestFrame, which returns at
                    // once.
                    chkLive.Checked = false;
                    ShowImage(e.Data);
                    break;
                case 14:
                    lblStatus.Text = e.Result == 1 ? "Photo saved: " + parts[2] : "Photo failed.";
                    // Refreshes the file list so a new photo shows up.
                    Send("FOLDERFILES");
                    break;
                case 36:
                    // The button and status follow the phone's reported result, not what was
                    // asked.
                    mRecording = e.Result == 1;
                    btnRecord.Text = mRecording ? "Stop" : "Record";
                    lblStatus.Text = mRecording ? "Recording." : "Not recording.";
                    break;
                case 73:
                    lblStatus.Text = "Zoom: " + e.Result;
                    break;
                case 50:
                    // Layout: parts[1] is the request to echo back, parts[2] the current value,
                    // and parts[3] onward the choices; "X:::R:::b:::a:::b:::c" offers a, b and c
                    // with b selected.
                    mSettingRequest = parts[1];
                    cmbSettingOptions.Items.Clear();
                    for (int i = 3; i < parts.Length; i++) cmbSettingOptions.Items.Add(parts[i]);
                    cmbSettingOptions.SelectedItem = parts[2];
                    lblStatus.Text = "Pick a value and press Set.";
                    break;
                case 200:
                    lblStatus.Text = e.Result == 1 ? "Setting applied." : "Setting refused.";
                    break;
                case 101:
                    // Both values come from the static fields the reader thread filled.
                    txtIp.Text = gWifiInfoIp;
                    txtPort.Text = gWifiInfoPort.ToString();
                    break;
                case 95:
                    // Cleared first, so a failed listing leaves the list empty rather than stale.
                    lstFiles.Items.Clear();
                    // Names are split on CR and LF with empties dropped, so "a\r\nb\n" gives two
                    // names.
                    if (e.Result == (int)FileResult.FR_SUCCESS) lstFiles.Items.AddRange(Encoding.UTF8.GetString(gFolderFileListData).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
                    else lblStatus.Text = e.Result == (int)FileResult.FR_NO_FILE ? "No files on the phone." : "The phone could not list its files.";
                    break;
                case 28:
                    lblStatus.Text = "Downloading " + parts[3] + "...";
                    break;
                case 210:
                    lblStatus.Text = "Downloading: " + e.Message;
                    break;
                case 26:
                    // parts[3] is shown as the file's name in the status text.
                    SaveDownload(e.Result, parts[3]);
                    break;
                case 99:
                    // parts[0] tells a rename reply from a delete reply; on success the list is
                    // fetched again to show the change.
                    ShowFileResult(e.Result, (parts[0] == "FILERENAME" ? "Renamed " : "Deleted ") + parts[2]);
                    if (e.Result == (int)FileResult.FR_SUCCESS) Send("FOLDERFILES");
                    break;
            }
        }

        private void SaveDownload(int result, string name)
        {
            try
            {
                // Bytes are written only on success, but the status is set for every result; a
                // write error is caught so it shows as text instead of escaping the UI thread.
                if (result == (int)FileResult.FR_SUCCESS) File.WriteAllBytes(mDownloadPath, gFileContentsDataReceived);
                ShowFileResult(result, "Saved " + name + " to " + mDownloadPath);
            }
            catch (Exception ex)
            {
                lblStatus.Text = "Could not save: " + ex.Message;
            }
        }

        private static string AskSavePath(string name)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // Pre-fills the dialog with the phone's file name; the using block disposes the
                // dialog whichever way it closes.
                dialog.FileName = name;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            IPAddress address;
            int port;
            // Only an IPv4 literal passes; host names and IPv6 addresses are rejected.
            if (!IPAddress.TryParse(txtIp.Text.Trim(), out address) || address.AddressFamily != AddressFamily.InterNetwork)
            {
                lblStatus.Text = "Malformed address: " + txtIp.Text;
                return;
            }
            // MinPort is 0, so accepted ports run from 1 to 65535: "0" and "70000" are both
            // refused.
            if (!int.TryParse(txtPort.Text.Trim(), out port) || port <= IPEndPoint.MinPort || port > IPEndPoint.MaxPort)
            {
                lblStatus.Text = "Malformed port: " + txtPort.Text;
                return;
            }

            mWifiService.Ip = address.ToString();
            mWifiService.Port = port;
            // Stays disabled until OnConnectionEvent reports the outcome.
            btnConnect.Enabled = false;
            lblStatus.Text = "Connecting to " + address + ":" + port + "...";
            // Connecting runs off the UI thread so the window stays responsive; as a background
            // thread it cannot keep the process alive after the window closes.
            new Thread(mWifiService.Connect) { IsBackground = true }.Start();
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            mWifiService.Stop();
        }

        private void chkLive_CheckedChanged(object sender, EventArgs e)
        {
            // Turning live preview on restarts the frame loop; turning it off makes RequestFrame
            // return, so the loop stops after the outstanding reply.
            RequestFrame();
        }

        private void btnPhoto_Click(object sender, EventArgs e)
        {
            Send("PHOTO");
        }

        private void btnRecord_Click(object sender, EventArgs e)
        {
            // Sends "1" to start or "0" to stop, based on the phone's last confirmed state.
            Send("VIDEO:::" + (mRecording ? "0" : "1"));
        }

        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            Send("ZOOM:::1");
        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            // Zoom moves one step per click; the level shown comes from the reply.
            Send("ZOOM:::-1");
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            using (FormRemoteSettings dialog = new FormRemoteSettings())
            {
                // A command is sent only when the dialog closes with OK.
                if (dialog.ShowDialog(this) == DialogResult.OK) Send("CAMERASETTINGS:::" + dialog.RemoteSettingRequest);
            }
        }

        private void btnSetOption_Click(object sender, EventArgs e)
        {
            // Nothing is sent while no value is selected.
            if (cmbSettingOptions.SelectedItem != null) Send("SETTINGS:::" + mSettingRequest + ":::" + cmbSettingOptions.SelectedItem);
        }

        private void btnRefreshFiles_Click(object sender, EventArgs e)
        {
            Send("FOLDERFILES");
        }

        private void btnPreviewFile_Click(object sender, EventArgs e)
        {
            if (SelectedFile != null) Send("FILEPREVIEW:::" + SelectedFile);
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            if (SelectedFile == null) return;
            // The path is asked for before sending, and cancelling sends nothing.
            mDownloadPath = mAskSavePath(SelectedFile);
            if (mDownloadPath != null) Send("FILECONTENT:::" + SelectedFile);
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            // An empty new name is ignored; no other check is made on it.
            if (SelectedFile != null && txtNewName.Text.Length > 0) Send("FILERENAME:::" + SelectedFile + ":::" + txtNewName.Text);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (SelectedFile != null) Send("FILEDELETE:::" + SelectedFile);
        }
    }
}
