/*
 * Holds a notify type and a notify time as two strings in a serializable object.
 */
namespace Model
{
    using System;

    [Serializable]
    public class notify
    {

        #region Model

        private string _notifyType;


        public string NotifyType
        {
            set { _notifyType = value; }
            get { return _notifyType; }
        }
        /// <summary>
        /// The time is kept as text, so no format is enforced or parsed here.
        /// </summary>
        private string _notifyTime;

        public string NotifyTime
        {
            set { _notifyTime = value; }
            get { return _notifyTime; }
        }
        #endregion Model

    }
}
