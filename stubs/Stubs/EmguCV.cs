// Stand-in for Emgu.CV, the .NET wrapper of OpenCV, which no registry serves here. Pure C#, so it
// runs on x86 and Arm: Image<Bgr, Byte> holds real pixels, Matrix<double> real numbers, and
// CvInvoke.cvUndistort2 really removes lens distortion (OpenCV's model: radial k1 k2 k3,
// tangential p1 p2). A Ptr is a handle that leads back to its object.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Emgu.CV.Structure;

namespace Emgu.CV.Structure
{
    /// <summary>
    /// Colour type of an image with blue, green and red bytes.
    /// </summary>
    public struct Bgr
    {
    }
}

// The program names these namespaces in using directives; it calls nothing in them.
namespace Emgu.CV.CvEnum
{
    internal static class Namespace
    {
    }
}

namespace Emgu.CV.UI
{
    internal static class Namespace
    {
    }
}

namespace Emgu.CV.Util
{
    internal static class Namespace
    {
    }
}

namespace Emgu.CV.Stitching
{
    internal static class Namespace
    {
    }
}

namespace Emgu.CV
{
    /// <summary>
    /// Hands out the handles (Ptr) of images and matrices and finds the object of a handle.
    /// </summary>
    public abstract class CvArray
    {
        private IntPtr _ptr;

        public IntPtr Ptr
        {
            get
            {
                if (_ptr == IntPtr.Zero)
                {
                    _ptr = GCHandle.ToIntPtr(GCHandle.Alloc(this, GCHandleType.Weak));
                }
                return _ptr;
            }
        }

        internal static T FromPtr<T>(IntPtr ptr) where T : class
        {
            return (T)GCHandle.FromIntPtr(ptr).Target;
        }
    }

    /// <summary>
    /// An image of three byte channels (blue, green, red), row by row.
    /// </summary>
    public class Image<TColor, TDepth> : CvArray where TColor : struct where TDepth : struct
    {
        internal int Width;
        internal int Height;
        internal byte[] Pixels;

        public Image(int width, int height)
        {
            Width = width;
            Height = height;
            Pixels = new byte[width * height * 3];
        }

        /// <summary>
        /// A copy of the pixels as a bitmap; setting one copies its pixels (and size) in.
        /// </summary>
        public Bitmap Bitmap
        {
            get
            {
                var bitmap = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
                Copy(bitmap, ImageLockMode.WriteOnly, (row, y) => Marshal.Copy(Pixels, y * Width * 3, row, Width * 3));
                return bitmap;
            }
            set
            {
                if (value.Width != Width || value.Height != Height)
                {
                    Width = value.Width;
                    Height = value.Height;
                    Pixels = new byte[Width * Height * 3];
                }
                lock (value)
                {
                    Copy(value, ImageLockMode.ReadOnly, (row, y) => Marshal.Copy(row, Pixels, y * Width * 3, Width * 3));
                }
            }
        }

        private void Copy(Bitmap bitmap, ImageLockMode mode, Action<IntPtr, int> row)
        {
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, Width, Height), mode, PixelFormat.Format24bppRgb);
            try
            {
                for (int y = 0; y < Height; y++)
                {
                    row(data.Scan0 + y * data.Stride, y);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }
    }

    public class Matrix<TDepth> : CvArray where TDepth : struct
    {
        internal readonly double[,] Values;

        public Matrix(double[,] values)
        {
            Values = (double[,])values.Clone();
        }

        /// <summary>
        /// A column vector.
        /// </summary>
        public Matrix(double[] values)
        {
            Values = new double[values.Length, 1];
            for (int i = 0; i < values.Length; i++)
            {
                Values[i, 0] = values[i];
            }
        }

        public Matrix<TDepth> Clone()
        {
            return new Matrix<TDepth>(Values);
        }

        public static Matrix<TDepth> operator *(Matrix<TDepth> matrix, double factor)
        {
            var result = matrix.Clone();
            for (int r = 0; r < result.Values.GetLength(0); r++)
            {
                for (int c = 0; c < result.Values.GetLength(1); c++)
                {
                    result.Values[r, c] *= factor;
                }
            }
            return result;
        }

        public static Matrix<TDepth> operator /(Matrix<TDepth> matrix, double divisor)
        {
            return matrix * (1.0 / divisor);
        }

        /// <summary>
        /// The elements in row order, so a vector of any shape reads as a list.
        /// </summary>
        internal double this[int index]
        {
            get
            {
                int columns = Values.GetLength(1);
                return index < Values.Length ? Values[index / columns, index % columns] : 0.0;
            }
        }
    }

    public class IntrinsicCameraParameters
    {
        public Matrix<double> IntrinsicMatrix { get; set; }

        public Matrix<double> DistortionCoeffs { get; set; }
    }

    public static class CvInvoke
    {
        /// <summary>
        /// Writes into dst the image src without its lens distortion: each pixel of dst, seen
        /// through newCameraMatrix, is taken (bilinear) from where the camera (cameraMatrix,
        /// distortionCoeffs k1 k2 p1 p2 k3) put it in src; what falls outside src is black.
        /// </summary>
        public static void cvUndistort2(IntPtr src, IntPtr dst, IntPtr cameraMatrix, IntPtr distortionCoeffs, IntPtr newCameraMatrix)
        {
            var source = CvArray.FromPtr<Image<Bgr, byte>>(src);
            var target = CvArray.FromPtr<Image<Bgr, byte>>(dst);
            double[,] k = CvArray.FromPtr<Matrix<double>>(cameraMatrix).Values;
            double[,] n = CvArray.FromPtr<Matrix<double>>(newCameraMatrix).Values;
            var d = CvArray.FromPtr<Matrix<double>>(distortionCoeffs);
            double k1 = d[0], k2 = d[1], p1 = d[2], p2 = d[3], k3 = d[4];
            if (target.Width != source.Width || target.Height != source.Height)
            {
                target.Width = source.Width;
                target.Height = source.Height;
                target.Pixels = new byte[source.Pixels.Length];
            }
            int width = source.Width, height = source.Height;
            byte[] input = source.Pixels, output = target.Pixels;
            for (int v = 0; v < height; v++)
            {
                for (int u = 0; u < width; u++)
                {
                    double x = (u - n[0, 2]) / n[0, 0], y = (v - n[1, 2]) / n[1, 1];
                    double r2 = x * x + y * y;
                    double radial = 1 + r2 * (k1 + r2 * (k2 + r2 * k3));
                    double xd = x * radial + 2 * p1 * x * y + p2 * (r2 + 2 * x * x);
                    double yd = y * radial + p1 * (r2 + 2 * y * y) + 2 * p2 * x * y;
                    double us = k[0, 0] * xd + k[0, 2], vs = k[1, 1] * yd + k[1, 2];
                    int x0 = (int)Math.Floor(us), y0 = (int)Math.Floor(vs);
                    double fx = us - x0, fy = vs - y0;
                    int o = (v * width + u) * 3;
                    for (int ch = 0; ch < 3; ch++)
                    {
                        double top = Sample(input, width, height, x0, y0, ch) * (1 - fx) + Sample(input, width, height, x0 + 1, y0, ch) * fx;
                        double bottom = Sample(input, width, height, x0, y0 + 1, ch) * (1 - fx) + Sample(input, width, height, x0 + 1, y0 + 1, ch) * fx;
                        output[o + ch] = (byte)Math.Round(top * (1 - fy) + bottom * fy);
                    }
                }
            }
        }

        private static double Sample(byte[] pixels, int width, int height, int x, int y, int channel)
        {
            return x < 0 || y < 0 || x >= width || y >= height ? 0 : pixels[(y * width + x) * 3 + channel];
        }
    }
}
