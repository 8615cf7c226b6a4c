/*
 * Carries receive state between asynchronous callbacks: the client socket, a 1024-byte read
 * buffer, and a StringBuilder collecting text decoded from successive reads.
 */
using System.Text;
using System.Net.Sockets;

namespace CameraRemotePC
{
    public class StateObject
    {
        // Size of receive buffer.
        public const int BufferSize = 1024;
        // Receive buffer.
        public byte[] buffer = new byte[BufferSize];
        // Client socket.
        public Socket workSocket = null;
        // Received data string.
        public StringBuilder sb = new StringBuilder();
    }
}
