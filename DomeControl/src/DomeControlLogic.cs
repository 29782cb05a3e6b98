/*
 * Defines DomeControlLogic, a class with only an empty constructor.
 */
using System.Net.Sockets;

namespace DomeControl
{
    public class DomeControlLogic
    {

        #region - Constructor -

        public DomeControlLogic()
        {
        }

        #endregion

    }
}
