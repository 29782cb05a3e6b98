/*
 * Carries one integer index to event handlers, here the position of a newly added row.
 */
using System;

namespace CameraView
{
    public class IndexEventArgs : EventArgs
    {
        private int _index;


        public IndexEventArgs(int index)
        {
            _index = index;
        }


        public int Index
        {
            get { return _index; }
        }
    }
}
