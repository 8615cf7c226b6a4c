using System;

namespace CameraRemotePC
{
    public delegate void DataReceivedEventHandler(object sender, DataReceivedEventArgs e);

    public class DataReceivedEventArgs : EventArgs
    {
        /// <summary>What the reply is: 9 preview frame, 14 photo, 26/28/210 file content, 27 file preview,
        /// 36 video, 50 camera settings, 73 zoom, 95 folder files, 99 rename or delete, 101 Wi-Fi info, 200 setting result.</summary>
        public int Code { get; private set; }
        public string Message { get; private set; }
        public byte[] Data { get; private set; }
        public int Result { get; private set; }

        public DataReceivedEventArgs(int code, string message, byte[] data, int result)
        {
            Code = code;
            Message = message;
            Data = data;
            Result = result;
        }
    }
}
