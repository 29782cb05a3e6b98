/*
 * Tests CameraViewControl's row layout, single-view toggling, camera-number overlay, key
 * forwarding and out-of-range indexing, and CameraViewAutoDome's connection, disposal and mapping
 * of mouse input to events. Input is raised by calling the protected On* handlers of the dome's
 * AxCameo through TestSupport.Call, and private state is read through TestSupport.Field, so
 * renaming those members breaks these tests. Layout tests show the grid at 600x400 through
 * TestSupport.Show and dispose the returned object when done.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Bosch.VideoSDK.AxCameoLib;
using BoschAutoDome;
using CameraInterface;
using CameraView;
using Xunit;

namespace Tests
{
    public class CameraGridTests
    {
        /// <summary>
        /// Returns the height of column 0 in each row, from row 0 to grid.Rows - 1, so a test can
        /// compare the whole row split in one assertion.
        /// </summary>
        private static int[] RowHeights(CameraViewControl grid)
        {
            return Enumerable.Range(0, grid.Rows).Select(r => grid[r, 0].Height).ToArray();
        }

        [Fact]
        public void ThreeAndFiveCamerasInTwoRowsUseTheHeightPercentages()
        {
            var grid = new CameraViewControl { HeightPercentage3Cameras = 30, HeightPercentage5Cameras = 60 };
            using (TestSupport.Show(grid, 600, 400))
            {
                grid.AddRow(1);
                // A single row fills the whole 600x400 host.
                Assert.Equal(new Rectangle(0, 0, 600, 400), grid[0, 0].Bounds);
                grid.AddRow(2);
                // Three cameras in all: the first row takes HeightPercentage3Cameras of 400, which
                // is 30% = 120, and the second row gets the other 280. Its two cells split 600
                // into 300 each, so they start at 0 and 300.
                Assert.Equal(new[] { 120, 280 }, RowHeights(grid));
                Assert.Equal(new[] { 0, 300 }, new[] { grid[1, 0].Left, grid[1, 1].Left });
                Assert.Equal(120, grid[1, 1].Top);

                // Clear empties the grid so the same host can be rebuilt with another row split.
                grid.Clear();
                grid.AddRow(2);
                grid.AddRow(3);
                // Five cameras in all: HeightPercentage5Cameras gives 60% of 400 = 240 and 160,
                // and three cells across 600 are 200 wide each.
                Assert.Equal(new[] { 240, 160 }, RowHeights(grid));
                Assert.Equal(200, grid[1, 2].Width);

                grid.Clear();
                grid.AddRow(2);
                grid.AddRow(2);
                // Four cameras match neither percentage, so the two rows split 400 evenly.
                Assert.Equal(new[] { 200, 200 }, RowHeights(grid));
            }
        }

        [Fact]
        public void DoubleClickOnADomeTogglesItsSingleView()
        {
            var grid = new CameraViewControl();
            // Index is the number that SingleCameraViewIndex reports once this dome is shown
            // alone.
            var dome = new CameraViewAutoDome("127.0.0.1", "", "", 1280, 720, 30, 1, false) { Index = 2 };
            int gridDoubleClicks = 0;
            grid.DoubleClick += (s, e) => gridDoubleClicks++;
            using (TestSupport.Show(grid, 600, 400))
            {
                grid.AddRow(new CameraViewBase[] { new CameraViewBase(), dome });
                AxCameo cameo = dome.Controls.OfType<AxCameo>().Single();
                var doubleClick = new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0);

                // The first double-click on the dome's video puts the grid into single view: index
                // 2, the dome fills the 600x400 host and the other cell is hidden.
                TestSupport.Call(cameo, "OnMouseDoubleClick", doubleClick);
                Assert.Equal(2, grid.SingleCameraViewIndex);
                Assert.Equal(new Size(600, 400), dome.Size);
                Assert.False(grid[0, 0].Visible);

                // A second double-click returns to the grid and shows the other cell again.
                TestSupport.Call(cameo, "OnMouseDoubleClick", doubleClick);
                Assert.False(grid.SingleCameraViewActive);
                Assert.True(grid[0, 0].Visible);
                // Each of the two double-clicks also reaches the grid's own DoubleClick handlers.
                Assert.Equal(2, gridDoubleClicks);
            }
        }

        [Fact]
        public void CameraNumbersFollowTheOverlayMode()
        {
            var grid = new CameraViewControl();
            using (TestSupport.Show(grid, 600, 400))
            {
                grid.AddRow(2);
                // Reads the private camera-number label of the cell in row 0, column c.
                Func<int, bool> numberShown = c => TestSupport.Field<Label>(grid[0, c], "_labelCameraNumber").Visible;
                // With the default overlay mode the number is hidden.
                Assert.False(numberShown(0));
                grid.CameraIndexVisible = CameraViewControl.OverlayVisible.Always;
                Assert.True(numberShown(0) && numberShown(1));

                // In SingleView mode a number shows only while its view is the single view, so
                // cell 1 is hidden until SetSingleCameraView picks it.
                grid.CameraIndexVisible = CameraViewControl.OverlayVisible.SingleView;
                Assert.False(numberShown(1));
                grid.SetSingleCameraView(grid[0, 1]);
                Assert.True(numberShown(1));
            }
        }

        [Fact]
        public void KeysOfAViewReachTheGrid()
        {
            var grid = new CameraViewControl();
            var dome = new CameraViewAutoDome("127.0.0.1", "", "", 1280, 720, 30, 1, false);
            Keys pressed = Keys.None;
            grid.KeyDown += (s, e) => pressed = e.KeyCode;
            // The grid is never shown here, so key forwarding works without a visible window.
            grid.AddRow(new CameraViewBase[] { dome });
            // A PreviewKeyDown on the dome's AxCameo comes out as KeyDown on the grid with the
            // same key code.
            TestSupport.Call(dome.Controls.OfType<AxCameo>().Single(), "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.F2));
            Assert.Equal(Keys.F2, pressed);
        }

        [Fact]
        public void OutOfRangeReadsGiveNullAndSingleViewNeedsTwoViews()
        {
            var grid = new CameraViewControl();
            grid.AddRow(1);
            // Reads past the last column, past the last row or with a negative row return null
            // rather than throwing; an ItemRow of size 2 also returns null for index 2.
            Assert.Null(grid[0, 1]);
            Assert.Null(grid[1, 0]);
            Assert.Null(grid[-1, 0]);
            Assert.Null(new ItemRow(2)[2]);
            // Writes are checked, unlike reads: assigning to a row that does not exist throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => grid[1, 0] = new CameraViewBase());

            // With only one view in the grid, SetSingleCameraView changes nothing: single view
            // stays off and the index stays -1.
            grid.SetSingleCameraView(grid[0, 0]);
            Assert.False(grid.SingleCameraViewActive);
            Assert.Equal(-1, grid.SingleCameraViewIndex);
        }
    }

    public class DomeViewTests
    {
        [Fact]
        public void DomeConnectsThenShowsTheNoSignalPictureWhenDisconnected()
        {
            // Assert.Same below requires the dome to pass on this very Bitmap object as the
            // no-signal background.
            var noSignal = new Bitmap(4, 3);
            using (var dome = new CameraViewAutoDome("127.0.0.1", "user", "pass", 1280, 720, 25, 2, true) { NoSignalImage = noSignal })
            {
                AxCameo cameo = dome.Controls.OfType<AxCameo>().Single();
                // Start opens a Bosch VideoStream on the AxCameo built from the constructor's
                // address, width (1280), frame rate (25) and stream index (2).
                dome.Start();
                var stream = (Bosch.VideoSDK.Device.VideoStream)cameo.Stream;
                Assert.Equal(new object[] { "127.0.0.1", 2, 1280, 25 }, new object[] { stream.Address.ToString(), stream.StreamIndex, stream.Width, stream.Fps });
                Assert.True(dome.Active && dome.Interactive && cameo.EnableOverlay);
                Assert.Same(noSignal, cameo.BackgroundPicture);

                // Calling Disconnect on the private BoschAutoDomeControl clears the stream, turns
                // off Active, Interactive and the overlay, and closes the stream that was open.
                var control = TestSupport.Field<BoschAutoDomeControl>(dome, "_cameraControl");
                control.Disconnect();
                Assert.Null(cameo.Stream);
                Assert.False(dome.Active || dome.Interactive || cameo.EnableOverlay);
                Assert.False(stream.IsOpen);
            }
        }

        [Fact]
        public void AnAddressThatDoesNotParseLeavesTheDomeDisconnected()
        {
            // The address is a name, not an IP literal, so Start opens no stream and the control
            // stays Disconnected.
            using (var dome = new CameraViewAutoDome("dome.invalid", "", "", 1280, 720, 25, 1, true))
            {
                AxCameo cameo = dome.Controls.OfType<AxCameo>().Single();
                dome.Start();
                Assert.Null(cameo.Stream);
                Assert.Equal(ConnectionState.Disconnected, TestSupport.Field<BoschAutoDomeControl>(dome, "_cameraControl").State);
                // With no NoSignalImage set, the background is a 16x9 picture.
                Assert.Equal(new Size(16, 9), cameo.BackgroundPicture.Size);
            }
        }

        [Fact]
        public void DisposingUnloadsTheDomeAndClosesItsStream()
        {
            // No using block, because the state is checked after Dispose: the stream must be
            // closed and the AxCameo disposed.
            var dome = new CameraViewAutoDome("127.0.0.1", "", "", 1280, 720, 25, 1, true);
            AxCameo cameo = dome.Controls.OfType<AxCameo>().Single();
            dome.Start();
            var stream = (Bosch.VideoSDK.Device.VideoStream)cameo.Stream;
            dome.Dispose();
            Assert.False(stream.IsOpen);
            Assert.True(cameo.IsDisposed);
        }

        /// <summary>
        /// Builds a new dome, records its four events as words in the order they fire, and feeds
        /// each action to the AxCameo's matching handler: ButtonDown to OnMouseDown, ButtonUp to
        /// OnMouseUp, and the others by their enum name, such as Wheel to OnMouseWheel. Only Wheel
        /// carries a delta (120). Returns the words with the trailing space trimmed.
        /// </summary>
        private static string Actions(bool sendPTZ, params CameoMouseAction[] actions)
        {
            var dome = new CameraViewAutoDome("127.0.0.1", "", "", 1280, 720, 25, 1, sendPTZ);
            string seen = "";
            dome.UserInteractionStart += (s, e) => seen += "start ";
            dome.UserInteractionEnd += (s, e) => seen += "end ";
            dome.UserChangedZoom += (s, e) => seen += "zoom ";
            dome.DoubleClick += (s, e) => seen += "double ";
            AxCameo cameo = dome.Controls.OfType<AxCameo>().Single();
            foreach (CameoMouseAction action in actions)
            {
                var args = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, action == CameoMouseAction.Wheel ? 120 : 0);
                TestSupport.Call(cameo, "OnMouse" + (action == CameoMouseAction.ButtonDown ? "Down" : action == CameoMouseAction.ButtonUp ? "Up" : action.ToString()), args);
            }
            return seen.Trim();
        }

        [Fact]
        public void MouseActionsBecomeInteractionZoomAndDoubleClick()
        {
            // With the PTZ flag on, a press and release gives start and end, the wheel gives zoom
            // and the double-click is raised; with the flag off only the double-click comes
            // through.
            Assert.Equal("start end zoom double", Actions(true, CameoMouseAction.ButtonDown, CameoMouseAction.ButtonUp, CameoMouseAction.Wheel, CameoMouseAction.DoubleClick));
            Assert.Equal("double", Actions(false, CameoMouseAction.ButtonDown, CameoMouseAction.Move, CameoMouseAction.ButtonUp, CameoMouseAction.Wheel, CameoMouseAction.DoubleClick));
            // When a Move falls between press and release, the press still gives start and end,
            // but the double-click that follows raises no DoubleClick.
            Assert.Equal("start end", Actions(true, CameoMouseAction.ButtonDown, CameoMouseAction.Move, CameoMouseAction.ButtonUp, CameoMouseAction.DoubleClick));
        }
    }
}
