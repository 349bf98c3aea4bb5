/*
 * Holds one resend row: an id, integer TaskID, a Mobiles string, status, UserID, a CreateTime kept
 * as text and an isdeals flag, serializable and stored without checks.
 */
using System;

namespace Model
{
    #region TblSmsTaskResend

    /// <summary>
    /// TblSmsTaskResend:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class TblSmsTaskResend
    {
        public TblSmsTaskResend()
        { }

        #region Model



        private int _id;
        private int _TaskID;
        /// <summary>
        /// Mobiles is a single string and the class does no splitting or parsing of it.
        /// </summary>
        private string _Mobiles;
        private int _status;
        private int _UserID;
        /// <summary>
        /// CreateTime is a string, so whatever format the caller assigns is kept as is.
        /// </summary>
        private string _CreateTime;
        /// <summary>
        /// The explicit 0 equals the int default, so isdeals reads 0 until set.
        /// </summary>
        private int _isdeals = 0;
        public string CreateTime
        {
            set { _CreateTime = value; }
            get { return _CreateTime; }
        }
        public int isdeals
        {
            set { _isdeals = value; }
            get { return _isdeals; }
        }
        public int UserID
        {
            set { _UserID = value; }
            get { return _UserID; }
        }
        public string Mobiles
        {
            set { _Mobiles = value; }
            get { return _Mobiles; }
        }
        public int status
        {
            set { this._status = value; }
            get { return this._status; }
        }
        public int TaskID
        {
            set { _TaskID = value; }
            get { return _TaskID; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        #endregion Model

    }

    #endregion
}
