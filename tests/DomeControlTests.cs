/*
 * Tests that Configuration writes and reads its INI file with every camera, recording server and
 * drive mount, clamps bad values and falls back to defaults, and that IniFile edits a file in
 * place. Also covers ConfigEditorForm's add, edit and OK flow, the combo names that Camera parses
 * into enums, and the byte layout of DomeControlProtocol's Command and Response. Every test writes
 * to its own GUID-named file under the temp folder. The editor tests load Configuration.Instance
 * before opening the form, because the form reads and changes that shared instance, as the asserts
 * on it show.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using BoschAutoDome;
using DomeControl;
using RecordingServerBase;
using Xunit;
using Command = DomeControl.Command;

namespace Tests
{
    public class IniSettingsTests
    {
        /// <summary>
        /// Returns a new GUID-named path in the temp folder and writes the text only when some is
        /// given, so TempIni() names a file that does not exist yet.
        /// </summary>
        private static string TempIni(string text = null)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            if (text != null)
            {
                File.WriteAllText(path, text);
            }
            return path;
        }

        [Fact]
        public void SaveThenLoadKeepsEveryCameraServerAndMount()
        {
            var config = new Configuration { CameraIDOffset = 3, RemoteServerIP = IPAddress.Parse("127.0.0.9"), ListeningPort = 4100, HeightPercentage5Camers = 70, AutoSendErrorReport = true };
            RecordingServer server = config.AddRecordingServer();
            server.IP = IPAddress.Parse("127.0.0.2");
            server.Port = 4200;
            DriveMount mount = config.AddDriveMount();
            mount.Path = @"\\nas\video";
            mount.DriveLetter = 'V';
            mount.RecordingServerID = 0;
            mount.MountTypeName = "UNC";
            Camera dome = config.AddCamera();
            dome.RecordingType = RecordingTypeEnum.AutoDome;
            dome.Name = "Dome";
            dome.IP = IPAddress.Parse("127.0.0.3");
            dome.Line = 2;
            dome.RecordingPath = "rec";
            Camera vlc = config.AddCamera();
            vlc.RecordingType = RecordingTypeEnum.VlcVideo;
            vlc.IP = IPAddress.Parse("127.0.0.4");
            vlc.EnableTranscoding = true;
            vlc.Resolution = ResolutionEnum.R720x480;
            vlc.RecordingServerID = 0;
            Camera ids = config.AddCamera();
            ids.RecordingType = RecordingTypeEnum.IDSuEye;
            ids.Manufacturer = CameraManufacturerEnum.IDS;
            ids.IDSIndex = 2;
            ids.IDSUndistortEnabled = true;
            Camera ffmpeg = config.AddCamera();
            ffmpeg.RecordingType = RecordingTypeEnum.ffmpeg;
            ffmpeg.Manufacturer = CameraManufacturerEnum.Axis;
            ffmpeg.IP = IPAddress.Parse("127.0.0.5");
            ffmpeg.RTSPProtocol = RTSPProtocolEnum.TCP;
            ffmpeg.MinFragDuration = 3000000;
            // Save fails when a camera's Name is null (see SaveWritesTheKeysOfEachRecordingType),
            // so each unnamed camera is named "Camera <ID>" first.
            foreach (Camera c in config.Cameras.Where(c => c.Name == null))
            {
                c.Name = "Camera " + c.ID;
            }
            string path = TempIni();
            Assert.True(config.Save(path));

            var loaded = new Configuration();
            loaded.Load(path);
            Assert.Equal(new object[] { 3, "127.0.0.9", 4100, 70, true }, new object[] { loaded.CameraIDOffset, loaded.RemoteServerIP.ToString(), loaded.ListeningPort, loaded.HeightPercentage5Camers, loaded.AutoSendErrorReport });
            // A recording server prints as "ID - IP:Port", and the first server added gets ID 0.
            Assert.Equal("0 - 127.0.0.2:4200", loaded.RecordingServers.Single().ToString());
            Assert.True(mount.Equals(loaded.DriveMounts.Single()));
            Camera[] c2 = loaded.Cameras.ToArray();
            // Cameras come back in the order they were added, and their types as numbers 0 to 3
            // match AutoDome, VlcVideo, IDSuEye and ffmpeg.
            Assert.Equal(new[] { 0, 1, 2, 3 }, c2.Select(c => (int)c.RecordingType));
            Assert.Equal(new object[] { "Dome", "127.0.0.3", 2, "rec" }, new object[] { c2[0].Name, c2[0].IP.ToString(), c2[0].Line, c2[0].RecordingPath });
            Assert.Equal(new object[] { true, ResolutionEnum.R720x480, 0 }, new object[] { c2[1].EnableTranscoding, c2[1].Resolution, c2[1].RecordingServerID });
            Assert.Equal(new object[] { CameraManufacturerEnum.IDS, 2, true }, new object[] { c2[2].Manufacturer, c2[2].IDSIndex, c2[2].IDSUndistortEnabled });
            Assert.Equal(new object[] { CameraManufacturerEnum.Axis, RTSPProtocolEnum.TCP, 3000000 }, new object[] { c2[3].Manufacturer, c2[3].RTSPProtocol, c2[3].MinFragDuration });
            // Camera IDs count from 0 in the order added, so the vlc camera is 1 and is the only
            // one assigned to server 0. The cameras that never set RecordingServerID do not match,
            // so their default is not 0.
            Assert.Equal(new[] { 1 }, loaded.GetCamerasByRecordingServerID(0).Select(c => c.ID));
            Assert.Single(loaded.GetDriveMountsByRecordingServerID(0));

            // Loading the same file again into the same object replaces the lists rather than
            // adding to them, so there are still four cameras.
            loaded.Load(path);
            Assert.Equal(4, loaded.Cameras.Count);
        }

        [Fact]
        public void LoadClampsAndFallsBackToDefaults()
        {
            var config = new Configuration();
            // Each value is out of range or malformed. NumberOfCameras 40 is clamped to 32,
            // CameraIdOffset and HeightPercentage3Cameras 0 rise to 1, HeightPercentage5Cameras
            // 100 drops to 99, and ListeningPort "abc" gives 0, not the 4000 a missing key gives.
            // ServerIP keeps the address before "/24". Section names match in any case, so both
            // [camera1] and [CAMERA2] are read.
            config.Load(TempIni("[SETTINGS]\nNumberOfCameras=40\nCameraIdOffset=0\nHeightPercentage3Cameras=0\nHeightPercentage5Cameras=100\nListeningPort=abc\nServerIP=10.1.1.1/24\n"
                + "[camera1]\nType=ffmpeg\nIP=127.0.0.1\nStreamIndex=0\nMinFragDuration=999\n[CAMERA2]\nType=Bogus\nIP=127.0.0.2\n[CAMERA3]\nType=VlcVideo\nIP=127.0.0.3\nLine=0\n"));
            Assert.Equal(new[] { 32, 1, 1, 99, 0 }, new[] { config.NumberOfCameras, config.CameraIDOffset, config.HeightPercentage3Camers, config.HeightPercentage5Camers, config.ListeningPort });
            Assert.Equal("10.1.1.1", config.RemoteServerIP.ToString());
            Camera ffmpeg = config.Cameras[0];
            // For the ffmpeg camera, StreamIndex 0 is raised to 1 and MinFragDuration 999 becomes
            // 0. The missing ConnectionTimeout defaults to 2000000, RTSPProtocol to Default and
            // BoschPTZEnabled to true.
            Assert.Equal(new object[] { 1, 0, 2000000, RTSPProtocolEnum.Default, true }, new object[] { ffmpeg.StreamIndex, ffmpeg.MinFragDuration, ffmpeg.ConnectionTimeout, ffmpeg.RTSPProtocol, ffmpeg.BoschPTZEnabled });
            // The unknown type "Bogus" falls back to VlcVideo, and the camera's IP is still read.
            Assert.Equal(new object[] { RecordingTypeEnum.VlcVideo, "127.0.0.2" }, new object[] { config.Cameras[1].RecordingType, config.Cameras[1].IP.ToString() });
            Assert.Equal(1, config.Cameras[2].Line);
            // A camera with no section of its own still gets an entry, named "undefined".
            Assert.Equal("undefined", config.Cameras[3].Name);

            var empty = new Configuration();
            empty.Load(TempIni());
            // A file that does not exist leaves every default: port 4000, no server IP, C:\Temp,
            // 50 and 60 percent, and no cameras.
            Assert.Equal(new object[] { 4000, null, "C:\\Temp", 50, 60, 0 }, new object[] { empty.ListeningPort, empty.RemoteServerIP, empty.RecordingPath, empty.HeightPercentage3Camers, empty.HeightPercentage5Camers, empty.NumberOfCameras });
        }

        [Fact]
        public void SaveWritesTheKeysOfEachRecordingType()
        {
            var config = new Configuration();
            Camera vlc = config.AddCamera();
            vlc.RecordingPath = string.Empty;
            vlc.Name = "vlc";
            vlc.Bitrate = 900;
            Camera ffmpeg = config.AddCamera();
            ffmpeg.RecordingPath = string.Empty;
            ffmpeg.Name = "ffmpeg";
            ffmpeg.RecordingType = RecordingTypeEnum.ffmpeg;
            ffmpeg.ConnectionTimeout = 500;
            // What Load leaves for a missing IP key.
            ffmpeg.IP = null;
            string path = TempIni();
            config.Save(path);
            var ini = new IniFile(path);
            // With transcoding off, the Bitrate key is written empty even though Bitrate is 900,
            // and EnableTranscoding is written as "0".
            Assert.True(ini["CAMERA1"]["Bitrate"] == "" && ini["CAMERA1"]["EnableTranscoding"] == "0");
            // The ffmpeg camera's null IP is written as an empty value.
            Assert.Equal(new[] { "-1", "" }, new[] { ini["CAMERA2"]["ConnectionTimeout"], ini["CAMERA2"]["IP"] });
            // The Username key is written even when it has no value.
            Assert.Equal("", ini["CAMERA1"]["Username"]);

            vlc.EnableTranscoding = true;
            Camera nameless = config.AddCamera();
            nameless.RecordingPath = string.Empty;
            nameless.Name = null;
            // A camera whose Name is null makes Save return false; removing that camera, ID 2,
            // lets the next Save succeed.
            Assert.False(config.Save(path));
            config.RemoveCamera(2);
            Assert.True(config.Save(path));
            // Keys are read in any case, and with transcoding now on the Bitrate value 900 is
            // written.
            Assert.Equal("900", new IniFile(path)["camera1"]["bitrate"]);
        }

        [Fact]
        public void ProfileApiReplacesAddsAndCreates()
        {
            string path = TempIni("; comment\n[One]\nA = 1\n\n[Two]\nB=2\n");
            var ini = new IniFile(path);
            // Section and key names match in any case, and spaces around "=" are dropped on read.
            Assert.Equal("1", ini["ONE"]["a"]);
            ini["One"]["A"] = "10";
            ini["one"]["C"] = "3";
            ini["Three"]["D"] = "4";
            // The comment and the blank line stay. A replaced key keeps its place and is rewritten
            // as "A=10", a new key goes at the end of its section (before the blank line), and a
            // new section is added at the end of the file.
            Assert.Equal("; comment\n[One]\nA=10\nC=3\n\n[Two]\nB=2\n[Three]\nD=4\n", File.ReadAllText(path));
            // A key missing from its section reads as an empty string, not null.
            Assert.Equal("", ini["Two"]["A"]);

            string created = TempIni();
            // Writing to a file that does not exist yet creates it with the section and the key.
            new IniFile(created)["S"]["K"] = "v";
            Assert.Equal("[S]\nK=v\n", File.ReadAllText(created));
        }
    }

    public class ConfigEditorTests
    {
        [Fact]
        public void EditorAddsACameraAndARecordingServerAndOkWritesThem()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            File.Copy("DomeControl.ini", path);
            Configuration.Instance.Load(path);
            using (var editor = new ConfigEditorForm(path, "1.0"))
            {
                editor.Show();
                var pages = TestSupport.Field<TabControl>(editor, "_configTabControl");
                // Page 1 is the recording-server page. DoEvents handles pending window messages so
                // the page switch takes effect before its controls are used.
                pages.SelectedIndex = 1;
                Application.DoEvents();
                TestSupport.Field<IPAddressControlLib.IPAddressControl>(editor, "_recordingServerIP").Text = "127.0.0.7";
                TestSupport.Field<NumericUpDown>(editor, "_recordingServerPort").Value = 4300;
                // The new server gets ID 1, which the camera below refers to and which the saved
                // file shows.
                TestSupport.Field<Button>(editor, "_recodingServerAddButton").PerformClick();

                var tabs = TestSupport.Field<TabControl>(editor, "CameraTab");
                pages.SelectedIndex = 3;
                Application.DoEvents();
                // The last tab of CameraTab is the add tab. A mouse-down at its centre adds a
                // camera tab and selects it, so SelectedTab holds the new camera's control.
                var addTab = tabs.GetTabRect(tabs.TabCount - 1);
                var click = new System.Drawing.Point(addTab.X + addTab.Width / 2, addTab.Y + addTab.Height / 2);
                Cursor.Position = tabs.PointToScreen(click);
                TestSupport.Call(tabs, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, click.X, click.Y, 0));
                var cameraControl = tabs.SelectedTab.Controls.OfType<CameraConfigControl>().Single();
                Assert.True(cameraControl.Visible);
                TestSupport.Field<TextBox>(cameraControl, "_nameBox").Text = "Yard";
                TestSupport.Field<ComboBox>(cameraControl, "_cameraManufacturerCombo").SelectedItem = "Axis";
                TestSupport.Field<ComboBox>(cameraControl, "_cameraTypeCombo").SelectedItem = "ffmpeg";
                TestSupport.Field<IPAddressControlLib.IPAddressControl>(cameraControl, "_cameraIPBox").Text = "127.0.0.8";
                TestSupport.Field<NumericUpDown>(cameraControl, "_recordingServerBox").Value = 1;
                // The tab title follows the text in the name box.
                Assert.Equal("Yard", tabs.SelectedTab.Text);

                TestSupport.Field<Button>(editor, "_okButton").PerformClick();
                // OK writes the configuration to path and closes with DialogResult.OK.
                Assert.Equal(DialogResult.OK, editor.DialogResult);
            }

            var saved = new Configuration();
            saved.Load(path);
            Assert.Equal("1 - 127.0.0.7:4300", saved.RecordingServers[1].ToString());
            Camera yard = saved.Cameras.Last();
            // Four cameras: the fixture's three plus Yard, which is saved with Show set to true.
            Assert.Equal(new object[] { 4, "Yard", CameraManufacturerEnum.Axis, RecordingTypeEnum.ffmpeg, "127.0.0.8", 1, true }, new object[] { saved.NumberOfCameras, yard.Name, yard.Manufacturer, yard.RecordingType, yard.IP.ToString(), yard.RecordingServerID, yard.Show });
        }

        [Fact]
        public void TheServerListLoadsEachSelectedServerAndAMountKeepsToTheServerCount()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            // Adds one drive mount that names RecordingServerID 1, although the fixture defines
            // only server 0.
            File.WriteAllText(path, File.ReadAllText("DomeControl.ini").Replace("NumberOfDriveMounts=0", "NumberOfDriveMounts=1") + "\n[DRIVEMOUNT1]\nPath=nas\nRecordingServerID=1\n");
            Configuration.Instance.Load(path);
            using (var editor = new ConfigEditorForm(path, "1.0"))
            {
                editor.Show();
                // Three camera tabs from the fixture plus the add tab.
                Assert.Equal(4, TestSupport.Field<TabControl>(editor, "CameraTab").TabCount);
                // The mount's server ID 1 is shown as 0, the only server that exists.
                Assert.Equal(0, TestSupport.Field<NumericUpDown>(editor, "_mountServerBox").Value);

                TestSupport.Field<TabControl>(editor, "_configTabControl").SelectedIndex = 1;
                Application.DoEvents();
                var ip = TestSupport.Field<IPAddressControlLib.IPAddressControl>(editor, "_recordingServerIP");
                var list = TestSupport.Field<ListBox>(editor, "_recordingServerList");
                var add = TestSupport.Field<Button>(editor, "_recodingServerAddButton");
                // "..." is what the IP box reads when it is empty, and Add then adds nothing.
                ip.Text = "...";
                add.PerformClick();
                Assert.Single(Configuration.Instance.RecordingServers);
                ip.Text = "127.0.0.7";
                add.PerformClick();
                list.SelectedIndex = 1;
                // Selecting server 1 in the list loads its address into the IP box.
                Assert.Equal("127.0.0.7", ip.Text);
                ip.Text = "127.0.0.8";
                list.SelectedIndex = 0;
                // Selecting another entry writes the edited address back into server 1. Its port
                // 4001 is the value left in the port box from server 0.
                Assert.Equal(new[] { "0 - 127.0.0.1:4001", "1 - 127.0.0.8:4001" }, Configuration.Instance.RecordingServers.Select(s => s.ToString()));
            }
        }

        [Fact]
        public void OkThatCannotWriteTheFileKeepsTheEditorOpen()
        {
            // The folder in this path does not exist, so Load leaves the defaults and OK cannot
            // write the file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "DomeControl.ini");
            Configuration.Instance.Load(path);
            using (var editor = new ConfigEditorForm(path, "1.0"))
            {
                editor.Show();
                TestSupport.Field<Button>(editor, "_okButton").PerformClick();
                Assert.True(editor.Visible);
                // A failed save leaves the form open and does not set DialogResult to OK.
                Assert.NotEqual(DialogResult.OK, editor.DialogResult);
            }
        }

        [Fact]
        public void EveryComboNameParsesIntoItsEnum()
        {
            var control = new CameraConfigControl();
            var camera = new Camera();
            string[] combos = { "_cameraManufacturerCombo", "_cameraTypeCombo", "_muxerTypeCombo", "_videoCodecCombo", "_audioCodecCombo", "_resolutionCombo", "_rtspProtocolCombo" };
            Action<string>[] setters = { n => camera.CameraManufacturerName = n, n => camera.RecordingTypeName = n, n => camera.MuxerName = n, n => camera.VideoCodecName = n, n => camera.AudioCodecName = n, n => camera.ResolutionName = n, n => camera.RTSPProtocolName = n };
            Func<string>[] getters = { () => camera.CameraManufacturerName, () => ((int)camera.RecordingType).ToString(), () => camera.MuxerName, () => camera.VideoCodecName, () => camera.AudioCodecName, () => camera.ResolutionName, () => camera.RTSPProtocolName };
            // Each item in each combo of a new CameraConfigControl is set through the Camera
            // property for its name and read back; it must come back unchanged. Recording type is
            // the exception: it is read as its number, and its four items give 0 to 3 in list
            // order.
            for (int i = 0; i < combos.Length; i++)
            {
                var items = TestSupport.Field<ComboBox>(control, combos[i]).Items.Cast<string>().ToList();
                var values = items.Select(n => { setters[i](n); return getters[i](); }).ToList();
                Assert.Equal(i == 1 ? new[] { "0", "1", "2", "3" }.ToList() : items, values);
            }
            Assert.Equal(2, (int)CameraManufacturerEnum.IDS);
            // GetRecordingTypeByName also accepts these four other names and maps them to 0 to 3
            // in the order listed.
            Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { "BoschRTSP", "BoschRTSPffmpeg", "IDSIp", "DHRTSP" }.Select(n => (int)Camera.GetRecordingTypeByName(n)));
        }
    }

    public class ProtocolTests
    {
        [Fact]
        public void CommandsAndResponsesKeepTheirFieldsInOneSize()
        {
            Assert.Equal(Command.StructSize, Response.StructSize);
            var command = new Command { id = CommandId.StopRecording, parameter = -7, dataLength = 2, data = new byte[] { 9, 8 } };
            byte[] bytes = DomeControlProtocol.CommandToByteArray(command);
            Assert.Equal(Command.StructSize, bytes.Length);
            // Fields are laid out little-endian with no gaps: id 2 (StopRecording), parameter -7
            // as F9 FF FF FF, dataLength 2, then the data bytes 9 and 8, with zeros after them up
            // to StructSize.
            Assert.Equal(new byte[] { 2, 0, 0, 0, 0xF9, 0xFF, 0xFF, 0xFF, 2, 0, 0, 0, 9, 8, 0 }, bytes.Take(15));
            Command back = DomeControlProtocol.CommandFromByteArray(bytes);
            Assert.Equal(new object[] { CommandId.StopRecording, -7, 2, (byte)9 }, new object[] { back.id, back.parameter, back.dataLength, back.data[0] });

            Response text = DomeControlProtocol.ResponseFromByteArray(DomeControlProtocol.ResponseToByteArray(DomeControlProtocol.CreateTextResponse(new string('x', 300))));
            // A 300-character text is cut down to DataSize bytes, so its dataLength equals
            // DataSize.
            Assert.Equal(new object[] { ResponseId.TextMessage, DomeControlProtocol.DataSize }, new object[] { text.id, text.dataLength });
            // An empty text gives a dataLength of 0.
            Assert.Equal(0, DomeControlProtocol.CreateTextResponse("").dataLength);
        }
    }
}
