/*
 * Holds one row of camera views as a fixed-length array, either newly created views or a caller's
 * array used as is. The array length gives the row's column count. Reads outside it return null,
 * while writes are not checked.
 */
using CameraInterface;

namespace CameraView
{
    public class ItemRow
    {
        private CameraViewBase[] _views = null;


        public ItemRow(int items)
        {
            _views = new CameraViewBase[items];
            for (int i = 0; i < items; i ++)
            {
                _views[i] = new CameraViewBase();
            }
        }

        public ItemRow(CameraViewBase[] views)
        {
            _views = views;
        }


        public int Count
        {
            get { return _views.Length; }
        }

        public CameraViewBase[] Items
        {
            get { return _views; }
        }

        public CameraViewBase this[int index]
        {
            get { return ((index >= 0) && (index < _views.Length)) ? _views[index] : null; }
            set { _views[index] = value; }
        }
    }
}
