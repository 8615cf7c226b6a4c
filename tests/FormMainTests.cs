/*
 * Drives the main window end to end: every test opens a Session that plays the phone over loopback
 * TCP, clicks buttons on the form's UI thread, reads the command line the form sends and answers
 * with a header line plus an optional binary payload. Then it waits for the status label or
 * control state the form should reach. Commands are checked strictly in order, so a stray extra
 * command shows up as a wrong value from Next. The helpers build real JPEG frames, fill the file
 * list and reach into the settings dialog.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CameraRemotePC
{
    public class FormMainTests
    {
        /// <summary>
        /// Encodes a blank bitmap as a real JPEG so the form can decode it and the tests can check
        /// the decoded Width. Callers encode the same size twice, once for the header length and
        /// once for the payload, which relies on both encodings producing the same bytes.
        /// </summary>
        private static byte[] Jpeg(int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        private static void LoadFiles(Session s, params string[] names)
        {
            s.Click("btnRefreshFiles");
            // The refresh must reach the phone before the list reply is sent, or the reply would
            // arrive with no request waiting for it.
            Assert.Equal("FOLDERFILES", s.Next());
            byte[] list = Encoding.UTF8.GetBytes(string.Join("\n", names));
            // The header carries the UTF-8 byte length of the list and the name count; for "a.jpg"
            // and "b.mp4" the list is "a.jpg\nb.mp4", 11 bytes, giving "FOLDERFILES:::11:::2".
            s.Reply("FOLDERFILES:::" + list.Length + ":::" + names.Length, list);
            s.Until(() => s.Find<ListBox>("lstFiles").Items.Count == names.Length);
            // Selects the first name so that the file buttons have a target.
            s.Ui(() => s.Find<ListBox>("lstFiles").SelectedIndex = 0);
        }

        /// <summary>Clicks Settings and, once its dialog is up, does what is given in it.</summary>
        private static void OpenSettings(Session s, Action<FormRemoteSettings> inDialog)
        {
            s.Ui(() =>
            {
                // The queued callback can only run once the UI thread pumps messages again, which
                // happens after PerformClick has shown the dialog. So Single finds exactly one
                // FormRemoteSettings, and it fails if there is none or more than one.
                s.Form.BeginInvoke(new Action(() => inDialog(Application.OpenForms.OfType<FormRemoteSettings>().Single())));
                s.Find<Button>("btnSettings").PerformClick();
            });
        }

        [Fact]
        public void ConnectReportsMalformedInputAndDisconnects()
        {
            using (Session s = new Session(false))
            {
                // Three parts instead of four, and 300 is out of range for an octet.
                s.Ui(() => s.Find<TextBox>("txtIp").Text = "300.1.2");
                s.Click("btnConnect");
                s.WaitStatus("Malformed address");
                s.Ui(() => s.Find<TextBox>("txtIp").Text = "127.0.0.1");
                // Above the largest TCP port, 65535.
                s.Ui(() => s.Find<TextBox>("txtPort").Text = "70000");
                s.Click("btnConnect");
                s.WaitStatus("Malformed port");

                // A successful connect after the two rejected attempts shows that the failures
                // left the form usable.
                s.Connect();
                Assert.False(s.Ui(() => s.Find<Button>("btnConnect").Enabled));
                s.Click("btnDisconnect");
                s.WaitStatus("Connection closed.");
            }
        }

        [Fact]
        public void ConnectReturnsWhenNothingListens()
        {
            // Binds port 0 so the OS hands out a free port, then stops the listener, so nothing is
            // listening on that port when Connect tries it.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();

            WifiService service = new WifiService(IPAddress.Loopback.ToString(), port);
            ConnectionStatus raised = ConnectionStatus.None;
            service.ConnectionEvent += (sender, e) => raised = e.Status;
            // Connect runs on its own thread so that a hang ends in a failed Join after 10 s
            // instead of a stuck test; the Join also makes the handler's write to raised visible
            // here.
            Thread connect = new Thread(service.Connect);
            connect.Start();
            Assert.True(connect.Join(10000));
            Assert.Equal(ConnectionStatus.FailedToConnect, raised);
        }

        [Fact]
        public void PhoneClosingTheConnectionIsShownAsLost()
        {
            using (Session s = new Session())
            {
                s.CloseByPhone();
                s.WaitStatus("Connection lost.");
                Assert.True(s.Ui(() => s.Find<Button>("btnConnect").Enabled));
            }
        }

        [Fact]
        public void LivePreviewShowsEachFrameAndAsksForTheNext()
        {
            using (Session s = new Session())
            {
                // PREVIEW is asked for explicitly, because Next skips it by default; after
                // connecting, the form is expected to request a frame.
                Assert.Equal("PREVIEW", s.Next(true));
                // Header fields are payload length, width and height, and the frame follows in a
                // separate write.
                s.Reply("DATASTART:::" + Jpeg(32, 24).Length + ":::32:::24", Jpeg(32, 24));
                // A second request after the frame shows the form asks for the next one only after
                // receiving a frame.
                Assert.Equal("PREVIEW", s.Next(true));
                s.Until(() => s.Find<PictureBox>("pbPreview").Image != null);
                Assert.Equal(32, s.Ui(() => s.Find<PictureBox>("pbPreview").Image.Width));

                // A frame that arrives in the same read as its header keeps its bytes.
                s.ReplyAtOnce("DATASTART:::" + Jpeg(48, 36).Length + ":::48:::36:::", Jpeg(48, 36));
                Assert.Equal("PREVIEW", s.Next(true));
                s.Until(() => s.Find<PictureBox>("pbPreview").Image.Width == 48);
            }
        }

        [Fact]
        public void PhotoRecordAndZoomSendTheirCommandsAndShowResults()
        {
            using (Session s = new Session())
            {
                s.Click("btnPhoto");
                Assert.Equal("PHOTO", s.Next());
                s.Reply("PHOTORESULT:::1:::IMG_1.jpg");
                s.WaitStatus("Photo saved: IMG_1.jpg");
                // A saved photo makes the form refresh the file list.
                Assert.Equal("FOLDERFILES", s.Next());

                s.Click("btnRecord");
                Assert.Equal("VIDEO:::1", s.Next());
                s.Reply("VIDEORESULT:::1:::1");
                // The button flips to Stop only after the phone confirms, so the second click must
                // send the stop value 0.
                s.Until(() => s.Find<Button>("btnRecord").Text == "Stop");
                s.Click("btnRecord");
                Assert.Equal("VIDEO:::0", s.Next());

                s.Click("btnZoomIn");
                Assert.Equal("ZOOM:::1", s.Next());
                s.Click("btnZoomOut");
                Assert.Equal("ZOOM:::-1", s.Next());
                // One reply answers both zoom requests, and the status shows the level reported by
                // the phone, not a count kept by the form.
                s.Reply("ZOOMRESULT:::3");
                s.WaitStatus("Zoom: 3");
            }
        }

        [Fact]
        public void SettingsOffersTheOptionsAndSendsThePick()
        {
            using (Session s = new Session())
            {
                // The close box sends nothing.
                OpenSettings(s, dialog => dialog.Close());
                // The search includes child controls, so the button is found wherever it sits in
                // the dialog's layout.
                OpenSettings(s, dialog => ((Button)dialog.Controls.Find("btnFlashMode", true)[0]).PerformClick());
                Assert.Equal("CAMERASETTINGS:::54", s.Next());

                // After the repeated id, the first field is the current value and the rest are the
                // choices: "Off" is selected and "Off", "On", "Auto" make 3 items.
                s.Reply("CAMERASETTINGS:::54:::Off:::Off:::On:::Auto");
                s.Until(() => "Off".Equals(s.Find<ComboBox>("cmbSettingOptions").SelectedItem));
                Assert.Equal(3, s.Ui(() => s.Find<ComboBox>("cmbSettingOptions").Items.Count));
                s.Ui(() => s.Find<ComboBox>("cmbSettingOptions").SelectedItem = "Auto");
                s.Click("btnSetOption");
                Assert.Equal("SETTINGS:::54:::Auto", s.Next());
                s.Reply("SETTINGSRESULT:::54:::1");
                s.WaitStatus("Setting applied.");
            }
        }

        [Fact]
        public void WifiInfoFillsTheAddressAndPort()
        {
            using (Session s = new Session())
            {
                // An answer to the WIFIINFO request sent during Connect, arriving at any time
                // later.
                s.Reply("WIFIINFO:::127.0.0.2:::9999");
                s.Until(() => s.Find<TextBox>("txtPort").Text == "9999");
                Assert.Equal("127.0.0.2", s.Ui(() => s.Find<TextBox>("txtIp").Text));
            }
        }

        [Fact]
        public void FilesAreListedAndNothingIsSentWithoutASelection()
        {
            using (Session s = new Session())
            {
                s.Click("btnRefreshFiles");
                Assert.Equal("FOLDERFILES", s.Next());
                s.Reply("FOLDERFILES:::NOFILES");
                s.WaitStatus("No files on the phone.");
                // Stubbed so that Download would not open a real save dialog if it went ahead
                // without a selection.
                s.Form.mAskSavePath = name => "unused";
                // None of these may send anything; if one did, its command would be read at 186
                // instead of FOLDERFILES.
                foreach (string button in new[] { "btnPreviewFile", "btnDownload", "btnRename", "btnDelete" }) s.Click(button);

                s.Click("btnRefreshFiles");
                Assert.Equal("FOLDERFILES", s.Next());
                // A count that is not a number must be reported instead of read as a length.
                s.Reply("FOLDERFILES:::abc:::2");
                s.WaitStatus("The phone could not list its files.");

                LoadFiles(s, "a.jpg", "b.mp4");
                Assert.Equal("b.mp4", s.Ui(() => s.Find<ListBox>("lstFiles").Items[1]));
            }
        }

        [Fact]
        public void FilePreviewIsShownWhereTheLivePreviewIs()
        {
            using (Session s = new Session())
            {
                LoadFiles(s, "a.jpg");
                s.Click("btnPreviewFile");
                Assert.Equal("FILEPREVIEW:::a.jpg", s.Next());
                s.Reply("FILEPREVIEWCONTENT:::" + Jpeg(40, 30).Length + ":::40:::30", Jpeg(40, 30));
                s.Until(() => s.Find<PictureBox>("pbPreview").Image != null);
                Assert.Equal(40, s.Ui(() => s.Find<PictureBox>("pbPreview").Image.Width));
                // Live preview is switched off so that later frames do not replace the file
                // preview.
                Assert.False(s.Ui(() => s.Find<CheckBox>("chkLive").Checked));
            }
        }

        [Fact]
        public void DownloadWritesTheBytesWhereTheUserChose()
        {
            string path = Path.GetTempFileName();
            using (Session s = new Session())
            {
                // The save prompt returns the temp file, so no dialog opens.
                s.Form.mAskSavePath = name => path;
                LoadFiles(s, "a.jpg");
                s.Click("btnDownload");
                Assert.Equal("FILECONTENT:::a.jpg", s.Next());
                // A zero length with NOFILE means no payload follows.
                s.Reply("FILECONTENT:::0:::NOFILE:::a.jpg");
                s.WaitStatus("No such file on the phone.");

                // 3000 ASCII characters encode to exactly 3000 UTF-8 bytes, matching the length in
                // the header.
                byte[] content = Encoding.UTF8.GetBytes(new string('x', 3000));
                s.Click("btnDownload");
                Assert.Equal("FILECONTENT:::a.jpg", s.Next());
                s.Reply("FILECONTENT:::3000:::SUCCESS:::a.jpg", content);
                s.WaitStatus("Saved a.jpg to " + path);
                Assert.Equal(content, File.ReadAllBytes(path));

                s.Click("btnDownload");
                Assert.Equal("FILECONTENT:::a.jpg", s.Next());
                s.Reply("FILECONTENT:::abc:::SUCCESS:::a.jpg");
                s.WaitStatus("The phone reported an error.");

                // The phone goes away a third of the way through: nothing is saved.
                s.Click("btnDownload");
                Assert.Equal("FILECONTENT:::a.jpg", s.Next());
                // Only 1000 of the 3000 announced bytes are sent before the socket closes.
                s.Reply("FILECONTENT:::3000:::SUCCESS:::a.jpg", new byte[1000]);
                s.CloseByPhone();
                s.WaitStatus("Connection lost.");
                // The file still holds the earlier full download, so a partial transfer is never
                // written.
                Assert.Equal(content, File.ReadAllBytes(path));
            }
            // Deleted only after the Session is disposed and the form has closed.
            File.Delete(path);
        }

        [Fact]
        public void RenameSendsTheNewNameAndRefreshesTheList()
        {
            using (Session s = new Session())
            {
                LoadFiles(s, "a.jpg");
                s.Ui(() => s.Find<TextBox>("txtNewName").Text = "b.jpg");
                s.Click("btnRename");
                Assert.Equal("FILERENAME:::a.jpg:::b.jpg", s.Next());
                // An error leaves the list alone, and only SUCCESS below is followed by a
                // FOLDERFILES refresh.
                s.Reply("FILERENAME:::ERROR:::a.jpg");
                s.WaitStatus("The phone reported an error.");
                s.Click("btnRename");
                Assert.Equal("FILERENAME:::a.jpg:::b.jpg", s.Next());
                s.Reply("FILERENAME:::SUCCESS:::a.jpg");
                s.WaitStatus("Renamed a.jpg");
                Assert.Equal("FOLDERFILES", s.Next());
            }
        }

        [Fact]
        public void DeleteSendsTheSelectedFileAndShowsNoFile()
        {
            using (Session s = new Session())
            {
                LoadFiles(s, "a.jpg");
                s.Click("btnDelete");
                Assert.Equal("FILEDELETE:::a.jpg", s.Next());
                // NOFILE gets its own message, separate from a general error.
                s.Reply("FILEDELETE:::NOFILE:::a.jpg");
                s.WaitStatus("No such file on the phone.");
                s.Click("btnDelete");
                Assert.Equal("FILEDELETE:::a.jpg", s.Next());
                s.Reply("FILEDELETE:::SUCCESS:::a.jpg");
                s.WaitStatus("Deleted a.jpg");
                Assert.Equal("FOLDERFILES", s.Next());
            }
        }
    }
}
