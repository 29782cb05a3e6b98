// Stand-in for the remote station that drives DomeControl over the remote-control link: it
// connects to DomeControl (or listens for it), sends each command named on its command line, and
// prints every response and text message it gets until the link is quiet for 5 seconds.
using System;
using System.Net;
using System.Net.Sockets;
using DomeControl;

namespace RemoteStation
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: RemoteStation.exe connect <ip> <port> start|stop ...   or   RemoteStation.exe listen <port> start|stop ...");
                return 2;
            }
            bool listen = args[0] == "listen";
            int first = listen ? 2 : 3;
            TcpClient client;
            if (listen)
            {
                var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
                listener.Start();
                Console.WriteLine("waiting for DomeControl on port {0}", args[1]);
                client = listener.AcceptTcpClient();
                listener.Stop();
            }
            else
            {
                client = new TcpClient(args[1], int.Parse(args[2]));
            }
            Console.WriteLine("connected");
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                client.ReceiveTimeout = 5000;
                for (int i = first; i < args.Length; i++)
                {
                    CommandId id = args[i] == "stop" ? CommandId.StopRecording : CommandId.StartRecording;
                    var command = new Command { id = id, parameter = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds };
                    byte[] data = DomeControlProtocol.CommandToByteArray(command);
                    stream.Write(data, 0, data.Length);
                    Console.WriteLine("sent {0} {1}", id, command.parameter);
                    PrintResponses(stream);
                }
            }
            return 0;
        }

        private static void PrintResponses(NetworkStream stream)
        {
            byte[] buffer = new byte[Response.StructSize];
            try
            {
                while (true)
                {
                    for (int read = 0; read < buffer.Length;)
                    {
                        int n = stream.Read(buffer, read, buffer.Length - read);
                        if (n == 0)
                        {
                            Console.WriteLine("closed");
                            return;
                        }
                        read += n;
                    }
                    Response response = DomeControlProtocol.ResponseFromByteArray(buffer);
                    Console.WriteLine(response.id == ResponseId.TextMessage ? "text: " + DomeControlProtocol.TextOf(response) : string.Format("response: {0} {1}", response.id, response.parameter));
                }
            }
            catch (System.IO.IOException)
            {
            }
        }
    }
}
