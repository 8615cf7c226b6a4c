/*
 * Runs FormMain with its own message loop on a dedicated STA thread, while the test thread plays
 * the phone on a loopback listener with an OS-chosen port. UI reads and clicks go through Invoke.
 * Commands from the form are read as UTF-8 lines from the accepted socket, and replies are written
 * back as a CRLF header line followed by raw payload bytes. The constructor waits for Shown before
 * anything calls Invoke, and Dispose closes the form, joins its thread, then closes the socket and
 * listener. Tests run one at a time so that Application.OpenForms only ever holds one session's
 * windows.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CameraRemotePC
{
    /// <summary>The main window on a UI thread of its own, and the test playing the phone on a loopback listener.</summary>
    public sealed class Session : IDisposable
    {
        public FormMain Form;
        public readonly TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient mClient;
        private StreamReader mReader;
        private readonly Thread mThread;

        public Session(bool connect = true)
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            mThread = new Thread(() =>
            {
                // Form is assigned on the UI thread; the constructor reads it only after shown is
                // set.
                Form = new FormMain();
                Form.Shown += (sender, e) => shown.Set();
                Application.Run(Form);
            });
            // Windows Forms needs a single-threaded apartment.
            mThread.SetApartmentState(ApartmentState.STA);
            mThread.Start();
            // Shown means the window handle exists, which Invoke needs.
            Assert.True(shown.WaitOne(20000));
            Listener.Start();
            if (connect) Connect();
        }

        public int Port
        {
            get { return ((IPEndPoint)Listener.LocalEndpoint).Port; }
        }

        public void Connect()
        {
            Find<TextBox>("txtIp").Text = IPAddress.Loopback.ToString();
            Find<TextBox>("txtPort").Text = Port.ToString();
            Click("btnConnect");
            // Waits up to 10 s (10,000,000 µs) for the form's connection, so AcceptTcpClient does
            // not block forever.
            Assert.True(Listener.Server.Poll(10000000, SelectMode.SelectRead));
            mClient = Listener.AcceptTcpClient();
            // A missing reply makes ReadLine throw after 10 s instead of hanging.
            mClient.ReceiveTimeout = 10000;
            mReader = new StreamReader(mClient.GetStream(), Encoding.UTF8);
            WaitStatus("Connected");
            Assert.Equal("WIFIINFO", Next());
        }

        public T Find<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true)[0];
        }

        public T Ui<T>(Func<T> action)
        {
            return (T)Form.Invoke(action);
        }

        public void Ui(Action action)
        {
            Form.Invoke(action);
        }

        public void Click(string button)
        {
            Ui(() => Find<Button>(button).PerformClick());
        }

        public void Until(Func<bool> condition)
        {
            // Polls up to 200 times at 50 ms, about 10 s, then asserts once more so a timeout
            // fails the test.
            for (int i = 0; i < 200 && !Ui(condition); i++) Thread.Sleep(50);
            Assert.True(Ui(condition));
        }

        public void WaitStatus(string text)
        {
            Until(() => Find<Label>("lblStatus").Text.Contains(text));
        }

        /// <summary>The next line that the PC sent, with PREVIEW requests passed over unless asked for.</summary>
        public string Next(bool preview = false)
        {
            string line;
            do line = mReader.ReadLine();
            while (!preview && line == "PREVIEW");
            return line;
        }

        public void Reply(string message, byte[] payload = null)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(message + "\r\n");
            mClient.GetStream().Write(bytes, 0, bytes.Length);
            // The pauses let the form handle the header before the payload arrives, so header and
            // payload come in separate reads.
            Thread.Sleep(100);
            if (payload == null) return;
            mClient.GetStream().Write(payload, 0, payload.Length);
            Thread.Sleep(100);
        }

        /// <summary>A header and its payload in one write, so that they arrive in one read.</summary>
        public void ReplyAtOnce(string header, byte[] payload)
        {
            // No line ending is added, so the payload starts directly after the header's last
            // byte.
            byte[] bytes = Encoding.UTF8.GetBytes(header).Concat(payload).ToArray();
            mClient.GetStream().Write(bytes, 0, bytes.Length);
        }

        public void CloseByPhone()
        {
            mClient.Close();
        }

        public void Dispose()
        {
            // Closing the form ends Application.Run, which lets the UI thread finish and the Join
            // return.
            Ui(() => Form.Close());
            mThread.Join();
            if (mClient != null) mClient.Close();
            Listener.Stop();
            Thread.Sleep(200);
        }
    }
}
