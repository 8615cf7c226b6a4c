/*
 * Runs a TCP client link to a remote device and turns its text-headed messages into events for the
 * main form. Connect blocks until ConnectCallback signals; on success a BackgroundWorker runs the
 * Connected loop, which reads from a NetworkStream, dispatches each message by its prefix, and
 * pulls the remaining bytes of length-prefixed payloads through ReadPayload. Socket, stream,
 * status and parse results live in static fields shared by every instance, and events always carry
 * the most recently constructed instance as sender. Outgoing text goes through Write on the stream
 * or Send on the socket, and failures tear both down and report through ConnectionEvent.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.ComponentModel;

namespace CameraRemotePC
{
    public class WifiService
    {
        /// <summary>
        /// Raised from socket callback and worker threads, not from the thread that called Connect,
        /// so handlers must marshal any UI work themselves.
        /// </summary>
        public event ConnectionEventHandler ConnectionEvent;
        public event DataReceivedEventHandler DataReceivedEvent;

        /// <summary>
        /// Every constructor overwrites this, and every event uses it as sender, so with several
        /// instances the newest one is reported regardless of which raised the event.
        /// </summary>
        private static WifiService mWifiService = null;

        /// <summary>
        /// Static, so all instances share one endpoint, socket, stream and status; only one
        /// connection can exist at a time.
        /// </summary>
        private static IPEndPoint ServerEndPoint = null;
        private static Socket mSocket = null;
        private static NetworkStream mStream = null;
        private static ConnectionStatus Status = ConnectionStatus.None;

        /// <summary>
        /// connectDone pairs Connect with ConnectCallback and sendDone pairs Send with
        /// SendCallback; each is Reset before the asynchronous call and Set by the callback on
        /// success or failure so the blocked caller resumes.
        /// </summary>
        private static ManualResetEvent connectDone = new ManualResetEvent(false);
        private static ManualResetEvent sendDone = new ManualResetEvent(false);
        private static ManualResetEvent receiveDone = new ManualResetEvent(false);

        /// <summary>
        /// Filled by ReceiveCallback once a zero-byte read ends the accumulation.
        /// </summary>
        private static String response = String.Empty;
        /// <summary>
        /// Declared payload length of the message being parsed; reset to 0 at the start of each
        /// parser and read later by the progress lambda and finally blocks.
        /// </summary>
        private static int dataLength = 0;

        /// <summary>
        /// Text of the message currently being handled by the receive loop; cleared at the start of
        /// every iteration.
        /// </summary>
        private string msg;
        private static string[] splitter = { ":::" };
        /// <summary>
        /// Shared split result, overwritten by every message handler and parser.
        /// </summary>
        private static string[] msgs;

        public int Port;

        /// <summary>
        /// Static, so the status reported by GetStatus is the same for all instances.
        /// </summary>
        public static void SetStatus(ConnectionStatus status)
        {
            Status = status;
        }

        public ConnectionStatus GetStatus()
        {
            return Status;
        }

        /// <summary>
        /// Connect rebuilds the endpoint from Ip and Port on every call, so changing them between
        /// connections takes effect without a new instance.
        /// </summary>
        public string Ip = "0.0.0.0";

        private FormMain mFormMain;
        private BackgroundWorker mReceiver;

        public WifiService(FormMain form)
        {
            mWifiService = this;

            mFormMain = form;
            mStream = null;
            mSocket = null;

            ServerEndPoint = null;

            WifiService.SetStatus(ConnectionStatus.None);
        }

        /// <summary>
        /// IPAddress.Parse throws FormatException on an invalid address, so construction fails
        /// before any status is set.
        /// </summary>
        public WifiService(String ip, int port)
        {
            mWifiService = this;

            mStream = null;
            mSocket = null;

            this.Ip = ip;
            this.Port = port;

            ServerEndPoint = new IPEndPoint(IPAddress.Parse(Ip), Port);
            WifiService.SetStatus(ConnectionStatus.None);
        }

        /// <summary>
        /// Same as the address-and-port constructor, additionally keeping the form reference.
        /// </summary>
        public WifiService(String ip, int port, FormMain form)
        {
            mWifiService = this;

            mFormMain = form;
            mStream = null;
            mSocket = null;

            this.Ip = ip;
            this.Port = port;

            ServerEndPoint = new IPEndPoint(IPAddress.Parse(Ip), Port);
            WifiService.SetStatus(ConnectionStatus.None);
        }

        /// <summary>
        /// Deliberate disconnect: unlike ConnectionLost, the LostConnection event fires before the
        /// socket is shut down and the status ends as None rather than LostConnection.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (mStream != null)
                {
                    mStream.Close();
                    mStream = null;
                }
                // The event is raised only when a socket existed, so calling Stop twice reports
                // the closure once.
                if (mSocket != null)
                {
                    //Connection Lost!
                    if (ConnectionEvent != null) ConnectionEvent.Invoke(mWifiService, new ConnectionEventArgs(ConnectionStatus.LostConnection, "Connection closed."));
                    // Shutdown is attempted only while connected; Close alone is used for a socket
                    // that never finished connecting.
                    if (mSocket.Connected) mSocket.Shutdown(SocketShutdown.Both);
                    mSocket.Close();
                    mSocket = null;
                }

                WifiService.SetStatus(ConnectionStatus.None);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Status is set before cleanup and the event is raised after it, so handlers that query
        /// GetStatus see FailedToConnect and a released socket.
        /// </summary>
        private void ConnectionFailed()
        {
            try
            {
                WifiService.SetStatus(ConnectionStatus.FailedToConnect);

                if (mStream != null)
                {
                    mStream.Close();
                    mStream = null;
                }
                if (mSocket != null)
                {
                    if (mSocket.Connected) mSocket.Shutdown(SocketShutdown.Both);
                    mSocket.Close();
                    mSocket = null;
                }

                //Connection Failed!
                if (ConnectionEvent != null) ConnectionEvent.Invoke(mWifiService, new ConnectionEventArgs(ConnectionStatus.FailedToConnect, "Connection failed."));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called from the receive loop when a read fails or the peer closes; same ordering as
        /// ConnectionFailed but reporting LostConnection.
        /// </summary>
        private void ConnectionLost()
        {
            try
            {
                WifiService.SetStatus(ConnectionStatus.LostConnection);

                if (mStream != null)
                {
                    mStream.Close();
                    mStream = null;
                }
                if (mSocket != null)
                {
                    if (mSocket.Connected) mSocket.Shutdown(SocketShutdown.Both);
                    mSocket.Close();
                    mSocket = null;
                }

                //Connection Lost!
                if (ConnectionEvent != null) ConnectionEvent.Invoke(mWifiService, new ConnectionEventArgs(ConnectionStatus.LostConnection, "Connection lost."));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Blocks the caller until ConnectCallback sets connectDone, whether the connection
        /// succeeds or fails.
        /// </summary>
        public void Connect()
        {
            try
            {
                WifiService.SetStatus(ConnectionStatus.Connecting);

                // Built here rather than reused so the current Ip and Port values are always used.
                ServerEndPoint = new IPEndPoint(IPAddress.Parse(Ip), Port);
                mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                connectDone.Reset();
                mSocket.BeginConnect(ServerEndPoint, new AsyncCallback(ConnectCallback), mSocket); // Connecting to the remote endpoint.
                // Without this wait the caller could Write or Send before mStream exists.
                connectDone.WaitOne(); // Wait until connect done.
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                // Reached when parsing or socket creation throws before BeginConnect, in which
                // case WaitOne was never entered and no callback will run.
                connectDone.Set();
            }
        }

        /// <summary>
        /// Runs on an I/O thread when the connect attempt completes.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object. 
                Socket client = (Socket)ar.AsyncState;

                // EndConnect throws if the connection was refused or timed out, sending control to
                // the catch, which tears down and reports FailedToConnect.
                client.EndConnect(ar);
                // Released before the stream and worker exist, so Connect can return slightly
                // before mStream is assigned.
                connectDone.Set(); // Signal that the connection has been made.

                WifiService.SetStatus(ConnectionStatus.Connected);

                ConnectionEvent.Invoke(mWifiService, new ConnectionEventArgs(ConnectionStatus.Connected, "Connected remote. " + client.RemoteEndPoint.ToString()));

                // Wraps mSocket, the static field, rather than the local client; both refer to the
                // same socket created in Connect.
                mStream = new NetworkStream(mSocket);

                // Setup the listener
                mReceiver = new BackgroundWorker();
                mReceiver.WorkerSupportsCancellation = true;
                // The worker's DoWork is the blocking receive loop in Connected; nothing calls
                // CancelAsync, so the loop ends only when the socket disconnects or a read throws.
                mReceiver.DoWork += new DoWorkEventHandler(Connected);
                mReceiver.RunWorkerAsync();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                ConnectionFailed();
                connectDone.Set();
            }
        }

        /// <summary>
        /// Receive loop: treats the bytes of each Read as one message, dispatches by prefix and
        /// raises DataReceivedEvent with a numeric code, for example 9 for preview data, 14 for
        /// photo results, 95 for folder listings and 26 for file content.
        /// </summary>
        private void Connected(object sender, DoWorkEventArgs e)
        {
            try
            {
                // BackgroundWorker thread
                Byte[] dataArray = new Byte[1024];
                // Ends quietly once the socket reports it is no longer connected; read failures
                // leave through the catch instead.
                while (mSocket.Connected)
                {
                    msg = "";

                    // Kept true while a message, including any payload read, is being handled; it
                    // is cleared only after a message completes normally.
                    FormMain.gDataProcessing = true;

                    // Receive the response from the remote device.
                    int len = 0;
                    if (mStream.CanRead)
                    {
                        // Reads at most 1024 bytes; parsers that need more read the remainder
                        // directly from mStream via ReadPayload.
                        len = mStream.Read(dataArray, 0, dataArray.Length);
                        // A zero-length read means the peer closed the connection; throwing routes
                        // it to ConnectionLost.
                        if (len == 0) throw new IOException("Connection closed by the remote.");

                        msg = System.Text.Encoding.UTF8.GetString(dataArray, 0, len);
                        // Replace removes every occurrence of the pair, not just the trailing one.
                        if (msg.EndsWith("\n\r")) msg = msg.Replace("\n\r", "");
                        if (msg.EndsWith("\r\n")) msg = msg.Replace("\r\n", "");

                        // Preview frames: header plus binary image bytes, some of which may
                        // already sit in dataArray after the header.
                        if (msg.StartsWith("DATASTART"))
                        {
                            FormMain.gPreviewDataReceived = GetPreviewData(msg, dataArray, len);

                            if (FormMain.gPreviewDataReceived != null) DataReceivedEvent.Invoke(mWifiService, new DataReceivedEventArgs(9, msg, FormMain.gPreviewDataReceived, 0));
                        }
                        else if (msg.StartsWith("PHOTORESULT"))
                        {
                            //PHOTORESULT:::"+preResult+":::"+photoResult
                            msgs = System.Text.RegularExpressions.Regex.Split(msg, ":::");

                            // Kept as the result whenever the second field is missing or not a
                            // number.
                            int photoResult = 12;
                            try
                            {
                                photoResult = Convert.ToInt32(msgs[1]);
                            }
                            catch (Exception)
                            { }

                            DataReceivedEvent.Invoke(mWifiService, new DataReceivedEventArgs(14, msg, null, photoResult));
                        }
                        else if (msg.StartsWith("FOLDERFILES"))
                        {
                            //FOLDERFILES:::"+filesInfo.Length+":::"+files.Length
                            int filesStatus = PrepareFileListData(msg);
                            // filesStatus is a FileResult value; the listing bytes themselves are
                            // left in FormMain.gFolderFileListData.
                            DataReceivedEvent.Invoke(mWifiService, new DataReceivedEventArgs(95, msg, null, filesStatus));
                        }
                        else if (msg.Length > 1 && (msg.StartsWith("FILERENAME") || msg.StartsWith("FILEDELETE")))
                        {//FILERENAME,FILEDELETE
                            //FILEDELETE:::NOFILE:::filename
                            msgs = System.Text.RegularExpressions.Regex.Split(msg, ":::");

                            // Only the second field is inspected; NOFILE is checked before SUCCESS
                            // and ERROR, and anything else stays FR_FILE_ERROR.
                            String msgResult = msgs[1];

                            int filesStatus = (int)FileResult.FR_FILE_ERROR;
                            if (msgResult.Contains("NOFILE")) filesStatus = (int)FileResult.FR_NO_FILE;
                            else if (msgResult.Contains("SUCCESS")) filesStatus = (int)FileResult.FR_SUCCESS;
                            else if (msgResult.Contains("ERROR")) filesStatus = (int)FileResult.FR_FILE_ERROR;

                            DataReceivedEvent.Invoke(mWifiService, new DataReceivedEventArgs(99, msg, null, filesStatus));
                        }
                        else if (msg.StartsWith("FILEPREVIEWCONTENT"))
                        {
                            // Same header layout and parsing as DATASTART, reported under code 27
                            // instead of 9.
                            FormMain.gPreviewDataReceived = GetPreviewData(msg, dataArray, len);

                            if (FormMain.gPreviewDataReceived != null) DataReceivedEvent.Invoke(mWifiService, new DataReceivedEventArgs(27, msg, FormMain.gPreviewDataReceived, 0));
                        }
                        else if (msg.StartsWith("FILECONTENT"))
                        {
                            // Reads the whole file payload synchronously before the event below
                            // fires; progress events are raised during the read.
                            int fileStatus = PrepareFileData(msg);

                            DataReceivedEvent.Invoke(mWifiService, new DataReceivedEventArgs(26, msg, null, fileStatus));
                        }
                        else if (msg.StartsWith("SETTINGSRESULT"))
                        {
                            // Both fields must parse as integers; if either fails, no event is
                            // raised and the message is dropped.
                            msgs = System.Text.RegularExpressions.Regex.Split(msg, ":::");
                            try
                            {
                                // Parsed only to check it is numeric; the value itself is
                                // discarded.
                                Convert.ToInt32(msgs[1]);
                                int setResult = Convert.ToInt32(msgs[2]);

                                DataReceivedEvent.Invoke(mWifiService, new DataReceivedEventArgs(200, msg, null, setResult));
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else if (msg.StartsWith("ZOOMRESULT"))
                        {
                            msgs = System.Text.RegularExpressions.Regex.Split(msg, ":::");
                            try
                            {
                                int result = Convert.ToInt32(msgs[1]);
                                DataReceivedEvent.Invoke(mWifiService, new DataReceivedEventArgs(73, msg, null, result));
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else if (msg.StartsWith("VIDEORESULT"))
                        {
                            msgs = System.Text.RegularExpressions.Regex.Split(msg, ":::");
                            try
                            {
                                // As with SETTINGSRESULT, the first number is only validated and
                                // the second is reported.
                                Convert.ToInt32(msgs[1]);
                                int videoResult = Convert.ToInt32(msgs[2]);

                                DataReceivedEvent.Invoke(mWifiService, new DataReceivedEventArgs(36, msg, null, videoResult));
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else if (msg.StartsWith("CAMERASETTINGS"))
                        {
                            //"CAMERASETTINGS:::11
                            try
                            {
                                // Reports code 50 with a result of 0; handlers receive the raw
                                // message text to interpret.
                                msgs = System.Text.RegularExpressions.Regex.Split(msg, ":::");
                                DataReceivedEvent.Invoke(mWifiService, new DataReceivedEventArgs(50, msg, null, 0));
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else if (msg.StartsWith("WIFIINFO"))
                        {
                            try
                            {
                                msgs = System.Text.RegularExpressions.Regex.Split(msg, ":::");

                                // Stored before the event so handlers for code 101 can read the
                                // new address and port; a non-numeric port skips both the port
                                // assignment and the event.
                                FormMain.gWifiInfoIp = msgs[1];
                                FormMain.gWifiInfoPort = Convert.ToInt32(msgs[2]);

                                DataReceivedEvent.Invoke(mWifiService, new DataReceivedEventArgs(101, msg, null, 0));
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            // Unrecognised messages are dropped without any event.
                            msg = "";
                        }

                        // A fresh buffer each iteration, so bytes left from a longer earlier read
                        // cannot leak into the next message.
                        dataArray = new Byte[1024];
                        FormMain.gDataProcessing = false;
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                receiveDone.Set();
                // Any uncaught exception in the loop, including a read failure or a throwing
                // handler, ends the worker and reports the connection as lost.
                ConnectionLost();
            }
        }

        /// <summary>
        /// Accumulates decoded text from repeated BeginReceive calls on a StateObject and stores it
        /// in response once a zero-byte read signals the end of data.
        /// </summary>
        private void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the state object and the client socket from the asynchronous state object.
                StateObject state = (StateObject)ar.AsyncState;
                Socket client = state.workSocket;

                // Read data from the remote device.
                int bytesRead = client.EndReceive(ar);
                // Each chunk is decoded separately and appended, then the next receive is started
                // with the same state.
                if (bytesRead > 0)
                {
                    // There might be more data, so store the data received so far.
                    state.sb.Append(Encoding.UTF8.GetString(state.buffer, 0, bytesRead));
                    // Get the rest of the data.
                    client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state);
                }
                else
                {
                    // All the data has arrived; put it in response.
                    if (state.sb.Length > 1) response = state.sb.ToString();
                }
            }
            catch (Exception e)
            {
                // Unlike the receive loop, this path closes mSocket again after ConnectionLost;
                // since ConnectionLost has already nulled it, the null check normally skips that
                // second close.
                Console.WriteLine(e.ToString());
                receiveDone.Set();
                ConnectionLost();
                try
                {
                    if (mSocket != null)
                    {
                        mSocket.Close();
                        mSocket = null;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Synchronous write on the stream; before a connection mStream is null and the resulting
        /// exception is swallowed, so the data is dropped without notice.
        /// </summary>
        public void Write(String data)
        {
            try
            {
                // Convert the string data to byte data using utf-8 encoding.
                byte[] tempByte = Encoding.UTF8.GetBytes(data);

                // Writes the whole UTF-8 byte array; no delimiter or length prefix is added.
                if (mStream.CanWrite) mStream.Write(tempByte, 0, tempByte.Length);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Asynchronous send on the raw socket, made blocking by waiting for SendCallback to set
        /// sendDone.
        /// </summary>
        public void Send(String data)
        {
            try
            {
                // Convert the string data to byte data using utf-8 encoding.
                byte[] tempByte = Encoding.UTF8.GetBytes(data);

                // Begin sending the data to the remote device.
                sendDone.Reset();
                // The socket is passed as async state so SendCallback can complete the send with
                // EndSend.
                mSocket.BeginSend(tempByte, 0, tempByte.Length, 0, new AsyncCallback(SendCallback), mSocket);
                sendDone.WaitOne();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                sendDone.Set();
            }
        }

        /// <summary>
        /// Sets sendDone on both success and failure so Send never stays blocked after the callback
        /// runs.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.
                Socket client = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.
                client.EndSend(ar);

                // Signal that all bytes have been sent.
                sendDone.Set();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                sendDone.Set();
            }
        }

        /// <summary>
        /// Parses a header of the form PREFIX:::length:::width:::height:::, stores width and height
        /// in FormMain, and returns exactly length payload bytes, or null if the header is
        /// malformed or the read fails.
        /// </summary>
        private Byte[] GetPreviewData(String msg, Byte[] received, int receivedLength)
        {
            Byte[] previewData = null;
            try
            { 
                dataLength = 0;
                //PRW_DATASTART:::"+data.Length+":::width:::height

                msgs = System.Text.RegularExpressions.Regex.Split(msg, ":::");
                try
                {
                    // Any missing or non-numeric field among length, width and height makes the
                    // whole message rejected with null, and the receive loop then raises no event.
                    dataLength = Convert.ToInt32(msgs[1]);

                    FormMain.gPreviewWidth = Convert.ToInt32(msgs[2]);
                    FormMain.gPreviewHeight = Convert.ToInt32(msgs[3]);
                }
                catch (Exception)
                {
                    return null;
                }

                Byte[] data = null;
                // A fifth field means payload bytes arrived in the same read as the header.
                if (msgs.Length > 4 && msgs[4].Length > 0)
                {
                    // Header byte count is the joined first four fields plus the trailing
                    // separator; for "DATASTART:::5:::2:::3:::" that is 21 + 3 = 24, so payload
                    // starts at byte 24. This matches byte offsets only for ASCII header text.
                    int headerLength = String.Join(":::", msgs, 0, 4).Length + 3; // ASCII: a byte a character
                    // Takes the rest of this read after the header as the payload's first bytes.
                    data = received.Skip(headerLength).Take(receivedLength - headerLength).ToArray();
                }

                // Continues reading from the stream until length bytes are collected, counting
                // those prefix bytes first.
                previewData = ReadPayload(dataLength, data, null);
            }
            catch (Exception)
            {
            }

            return previewData;
        }


        /// <summary>
        /// Reads a file sent as FILECONTENT:::length followed by raw bytes, stores them in
        /// FormMain.gFileContentsDataReceived, and returns a FileResult code.
        /// </summary>
        private int PrepareFileData(String msg)
        {
            int fileStatus = (int)FileResult.FR_READY;

            Byte[] fileData = null;

            try
            {
                dataLength = 0;

                //PRW_FILECONTENT:::"+data.Length+":::NOFILE or FILEERROR or SUCCESS:::filename
                msgs = System.Text.RegularExpressions.Regex.Split(msg, ":::");

                // Status words are searched in the whole message, and a message with more than
                // four fields is rejected before any payload is read.
                if (msg.Contains("NOFILE")) fileStatus = (int)FileResult.FR_NO_FILE;
                else if (msg.Contains("FILEERROR")) fileStatus = (int)FileResult.FR_FILE_ERROR;
                else if (msgs.Length > 4)
                {
                    fileStatus = (int)FileResult.FR_FILE_ERROR;
                }
                else
                {
                    try
                    {
                        try
                        {
                            // FileLength and FileReceivedLength give the form a progress ratio;
                            // FileReceivedLength reaching FileLength + 1 marks the transfer as
                            // finished.
                            dataLength = Convert.ToInt32(msgs[1]);
                            FormMain.FileLength = dataLength;
                            FormMain.FileReceivedLength = 0;
                        }
                        catch (Exception)
                        {
                            // dataLength is still 0 here, so this sets 1, marking the transfer
                            // finished with nothing received.
                            FormMain.FileReceivedLength = dataLength + 1;
                            fileStatus = (int)FileResult.FR_FILE_ERROR;
                        }

                        // The form is told the file size via code 28 before the payload is read,
                        // so it can prepare progress display.
                        if (fileStatus == (int)FileResult.FR_READY)
                        {
                            //참조 메인폼에 파일 정보를 미리 보낸다.
                            DataReceivedEvent.Invoke(mWifiService, new DataReceivedEventArgs(28, msg, null, 0));

                            // Each chunk read updates FileReceivedLength and raises code 210 with
                            // text like "65536 / 200000".
                            fileData = ReadPayload(dataLength, null, alreadyRead =>
                            {
                                FormMain.FileReceivedLength = alreadyRead;
                                DataReceivedEvent.Invoke(mWifiService, new DataReceivedEventArgs(210, alreadyRead + " / " + dataLength, null, 0));
                            });
                        }
                    }
                    catch (Exception)
                    {
                        fileStatus = (int)FileResult.FR_FILE_ERROR;
                    }
                    finally
                    {
                        // Runs on success and failure alike, so the form always sees completion;
                        // fileData stays null when parsing or reading failed.
                        FormMain.FileReceivedLength = dataLength + 1;
                        FormMain.gFileContentsDataReceived = fileData;
                        // FR_READY survives only if no step set an error, and is then reported as
                        // FR_SUCCESS.
                        if (fileStatus == (int)FileResult.FR_READY) fileStatus = (int)FileResult.FR_SUCCESS;
                    }
                }
            }
            catch (Exception)
            {
            }

            return fileStatus;
        }

        /// <summary>
        /// Returns exactly length bytes: first up to length bytes of prefix, then the rest from
        /// mStream, never reading past length so the next message's bytes stay in the stream.
        /// </summary>
        private Byte[] ReadPayload(int length, Byte[] prefix, Action<int> progress)
        {
            // Rejects negative lengths from a parsed header before allocating anything.
            if (length < 0) throw new OverflowException();

            using (MemoryStream payload = new MemoryStream())
            {
                int alreadyRead = 0;
                if (prefix != null)
                {
                    // Excess prefix bytes beyond length are discarded; with length 10 and a
                    // 16-byte prefix only 10 are kept and nothing is read from the stream.
                    alreadyRead = Math.Min(prefix.Length, length);
                    payload.Write(prefix, 0, alreadyRead);
                }

                // Buffer is capped at 64 KiB; for length 0 it is empty, the loop is skipped and an
                // empty array is returned.
                Byte[] chunk = new Byte[Math.Min(length, 65536)];
                while (alreadyRead < length)
                {
                    // Requests the smaller of a full chunk and the bytes still missing; for length
                    // 100000 with a 500-byte prefix the reads ask 65536, then up to 33964.
                    int bytesRead = mStream.Read(chunk, 0, Math.Min(chunk.Length, length - alreadyRead));
                    // A closed stream before length bytes arrive throws instead of returning a
                    // short payload.
                    if (bytesRead == 0) throw new IOException("Connection closed by the remote.");
                    payload.Write(chunk, 0, bytesRead);
                    alreadyRead += bytesRead;
                    // Progress is reported after each stream read with the running total, which
                    // includes prefix bytes; the prefix alone triggers no call.
                    if (progress != null) progress(alreadyRead);
                }

                return payload.ToArray();
            }
        }

        /// <summary>
        /// Reads a folder listing sent as FOLDERFILES:::length:::count followed by raw bytes,
        /// stores them in FormMain.gFolderFileListData and the count in gFolderFilesCount, and
        /// returns a FileResult code.
        /// </summary>
        private int PrepareFileListData(String msg)
        {
            int fileStatus = (int)FileResult.FR_READY;

            Byte[] fileListData = null;

            try
            {
                dataLength = 0;

                //PRW_FOLDERFILES:::"+filesInfo.Length+":::"+ files.Length
                msgs = System.Text.RegularExpressions.Regex.Split(msg, ":::");

                // NOFILES and NOFOLDER both map to FR_NO_FILE; each marker returns without reading
                // a payload.
                if (msg.Contains("NOFILES")) fileStatus = (int)FileResult.FR_NO_FILE;
                else if (msg.Contains("NOFOLDER")) fileStatus = (int)FileResult.FR_NO_FILE;
                else if (msg.Contains("FOLDERERROR")) fileStatus = (int)FileResult.FR_FILE_ERROR;
                else if (msgs.Length < 2)
                {
                    // Without a length field there is nothing to read.
                    fileStatus = (int)FileResult.FR_FILE_ERROR;
                }
                else
                {
                    try
                    {
                        try
                        {
                            dataLength = Convert.ToInt32(msgs[1]);
                            FormMain.FileListDataLength = dataLength;
                            FormMain.FileListReceivedLength = 0;
                            // A missing or non-numeric count also lands in the catch, after
                            // FileListDataLength has already been set from the length.
                            FormMain.gFolderFilesCount = Convert.ToInt32(msgs[2]);
                        }
                        catch (Exception)
                        {
                            // Marks the listing as finished with dataLength + 1, which is 1 if the
                            // length failed to parse.
                            FormMain.FileListReceivedLength = dataLength + 1;
                            fileStatus = (int)FileResult.FR_FILE_ERROR;
                        }

                        if (fileStatus == (int)FileResult.FR_READY)
                        {
                            // Progress updates only FileListReceivedLength; unlike file content,
                            // no progress event is raised.
                            fileListData = ReadPayload(dataLength, null, alreadyRead =>
                            {
                                FormMain.FileListReceivedLength = alreadyRead;
                            });
                        }
                    }
                    catch (Exception)
                    {
                        fileStatus = (int)FileResult.FR_FILE_ERROR;
                    }
                    finally
                    {
                        // Always runs, so the form sees completion and gets the listing, or null
                        // when parsing or reading failed.
                        FormMain.FileListReceivedLength = dataLength + 1;
                        FormMain.gFolderFileListData = fileListData;
                        if (fileStatus == (int)FileResult.FR_READY) fileStatus = (int)FileResult.FR_SUCCESS;
                    }
                }
            }
            catch (Exception)
            {
            }

            return fileStatus;
        }
    }
}
