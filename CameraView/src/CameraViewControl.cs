/*
 * Arranges camera view controls in stacked rows and lets one view be enlarged to fill the whole
 * control. AddRow stores each row's views, adds them as child controls and wires their
 * double-click and key events. ApplyContentAutoSize then recomputes every view's bounds and
 * overlay visibility from the row list, the total view count and the selected single view.
 * Resizing, changing the overlay mode and toggling the single view all lead into that same layout
 * pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CameraInterface;

namespace CameraView
{
    public partial class CameraViewControl : UserControl
    {
        #region OverlayVisible enum

        /// <summary>
        /// Sets when each view's camera index overlay is shown.
        /// </summary>
        public enum OverlayVisible
        {
            Never,
            Always,
            /// <summary>
            /// Shown only on the enlarged view while single-view mode is active; the grid layout
            /// hides it.
            /// </summary>
            SingleView
        }

        #endregion


        /// <summary>
        /// Total number of views across all rows, kept in step by AddRow and Clear; the layout uses
        /// it to choose the three- and five-camera height split.
        /// </summary>
        private int _cameraViewCount = 0;

        /// <summary>
        /// The view that fills the whole control, or null while the grid is shown.
        /// </summary>
        private CameraViewBase _singleCameraView = null;
        private OverlayVisible _cameraIndexVisible = OverlayVisible.Never;

        private List<ItemRow> _rows = new List<ItemRow>();

        /// <summary>
        /// Percent of client height given to the row with fewer views when three (or five) views
        /// sit in two rows; the other row gets the remainder.
        /// </summary>
        private int _heightPercentage3Cams = 50;
        private int _heightPercentage5Cams = 60;


        public CameraViewControl()
        {
            InitializeComponent();
        }


        #region RowAdded event

        public event EventHandler<IndexEventArgs> RowAdded;

        /// <summary>
        /// Subscribers are notified before the new row's views are wired and laid out.
        /// </summary>
        private void OnRowAdded(int rowIndex)
        {
            if (RowAdded != null)
            {
                RowAdded(this, new IndexEventArgs(rowIndex));
            }


            foreach (CameraViewBase v in _rows[rowIndex].Items)
            {
                v.DoubleClick += CameraViewBase_DoubleClick;
                v.KeyDown += CameraViewBase_KeyDown;
            }


            ApplyContentAutoSize();
        }

        #endregion


        #region Public properties

        public int Rows
        {
            get { return _rows.Count; }
        }

        public int CameraViewCount
        {
            get { return _cameraViewCount; }
        }

        public OverlayVisible CameraIndexVisible
        {
            get { return _cameraIndexVisible; }
            // Takes effect at once, because overlay visibility is applied only during the layout
            // pass.
            set
            {
                _cameraIndexVisible = value;

                ApplyContentAutoSize();
            }
        }

        /// <summary>
        /// Stored without a range check or relayout; the new value applies from the next
        /// ApplyContentAutoSize call.
        /// </summary>
        public int HeightPercentage3Cameras
        {
            get { return _heightPercentage3Cams; }
            set { _heightPercentage3Cams = value; }
        }

        public int HeightPercentage5Cameras
        {
            get { return _heightPercentage5Cams; }
            set { _heightPercentage5Cams = value; }
        }

        public bool SingleCameraViewActive
        {
            get { return (_singleCameraView != null); }
        }

        public int SingleCameraViewIndex
        {
            // Returns -1 while the grid is shown.
            get { return (_singleCameraView != null) ? _singleCameraView.Index : -1; }
        }

        #endregion


        #region Public indexer

        public CameraViewBase this[int row, int column]
        {
            get
            {
                // Out-of-range positions read as null instead of throwing.
                if (row >= 0 && row < _rows.Count
                    &&
                    column >= 0 && column < _rows[row].Count)
                {
                    return _rows[row][column];
                }
                else
                {
                    return null;
                }
            }
            // Replaces only the array slot; the view is neither added to Controls nor wired to the
            // double-click and key handlers.
            set { _rows[row][column] = value; }
        }

        #endregion


        #region Public methods

        public void Clear()
        {
            Controls.Clear();

            _rows.Clear();

            _cameraViewCount = 0;
            _singleCameraView = null;
        }

        public void AddRow(int nrOfItems)
        {
            _rows.Add(new ItemRow(nrOfItems));

            Controls.AddRange(_rows[_rows.Count - 1].Items);

            _cameraViewCount += nrOfItems;

            OnRowAdded(_rows.Count - 1);
        }

        /// <summary>
        /// The caller's array becomes the row as is, so its length sets the row's column count.
        /// </summary>
        public void AddRow(CameraViewBase[] views)
        {
            _rows.Add(new ItemRow(views));

            Controls.AddRange(_rows[_rows.Count - 1].Items);

            _cameraViewCount += views.Length;

            OnRowAdded(_rows.Count - 1);
        }


        /// <summary>
        /// Works as a toggle: passing the current enlarged view, or null, returns to the grid. With
        /// zero or one view the call is ignored.
        /// </summary>
        public void SetSingleCameraView(CameraViewBase cameraView)
        {
            if (_cameraViewCount > 1)
            {
                if (_singleCameraView == cameraView)
                {
                    cameraView = null;
                }

                _singleCameraView = cameraView;

                ApplyContentAutoSize();
            }
        }

        public void ApplyContentAutoSize()
        {
            try
            {
                // ResumeLayout comes after the catch, so layout resumes even when a step throws.
                SuspendLayout();

                if (_singleCameraView != null)
                {
                    foreach (ItemRow row in _rows)
                    {
                        foreach (CameraViewBase v in row.Items)
                        {
                            if (v != _singleCameraView)
                            {
                                v.Visible = false;

                                v.SetCameraIndexVisible(_cameraIndexVisible == OverlayVisible.Always);
                            }
                            else
                            {
                                v.Location = new Point(0, 0);
                                v.Size = new Size(ClientSize.Width, ClientSize.Height);

                                v.SetCameraIndexVisible(_cameraIndexVisible != OverlayVisible.Never);
                            }
                        }
                    }
                }
                else
                {
                    if (_rows.Count > 0)
                    {
                        // Equal height per row by default, for example 384 / 2 rows = 192.
                        int height = (ClientSize.Height / _rows.Count);

                        for (int r = 0; r < _rows.Count; r ++)
                        {
                            // Two rows holding an odd total get an uneven split, with each row's
                            // count compared against row 1's. With 400 px and three views as 1+2
                            // at 50%, row 0 (1 < 2) gets 200 and row 1 gets 400*50/100 = 200. With
                            // five views as 2+3 at 60%, row 0 gets 240 and row 1 gets 160. Other
                            // odd totals keep equal heights.
                            if (_rows.Count == 2
                                &&
                                _cameraViewCount % 2 != 0)
                            {
                                if (_cameraViewCount == 3)
                                {
                                    if (_rows[r].Count < _rows[1].Count)
                                    {
                                        height = ClientSize.Height * _heightPercentage3Cams / 100;
                                    }
                                    else
                                    {
                                        height = ClientSize.Height * (100 - _heightPercentage3Cams) / 100;
                                    }
                                }
                                if (_cameraViewCount == 5)
                                {
                                    if (_rows[r].Count < _rows[1].Count)
                                    {
                                        height = ClientSize.Height * _heightPercentage5Cams / 100;
                                    }
                                    else
                                    {
                                        height = ClientSize.Height * (100 - _heightPercentage5Cams) / 100;
                                    }
                                }
                            }


                            // Uses integer division: 543 px over 2 views gives 271 each, leaving 1
                            // px at the right.
                            int width = (ClientSize.Width / _rows[r].Count);

                            for (int c = 0; c < _rows[r].Count; c ++)
                            {
                                _rows[r][c].Width = width;
                                // Each view starts at its left neighbour's right edge, and each
                                // row starts below the first view of the row above.
                                _rows[r][c].Left = (c > 0) ? _rows[r][c - 1].Right : 0;

                                _rows[r][c].Height = height;
                                _rows[r][c].Top = (r > 0) ? _rows[r - 1][0].Bottom : 0;

                                _rows[r][c].Visible = true; 
                            
                                _rows[r][c].SetCameraIndexVisible(_cameraIndexVisible == OverlayVisible.Always);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged under this class and method name at error level instead of
                // reaching the caller.
                RecordingServerBase.Resource.Logger.Add("CameraViewControl", "ApplyContentAutoSize", ex.ToString(), RecordingServerBase.LogLevelType.Error);
            }

            ResumeLayout();
        }

        #endregion


        #region Overridden events

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            ApplyContentAutoSize();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // At design time with no rows, paints a placeholder cross from corner to corner.
            if (DesignMode && _rows.Count == 0)
            {
                e.Graphics.Clear(SystemColors.Control);

                e.Graphics.DrawLine(Pens.Black, 0, 0, this.Width - 1, this.Height - 1);
                e.Graphics.DrawLine(Pens.Black, this.Width - 1, 0, 0, this.Height - 1);
            }
        }

        #endregion


        #region Private event handlers

        /// <summary>
        /// Toggles the clicked view in or out of single view, then raises this control's own
        /// DoubleClick.
        /// </summary>
        private void CameraViewBase_DoubleClick(object sender, EventArgs e)
        {
            SetSingleCameraView((CameraViewBase)sender);

            OnDoubleClick(e);
        }

        /// <summary>
        /// Passes key presses from any child view on to this control's KeyDown subscribers.
        /// </summary>
        private void CameraViewBase_KeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        #endregion

    }
}
