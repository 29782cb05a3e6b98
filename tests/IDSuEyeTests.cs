/*
 * Tests the undistortion worker of IDSuEyeCameraImage. Each test draws a synthetic frame, stores
 * it through SourceImage and reads pixels from the UndistortImage that the started worker
 * produces. The tests check where the black line lands with undistortion on, off or scaled by
 * UndistPercentage, and that the percentage is clamped. Process is the only path that starts and
 * stops the worker. A separate test checks that SourceImage hands back the frame stored last.
 */
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using IDSuEye;
using Xunit;

namespace Tests
{
    public class IDSuEyeTests
    {
        /// <summary>
        /// A white 1280x1024 frame (the size the camera matrix is made for) with a black vertical
        /// line near the left edge (x 200 to 203) and a black dot at the centre.
        /// </summary>
        private static Bitmap Frame()
        {
            // 1280x1024 matches the width and height that every undistortion test passes to the
            // IDSuEyeCameraImage constructor.
            var frame = new Bitmap(1280, 1024);
            using (Graphics g = Graphics.FromImage(frame))
            {
                g.Clear(Color.White);
                // Columns 200 to 203 span the full height, so (202, 512) is black in the raw
                // frame. The tests expect it to turn white once the line is moved.
                g.FillRectangle(Brushes.Black, 200, 0, 4, 1024);
                // The 4x4 dot covers x 638 to 641 and y 510 to 513, so it contains the centre
                // pixel (639, 511) that must stay black.
                g.FillRectangle(Brushes.Black, 638, 510, 4, 4);
            }
            return frame;
        }

        /// <summary>
        /// The worker's output for the first frame of a new IDSuEyeCameraImage.
        /// </summary>
        private static Bitmap Process(IDSuEyeCameraImage images, Bitmap frame)
        {
            images.Start();
            images.SourceImage = frame;
            var watch = Stopwatch.StartNew();
            Bitmap result = images.UndistortImage;
            // Pixel (5, 5) is white in the drawn frame, so polling waits until the output shows it
            // white. After 10 seconds the last image is returned anyway and the asserts decide.
            while (result.GetPixel(5, 5).ToArgb() != Color.White.ToArgb() && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(20);
                result = images.UndistortImage;
            }
            images.Stop();
            return result;
        }

        [Fact]
        public void UndistortionMovesTheEdgeAndKeepsTheCentreAndDisabledPassesThrough()
        {
            Bitmap undistorted = Process(new IDSuEyeCameraImage(1280, 1024, 4, true), Frame());
            Assert.Equal(Color.Black.ToArgb(), undistorted.GetPixel(639, 511).ToArgb());
            Assert.Equal(Color.White.ToArgb(), undistorted.GetPixel(202, 512).ToArgb());
            // Brightness below 0.5 rather than exact black allows for a grey, smoothed pixel where
            // the moved line lands near x 107.
            Assert.True(undistorted.GetPixel(107, 512).GetBrightness() < 0.5, "the line moves out towards the edge");

            Bitmap unchanged = Process(new IDSuEyeCameraImage(1280, 1024, 4, false), Frame());
            Assert.Equal(Color.Black.ToArgb(), unchanged.GetPixel(202, 512).ToArgb());
            Assert.Equal(Color.White.ToArgb(), unchanged.GetPixel(107, 512).ToArgb());
        }

        [Fact]
        public void PercentageIsClampedScalesTheDistortionAndIsKeptWhileDisabled()
        {
            var images = new IDSuEyeCameraImage(1280, 1024, 2, true);
            // 150 is clamped to 100, and -3 further down is clamped to 0.
            images.UndistPercentage = 150;
            Assert.Equal(100.0, images.UndistPercentage);
            images.UndistPercentage = 50;
            Bitmap half = Process(images, Frame());
            // At 50 percent, x 107 stays white while x 167 is dark, which lies between the
            // full-strength position 107 and the original column 200.
            Assert.Equal(Color.White.ToArgb(), half.GetPixel(107, 512).ToArgb());
            Assert.True(half.GetPixel(167, 512).GetBrightness() < 0.5, "half the distortion moves the line half as far");

            images = new IDSuEyeCameraImage(1280, 1024, 2, true) { UndistPercentage = -3 };
            Assert.Equal(0.0, images.UndistPercentage);
            // At 0 percent the line stays in its drawn column.
            Assert.Equal(Color.Black.ToArgb(), Process(images, Frame()).GetPixel(202, 512).ToArgb());

            // While disabled, the setter leaves the stored value alone, so the 80 below is not
            // taken and 0 remains.
            images.UndistortEnabled = false;
            images.UndistPercentage = 80;
            Assert.Equal(0.0, images.UndistPercentage);
        }

        [Fact]
        public void TheRingReturnsTheFrameStoredLast()
        {
            var images = new IDSuEyeCameraImage(8, 8, 2, false);
            // After each store, the getter must return that very colour, so every read sees the
            // newest frame and never an earlier one.
            foreach (Color color in new[] { Color.Red, Color.Lime, Color.Blue })
            {
                var frame = new Bitmap(8, 8);
                using (Graphics g = Graphics.FromImage(frame))
                {
                    g.Clear(color);
                }
                images.SourceImage = frame;
                Assert.Equal(color.ToArgb(), images.SourceImage.GetPixel(3, 3).ToArgb());
            }
        }
    }
}
