// A plain stand-in for the phone's camera app, so that CameraRemotePC can be tried on this machine.
// It is not a camera: it draws its frames, and serves the files of one folder, over the protocol of
// ../shared/PROTOCOL.md. Usage: PhoneStub.exe [address] [port] [folder]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CameraRemotePC
{
    class PhoneStub
    {
        private static readonly string[] mSplitter = { ":::" };

        private readonly Dictionary<string, string[]> mOptions = new Dictionary<string, string[]>
        {
            { "51", new[] { "640x480", "1280x720", "1920x1080" } },
            { "52", new[] { "Low", "Normal", "High" } },
            { "53", new[] { "Auto", "Macro", "Infinity" } },
            { "54", new[] { "Off", "On", "Auto" } },
            { "502", new[] { "480p", "720p", "1080p" } },
            { "503", new[] { "30s", "60s", "Unlimited" } },
        };
        private readonly Dictionary<string, string> mValues = new Dictionary<string, string>();

        private string mAddress;
        private int mPort;
        private string mFolder;
        private NetworkStream mStream;
        private int mFrame;
        private int mZoom;
        private bool mRecording;

        static void Main(string[] args)
        {
            PhoneStub stub = new PhoneStub();
            stub.mAddress = args.Length > 0 ? args[0] : "127.0.0.1";
            stub.mPort = args.Length > 1 ? int.Parse(args[1]) : 8888;
            stub.mFolder = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "phone");
            Directory.CreateDirectory(stub.mFolder);
            foreach (KeyValuePair<string, string[]> option in stub.mOptions) stub.mValues[option.Key] = option.Value[0];
            stub.Run();
        }

        private void Run()
        {
            TcpListener listener = new TcpListener(IPAddress.Parse(mAddress), mPort);
            listener.Start();
            Console.WriteLine("Phone stand-in on " + mAddress + ":" + mPort + ", folder " + mFolder);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    client.NoDelay = true;
                    mStream = client.GetStream();
                    StreamReader reader = new StreamReader(mStream, Encoding.UTF8);
                    try
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (line.Length > 0) Answer(line.Split(mSplitter, StringSplitOptions.None));
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                    Console.WriteLine("PC gone.");
                }
            }
        }

        private void Write(string message, byte[] payload = null)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(message + "\r\n");
            mStream.Write(bytes, 0, bytes.Length);
            Thread.Sleep(30);
            if (payload == null || payload.Length == 0) return;
            mStream.Write(payload, 0, payload.Length);
            Thread.Sleep(30);
        }

        private byte[] DrawFrame()
        {
            using (Bitmap bitmap = new Bitmap(320, 240))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 14))
            using (MemoryStream jpeg = new MemoryStream())
            {
                graphics.Clear(mRecording ? Color.DarkRed : Color.DarkSlateBlue);
                graphics.DrawString("Frame " + (++mFrame) + "\n" + DateTime.Now.ToString("HH:mm:ss.fff") + "\nZoom " + mZoom, font, Brushes.White, 10 + mZoom * 10, 10 + mZoom * 8);
                bitmap.Save(jpeg, ImageFormat.Jpeg);
                return jpeg.ToArray();
            }
        }

        private void Answer(string[] command)
        {
            Console.WriteLine(string.Join(":::", command));
            string name = command.Length > 1 ? Path.Combine(mFolder, command[1]) : null;
            switch (command[0])
            {
                case "PREVIEW":
                    byte[] frame = DrawFrame();
                    Write("DATASTART:::" + frame.Length + ":::320:::240", frame);
                    break;
                case "PHOTO":
                    int n = 1;
                    while (File.Exists(Path.Combine(mFolder, "IMG_" + n + ".jpg"))) n++;
                    File.WriteAllBytes(Path.Combine(mFolder, "IMG_" + n + ".jpg"), DrawFrame());
                    Write("PHOTORESULT:::1:::IMG_" + n + ".jpg");
                    break;
                case "VIDEO":
                    mRecording = command[1] == "1";
                    Write("VIDEORESULT:::" + command[1] + ":::" + (mRecording ? 1 : 0));
                    break;
                case "ZOOM":
                    mZoom = Math.Max(0, Math.Min(10, mZoom + int.Parse(command[1])));
                    Write("ZOOMRESULT:::" + mZoom);
                    break;
                case "CAMERASETTINGS":
                    string[] options;
                    if (mOptions.TryGetValue(command[1], out options)) Write("CAMERASETTINGS:::" + command[1] + ":::" + mValues[command[1]] + ":::" + string.Join(":::", options));
                    break;
                case "SETTINGS":
                    bool known = mOptions.ContainsKey(command[1]) && mOptions[command[1]].Contains(command[2]);
                    if (known) mValues[command[1]] = command[2];
                    Write("SETTINGSRESULT:::" + command[1] + ":::" + (known ? 1 : 0));
                    break;
                case "FOLDERFILES":
                    string[] files = Directory.GetFiles(mFolder).Select(Path.GetFileName).OrderBy(f => f).ToArray();
                    byte[] list = Encoding.UTF8.GetBytes(string.Join("\n", files));
                    Write(files.Length == 0 ? "FOLDERFILES:::NOFILES" : "FOLDERFILES:::" + list.Length + ":::" + files.Length, list);
                    break;
                case "FILEPREVIEW":
                    try
                    {
                        byte[] image = File.ReadAllBytes(name);
                        using (Image decoded = Image.FromStream(new MemoryStream(image)))
                        {
                            Write("FILEPREVIEWCONTENT:::" + image.Length + ":::" + decoded.Width + ":::" + decoded.Height, image);
                        }
                    }
                    catch (Exception)
                    {
                        Write("FILEPREVIEWCONTENT:::NOFILE");
                    }
                    break;
                case "FILECONTENT":
                    if (!File.Exists(name))
                    {
                        Write("FILECONTENT:::0:::NOFILE:::" + command[1]);
                        break;
                    }
                    byte[] content;
                    try
                    {
                        content = File.ReadAllBytes(name);
                    }
                    catch (Exception)
                    {
                        Write("FILECONTENT:::0:::FILEERROR:::" + command[1]);
                        break;
                    }
                    Write("FILECONTENT:::" + content.Length + ":::SUCCESS:::" + command[1], content);
                    break;
                case "FILERENAME":
                case "FILEDELETE":
                    string result = "NOFILE";
                    try
                    {
                        if (File.Exists(name))
                        {
                            if (command[0] == "FILEDELETE") File.Delete(name);
                            else File.Move(name, Path.Combine(mFolder, command[2]));
                            result = "SUCCESS";
                        }
                    }
                    catch (Exception)
                    {
                        result = "ERROR";
                    }
                    Write(command[0] + ":::" + result + ":::" + command[1]);
                    break;
                case "WIFIINFO":
                    Write("WIFIINFO:::" + mAddress + ":::" + mPort);
                    break;
            }
        }
    }
}
