/*
 * Keeps two ring buffers of BGR frames, each with imageCount slots: captured frames come in
 * through SourceImage, and processed frames go out through UndistortImage. Each slot has its own
 * lock object, so a writer can fill the next slot while readers take the current one. A
 * BackgroundWorker, run by Start and cancelled by Stop, polls every millisecond for the flag the
 * SourceImage setter raises. When undistortion is on, it removes lens distortion with
 * cvUndistort2; otherwise it passes the source frame through unchanged. _lockDistortion guards the
 * coefficients so UndistPercentage can rescale them while the worker runs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Drawing;
using System.ComponentModel;

using Emgu.CV;
using Emgu.CV.UI;
using Emgu.CV.Util;
using Emgu.CV.Structure;
using Emgu.CV.CvEnum;
using Emgu.CV.Stitching;

namespace IDSuEye
{
  /// <summary>
  /// Created and managed by IDSuEyeCamera instance.
  /// Responsible for creating and managing internal images.
  /// <para>* SourceImage gets source images that were captured by the camera</para>
  /// <para>* UndistortImage outputs the image after lens distortion was removed</para>
  /// </summary>
  class IDSuEyeCameraImage
  {
    /// <summary>
    /// Cleared by the worker before it processes a frame. If several frames arrive during one pass,
    /// only the latest slot is processed on the next pass.
    /// </summary>
    private bool _newImage;     // if true tells the worker to process a new image

    private int _currentSourceImage;
    /// <summary>
    /// The constructor overwrites this with imageCount and creates exactly that many slots and
    /// locks.
    /// </summary>
    private int _imageCount = 4;
    private List<Image<Bgr, Byte>> _src = new List<Image<Bgr, Byte>>();

    private int _currentUndistortImage;
    private List<Image<Bgr, Byte>> _dst = new List<Image<Bgr, Byte>>();

    /// <summary>
    /// A 3x3 camera matrix, passed to cvUndistort2 as both the input and the new camera matrix, so
    /// the output keeps the same projection.
    /// </summary>
    private Matrix<double> _intrin = new Matrix<double>(new double[3, 3] { { 556.6, 0.0, 640.0 }, { 0.0, 556.6, 512.0 }, { 0.0, 0.0, 1.0 } });
    /// <summary>
    /// Unscaled coefficients; UndistPercentage multiplies a copy of them into _distortion and never
    /// changes these.
    /// </summary>
    private Matrix<double> _distortionBase = new Matrix<double>(new double[5] { -0.24, 0.05, 0.0, 0.0, 0.0 });
    private IntrinsicCameraParameters _intrinsicParam = new IntrinsicCameraParameters();

    private Matrix<double> _distortion;

    private BackgroundWorker _worker;
    /// <summary>
    /// Scratch images used only by the worker thread.
    /// </summary>
    private Image<Bgr, Byte> _undistSource;
    private Image<Bgr, Byte> _undistDest;

    private List<Object> _lockSource;
    private List<Object> _lockUndistort;
    private Object _lockDistortion = new Object();

    private bool _undistEnabled;
    private double _undistPercentage = 100.0;

    public Bitmap SourceImage
    {
      get
      {
        Bitmap sourceImage;
        Image<Bgr, Byte> src;

        lock (_lockSource[_currentSourceImage])
        {
          src = _src[_currentSourceImage];
          // The Bitmap is returned after the lock is released.
          sourceImage = src.Bitmap;
        }

        return sourceImage;
      }
      set
      {
        // Writes the next ring slot and only then advances to it, so the getter always returns
        // the most recently stored frame and never a slot that is still being written.
        int next = _currentSourceImage + 1;
        if (next >= _imageCount)
          next = 0;

        Image<Bgr, Byte> src;

        lock (_lockSource[next])
        {
          src = _src[next];
          src.Bitmap = value;
          _currentSourceImage = next;
          _newImage = true;
        }
      }
    }

    public Bitmap UndistortImage
    {
      get
      {
        Bitmap undistImage;
        Image<Bgr, Byte> dst;

        lock (_lockUndistort[_currentUndistortImage])
        {
          dst = _dst[_currentUndistortImage];
          undistImage = dst.Bitmap;
        }

        return undistImage;
      }
      set
      {
        // Same advance-after-write scheme as the SourceImage setter; in this class only the worker
        // writes here.
        int next = _currentUndistortImage + 1;
        if (next >= _imageCount)
          next = 0;

        Image<Bgr, Byte> dst;
        lock (_lockUndistort[next])
        {
          dst = _dst[next];
          dst.Bitmap = value;
          _currentUndistortImage = next;
        }
      }
    }

    public bool UndistortEnabled
    {
      get
      {
        return _undistEnabled;
      }
      set
      {
        _undistEnabled = value;
      }
    }

    public double UndistPercentage
    {
      get
      {
        return _undistPercentage;
      }
      set
      {
        double tempPercentage = value;
        if (tempPercentage < 0) { tempPercentage = 0; }
        if (tempPercentage > 100) { tempPercentage = 100; }

        // While undistortion is disabled the setter changes nothing, so the stored percentage
        // stays at its old value.
        if (_undistEnabled)
          if (_undistPercentage != tempPercentage)
          {
            lock (_lockDistortion)
            {
              _undistPercentage = tempPercentage;
              // For example, a value of 150 is clamped to 100, while 50 halves every coefficient,
              // so -0.24 becomes -0.12.
              _distortion = _distortionBase * _undistPercentage / 100.0;
              // Reassigned under the lock, so the worker's cvUndistort2 call never reads a
              // half-updated coefficient set.
              _intrinsicParam.DistortionCoeffs = _distortion;
            }
          }
      }
    }

    public IDSuEyeCameraImage(int resX, int resY, int imageCount, bool undistEnabled)
    {
      _lockSource = new List<Object>();
      _lockUndistort = new List<Object>();

      // Cloned so that _distortionBase stays unscaled for later rescaling.
      _distortion = _distortionBase.Clone();

      _imageCount = imageCount;
      _undistEnabled = undistEnabled;

      _intrinsicParam.IntrinsicMatrix = _intrin;
      _intrinsicParam.DistortionCoeffs = _distortion;

      for (int i = 0; i < _imageCount; i++)
      {
        _lockSource.Add(new Object());
        _lockUndistort.Add(new Object());

        _src.Add(new Image<Bgr, byte>(resX, resY));
        _dst.Add(new Image<Bgr, byte>(resX, resY));
      }

      _undistSource = new Image<Bgr, byte>(resX, resY);
      _undistDest = new Image<Bgr, byte>(resX, resY);

      // setup background worker
      _worker = new BackgroundWorker();
      _worker.WorkerReportsProgress = false;
      _worker.WorkerSupportsCancellation = true;
      // The worker does not run until Start is called.
      _worker.DoWork += new DoWorkEventHandler(WorkerDoWork);
    }

    private void WorkerDoWork(object sender, DoWorkEventArgs e)
    {
      // The loop checks for cancellation once per pass, so it exits after the pass that is running
      // when Stop is called.
      do
      {
        if (_newImage)
        {
          _newImage = false;

          // A percentage of 0 skips undistortion and passes the source frame through.
          if (_undistEnabled && _undistPercentage > 0)
          {
            // Copies the current slot into scratch, so new frames written to the ring cannot
            // change the input during cvUndistort2.
            _undistSource.Bitmap = SourceImage;

            lock (_lockDistortion)
            {
              CvInvoke.cvUndistort2(_undistSource.Ptr, _undistDest.Ptr, _intrinsicParam.IntrinsicMatrix.Ptr, _intrinsicParam.DistortionCoeffs.Ptr, _intrinsicParam.IntrinsicMatrix.Ptr);
            }

            UndistortImage = _undistDest.Bitmap;
          }
          else { UndistortImage = SourceImage; }

          Thread.Sleep(1);
        }
        else { Thread.Sleep(1); }

      } while (!_worker.CancellationPending);
    }

    public void Start()
    {
      // RunWorkerAsync throws on a worker that is already running, so a repeated Start call does
      // nothing.
      if (!_worker.IsBusy)
      {        
        _worker.RunWorkerAsync();
      }
    }

    public void Stop()
    {
      if (_worker.IsBusy)
      {
        // CancelAsync only sets CancellationPending; WorkerDoWork notices it at the end of its
        // current pass.
        _worker.CancelAsync();
      }
    }
  }
}
