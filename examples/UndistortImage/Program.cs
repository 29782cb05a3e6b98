// Example of the IDS frame undistortion: stores the image file named on the command line as a
// frame, lets the background worker undistort it, and saves the result, once with undistortion
// enabled and once disabled (the frame passes through unchanged).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using IDSuEye;

namespace UndistortImage
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: UndistortImage.exe <image> <undistorted.png> <unchanged.png>");
                return 2;
            }
            using (var frame = new Bitmap(args[0]))
            {
                Save(frame, true, args[1]);
                Save(frame, false, args[2]);
            }
            return 0;
        }

        private static void Save(Bitmap frame, bool undistort, string path)
        {
            var images = new IDSuEyeCameraImage(frame.Width, frame.Height, 4, undistort);
            long blank = Checksum(images.UndistortImage);
            images.Start();
            images.SourceImage = frame;
            // The worker stores its result in the next ring slot; a black frame gives no change,
            // so the wait is bounded.
            for (int i = 0; i < 200 && Checksum(images.UndistortImage) == blank; i++)
            {
                Thread.Sleep(50);
            }
            images.Stop();
            images.UndistortImage.Save(path, ImageFormat.Png);
            Console.WriteLine("{0} ({1})", path, undistort ? "undistorted" : "unchanged");
        }

        private static long Checksum(Bitmap bitmap)
        {
            long sum = 0;
            for (int y = 0; y < bitmap.Height; y += 7)
            {
                for (int x = 0; x < bitmap.Width; x += 7)
                {
                    sum = sum * 31 + bitmap.GetPixel(x, y).ToArgb();
                }
            }
            return sum;
        }
    }
}
