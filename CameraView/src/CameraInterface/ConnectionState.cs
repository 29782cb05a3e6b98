namespace CameraInterface
{
    public enum ConnectionState
    {
        Connecting,
        Connected,
        Disconnected
    }

    public delegate void ConnectionStateChangedEventHandler(object sender, ConnectionState state);

    /// <summary>
    /// Base of the controls that connect a view to its camera and tell of each state change.
    /// </summary>
    public abstract class CameraControlBase
    {
        private ConnectionState _state = ConnectionState.Disconnected;

        public event ConnectionStateChangedEventHandler ConnectionStateChanged;

        public ConnectionState State
        {
            get { return _state; }
        }

        public abstract void Connect();

        public abstract void Disconnect();

        protected void SetState(ConnectionState state)
        {
            _state = state;
            if (ConnectionStateChanged != null)
            {
                ConnectionStateChanged(this, state);
            }
        }
    }
}
