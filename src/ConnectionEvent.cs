/*
 * Defines the connection states and the event arguments that carry one of them with a status text.
 * FormMain shows that text and treats only Connected as being connected.
 */
using System;

namespace CameraRemotePC
{
    public enum ConnectionStatus
    {
        None,
        Connecting,
        Connected,
        FailedToConnect,
        LostConnection
    }

    public delegate void ConnectionEventHandler(object sender, ConnectionEventArgs e);

    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionStatus Status { get; private set; }
        public string Message { get; private set; }

        public ConnectionEventArgs(ConnectionStatus status, string message)
        {
            Status = status;
            Message = message;
        }
    }
}
