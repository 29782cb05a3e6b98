using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// Command.SenderGuid and Configuration.Instance are process-wide, so the tests run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    internal static class TestSupport
    {
        /// <summary>
        /// Starts the recording-server stand-in in this process on a free loopback port.
        /// </summary>
        public static int StartRecordingServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            new Thread(() => RecordingServerStandIn.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
            Thread.Sleep(300);
            return port;
        }
    }
}
