/*
 * Serializable record pairing a mobile string with an integer userid; both properties read and
 * write their fields directly, without checks.
 */
using System;

namespace Model
{
    [Serializable]
    public class black
    {
        public black()
        { }
        #region Model
        private string _mobile;
        private int _userid;
        public string mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        #endregion Model

    }
}
