/*
 * Drives MainForm end to end from a temporary copy of the sample DomeControl.ini, with free ports
 * swapped in. Send and Receive speak the DomeControl binary protocol over TCP. Receive pumps the
 * window's messages with Application.DoEvents while it waits, because the form runs on the test
 * thread. UseEditor opens the configuration editor and works it from a timer tick, setting private
 * controls through TestSupport.Field. The tests cover the grid built from the sample, editor
 * Cancel versus OK, remote start and stop answered with the number of recording views, and the
 * text message sent when the recording server is unreachable.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using BoschAutoDome;
using CameraInterface;
using CameraView;
using DomeControl;
using Xunit;
using Command = DomeControl.Command;

namespace Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// The sample INI with the given listening port, recording-server port and server IP.
        /// </summary>
        private static string SampleIni(int listeningPort, int serverPort, string serverIP = null)
        {
            // The sample's text is edited directly: "ListeningPort=4000" gets the listening port
            // and "Port=4001" gets the recording-server port.
            string text = File.ReadAllText("DomeControl.ini").Replace("ListeningPort=4000", "ListeningPort=" + listeningPort).Replace("Port=4001", "Port=" + serverPort);
            if (serverIP != null)
            {
                // ServerIP is inserted as the first key under the [SETTINGS] header.
                text = text.Replace("[SETTINGS]", "[SETTINGS]\nServerIP=" + serverIP);
            }
            // A fresh GUID file name in the temp folder keeps tests from sharing one INI.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            File.WriteAllText(path, text);
            return path;
        }

        private static void Send(NetworkStream stream, CommandId id, int parameter)
        {
            byte[] bytes = DomeControlProtocol.CommandToByteArray(new Command { id = id, parameter = parameter });
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// The next response, while the window goes on handling its messages.
        /// </summary>
        private static Response Receive(NetworkStream stream)
        {
            // Responses have a fixed size, so the loop keeps reading until exactly
            // Response.StructSize bytes have arrived, even across partial reads.
            byte[] buffer = new byte[Response.StructSize];
            var watch = Stopwatch.StartNew();
            for (int read = 0; read < buffer.Length;)
            {
                // Without this pump the window, which shares this thread, could not handle the
                // command, and no response would ever come.
                Application.DoEvents();
                Assert.True(watch.ElapsedMilliseconds < 10000, "no response");
                if (stream.DataAvailable)
                {
                    read += stream.Read(buffer, read, buffer.Length - read);
                }
            }
            // One more pump after the full response, so work the window queued with it is handled
            // before the caller asserts on view state.
            Application.DoEvents();
            return DomeControlProtocol.ResponseFromByteArray(buffer);
        }

        [Fact]
        public void SampleIniBuildsTheGridWithItsViews()
        {
            using (var form = new MainForm(new[] { SampleIni(TestSupport.FreePort(), TestSupport.FreePort()) }))
            {
                form.Show();
                CameraViewControl grid = form.CameraView;
                // Two checks are packed into one compare: a 2-row grid gives 1, and 3 views give
                // 2.
                Assert.Equal(new[] { 1, 2 }, new[] { grid.Rows == 2 ? 1 : 0, grid.CameraViewCount - 1 });
                Assert.IsType<CameraViewAutoDome>(grid[0, 0]);
                Assert.Equal(typeof(CameraViewBase), grid[1, 0].GetType());
                // Views are numbered 1 to 3 in grid order: the top cell, then the second row left
                // and right.
                Assert.Equal(new[] { 1, 2, 3 }, new[] { grid[0, 0].Index, grid[1, 0].Index, grid[1, 1].Index });
                Assert.Equal(CameraViewControl.OverlayVisible.Always, grid.CameraIndexVisible);
                Assert.True(grid[0, 0].Active);
                form.Close();
                // Closing the form clears every view from the grid.
                Assert.Equal(0, grid.CameraViewCount);
            }
        }

        /// <summary>
        /// Opens the editor from the main window and, once it shows, lets act use it.
        /// </summary>
        private static void UseEditor(MainForm form, Action<ConfigEditorForm> act)
        {
            // A WinForms timer ticks on the UI thread, so it can find and drive the editor while
            // OpenConfigEditor is still showing it.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    ConfigEditorForm editor = Application.OpenForms.OfType<ConfigEditorForm>().FirstOrDefault();
                    if (editor != null && editor.Visible)
                    {
                        // Stopped before act runs, so act is called once even if later ticks fire.
                        timer.Stop();
                        act(editor);
                    }
                };
                timer.Start();
                form.OpenConfigEditor();
            }
        }

        [Fact]
        public void CancelKeepsTheSettingsAndAfterOkTheGridFollows()
        {
            using (var form = new MainForm(new[] { SampleIni(TestSupport.FreePort(), TestSupport.FreePort()) }))
            {
                form.Show();
                UseEditor(form, editor =>
                {
                    // Switches to the second tab before editing the recording-server address.
                    TestSupport.Field<TabControl>(editor, "_configTabControl").SelectedIndex = 1;
                    TestSupport.Field<IPAddressControlLib.IPAddressControl>(editor, "_recordingServerIP").Text = "127.0.0.6";
                    TestSupport.Field<Button>(editor, "_recodingServerAddButton").PerformClick();
                    // Cancel follows an add, so the asserts below prove the added server was
                    // dropped and the grid still has its 3 views.
                    TestSupport.Field<Button>(editor, "_cancelButton").PerformClick();
                });
                Assert.Single(Configuration.Instance.RecordingServers);
                Assert.Equal(3, form.CameraView.CameraViewCount);
                // Single view is switched on here so the check after OK can show it was left off
                // again.
                form.CameraView.SetSingleCameraView(form.CameraView[0, 0]);

                UseEditor(form, editor =>
                {
                    // The second camera control is hidden, which removes view 2 and leaves one row
                    // with views 1 and 3.
                    CameraConfigControl entrance = TestSupport.Field<System.Collections.Generic.List<CameraConfigControl>>(editor, "_cameras")[1];
                    TestSupport.Field<CheckBox>(entrance, "_showCameraBox").Checked = false;
                    // Item 2 of the box corresponds to OverlayVisible.SingleView, as asserted
                    // after OK.
                    TestSupport.Field<ComboBox>(editor, "_showCameraIndexBox").SelectedIndex = 2;
                    TestSupport.Field<Button>(editor, "_okButton").PerformClick();
                });
                Assert.Equal(new[] { 1, 2 }, new[] { form.CameraView.Rows, form.CameraView.CameraViewCount });
                Assert.Equal(new[] { 1, 3 }, new[] { form.CameraView[0, 0].Index, form.CameraView[0, 1].Index });
                Assert.True(!form.CameraView.SingleCameraViewActive && form.CameraView[0, 1].Visible);
                Assert.Equal(CameraViewControl.OverlayVisible.SingleView, form.CameraView.CameraIndexVisible);
            }
        }

        [Fact]
        public void RemoteStartAndStopRecordOnTheServerAndAreAnswered()
        {
            int listeningPort = TestSupport.FreePort();
            using (var form = new MainForm(new[] { SampleIni(listeningPort, TestSupport.StartRecordingServer()) }))
            using (var remote = new TcpClient("127.0.0.1", listeningPort))
            {
                form.Show();
                NetworkStream stream = remote.GetStream();
                // A short pause before the first command, so the form has set up the remote
                // connection.
                System.Threading.Thread.Sleep(500);

                Send(stream, CommandId.StartRecording, 1234);
                Response started = Receive(stream);
                // The parameter of the reply is the number of views now recording, so all 3 views
                // must be recording.
                Assert.Equal(new object[] { ResponseId.RecordingStarted, 3 }, new object[] { started.id, started.parameter });
                CameraViewBase[] views = { form.CameraView[0, 0], form.CameraView[1, 0], form.CameraView[1, 1] };
                Assert.All(views, v => Assert.True(v.Recording));

                Send(stream, CommandId.StopRecording, 0);
                Response stopped = Receive(stream);
                Assert.Equal(new object[] { ResponseId.RecordingStopped, 3 }, new object[] { stopped.id, stopped.parameter });
                Assert.All(views, v => Assert.False(v.Recording));

                // A second stop with nothing recording is still answered, with a count of 0.
                Send(stream, CommandId.StopRecording, 0);
                Assert.Equal(0, Receive(stream).parameter);
                form.Close();
                // Closing the form sends a Disconnect response to the connected remote.
                Assert.Equal(ResponseId.Disconnect, Receive(stream).id);
            }
        }

        [Fact]
        public void ARecordingServerThatIsDownGivesTheConnectedRemoteATextMessage()
        {
            // The test plays the remote station. With ServerIP set, the form connects out to this
            // listener, and the recording-server port is a free one where nothing listens.
            int stationPort = TestSupport.FreePort();
            var station = new TcpListener(IPAddress.Loopback, stationPort);
            station.Start();
            using (var form = new MainForm(new[] { SampleIni(stationPort, TestSupport.FreePort(), "127.0.0.1") }))
            {
                var watch = Stopwatch.StartNew();
                while (!station.Pending())
                {
                    Assert.True(watch.ElapsedMilliseconds < 10000, "DomeControl did not connect");
                    System.Threading.Thread.Sleep(50);
                }
                using (TcpClient remote = station.AcceptTcpClient())
                {
                    // The listener is no longer needed once the one connection is accepted.
                    station.Stop();
                    NetworkStream stream = remote.GetStream();
                    System.Threading.Thread.Sleep(500);
                    Send(stream, CommandId.StartRecording, 1);
                    string text = "";
                    // Up to three text messages are read, so earlier messages are skipped until
                    // one mentions Start.
                    for (int i = 0; i < 3 && !text.Contains("Start"); i++)
                    {
                        Response response = Receive(stream);
                        Assert.Equal(ResponseId.TextMessage, response.id);
                        text = DomeControlProtocol.TextOf(response);
                    }
                    Assert.Equal("unable to send command Start", text);
                }
            }
        }
    }
}
