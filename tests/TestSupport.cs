using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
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
        /// Calls a protected or private member, as a mouse or the framework would.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                if (info != null)
                {
                    return info.Invoke(target, args);
                }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        public static T Field<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    return (T)info.GetValue(target);
                }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>
        /// Shows the control in a window of the given client size.
        /// </summary>
        public static Form Show(Control control, int width, int height)
        {
            var form = new Form { ClientSize = new System.Drawing.Size(width, height) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Starts the recording-server stand-in in this process on a free loopback port.
        /// </summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static int StartRecordingServer()
        {
            int port = FreePort();
            new Thread(() => RecordingServerStandIn.Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
            Thread.Sleep(300);
            return port;
        }
    }
}
