using System;
using System.IO;
using System.Text;

namespace DomeControl
{
    /// <summary>
    /// The commands that a remote station sends; the main window acts on these.
    /// </summary>
    public enum CommandId
    {
        StartRecording = 1,
        StopRecording = 2
    }

    public enum ResponseId
    {
        Disconnect = 0,
        RecordingStarted = 1,
        RecordingStopped = 2,
        TextMessage = 3
    }

    /// <summary>
    /// A command: its id, one number (the time stamp of a start) and up to DataSize bytes.
    /// </summary>
    public struct Command
    {
        public static readonly int StructSize = DomeControlProtocol.HeaderSize + DomeControlProtocol.DataSize;

        public CommandId id;
        public int parameter;
        public int dataLength;
        public byte[] data;
    }

    /// <summary>
    /// A response, laid out like a command, so both have the same size.
    /// </summary>
    public struct Response
    {
        public static readonly int StructSize = DomeControlProtocol.HeaderSize + DomeControlProtocol.DataSize;

        public ResponseId id;
        public int parameter;
        public int dataLength;
        public byte[] data;
    }

    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(Command command)
        {
            Command = command;
        }

        public Command Command { get; private set; }
    }

    /// <summary>
    /// The binary layout of the remote-control link: id, parameter and data length as
    /// little-endian 32-bit numbers, then DataSize bytes of data, the unused ones zero.
    /// </summary>
    public static class DomeControlProtocol
    {
        public const int HeaderSize = 12;
        public const int DataSize = 256;

        public static Response CreateResponse(ResponseId id, int parameter, byte[] payload)
        {
            int length = payload == null ? 0 : Math.Min(payload.Length, DataSize);
            var response = new Response { id = id, parameter = parameter, dataLength = length, data = new byte[DataSize] };
            if (length > 0)
            {
                Array.Copy(payload, response.data, length);
            }
            return response;
        }

        /// <summary>
        /// The text as UTF-8, cut to DataSize bytes.
        /// </summary>
        public static Response CreateTextResponse(string text)
        {
            return CreateResponse(ResponseId.TextMessage, 0, Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        public static string TextOf(Response response)
        {
            return Encoding.UTF8.GetString(response.data, 0, response.dataLength);
        }

        public static byte[] ResponseToByteArray(Response response)
        {
            return ToByteArray((int)response.id, response.parameter, response.dataLength, response.data);
        }

        public static byte[] CommandToByteArray(Command command)
        {
            return ToByteArray((int)command.id, command.parameter, command.dataLength, command.data);
        }

        public static Command CommandFromByteArray(byte[] bytes)
        {
            var command = new Command { id = (CommandId)BitConverter.ToInt32(bytes, 0), parameter = BitConverter.ToInt32(bytes, 4), dataLength = BitConverter.ToInt32(bytes, 8), data = new byte[DataSize] };
            Array.Copy(bytes, HeaderSize, command.data, 0, DataSize);
            return command;
        }

        public static Response ResponseFromByteArray(byte[] bytes)
        {
            Command fields = CommandFromByteArray(bytes);
            return new Response { id = (ResponseId)fields.id, parameter = fields.parameter, dataLength = fields.dataLength, data = fields.data };
        }

        private static byte[] ToByteArray(int id, int parameter, int dataLength, byte[] data)
        {
            var stream = new MemoryStream(HeaderSize + DataSize);
            var writer = new BinaryWriter(stream);
            writer.Write(id);
            writer.Write(parameter);
            writer.Write(dataLength);
            writer.Write(data ?? new byte[0], 0, Math.Min(data == null ? 0 : data.Length, DataSize));
            stream.SetLength(HeaderSize + DataSize);
            return stream.ToArray();
        }
    }
}
