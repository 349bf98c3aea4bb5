/*
 * Wraps a single string, noticeStr, in a serializable object with no other state or logic.
 */
namespace Model
{
    using System;

    [Serializable]
    public class notice
    {

        #region Model

        private string _noticeStr;


        public string noticeStr
        {
            set { _noticeStr = value; }
            get { return _noticeStr; }
        }

        #endregion Model

    }
}
