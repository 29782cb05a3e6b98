/*
 * Event arguments that carry one read-only integer, set once through the constructor.
 */
using System;

namespace BoschAutoDome
{
    public class IntEventArgs : EventArgs
    {
        private int _value = -1;

        public int Value
        {
            get { return _value; }
        }

        public IntEventArgs(int value)
        {
            _value = value;
        }
    }
}
