/*
 * Serializable record describing one package group by id, name, remark, IsMms value, user tips and
 * smsLength. Each property is a plain get/set over a private field, so values are kept exactly as
 * assigned; unset ints read 0 and unset strings read null.
 */
using System;

namespace Model
{
    [Serializable]
    public class TblPackagegroup
    {
        public TblPackagegroup()
        { }
        #region Model
        private int _packageGroupId;
        private string _packageGroupName;
        private string _remark;
        /// <summary>
        /// Stored as an int, not a bool, so any integer is accepted here.
        /// </summary>
        private int _IsMms;
        private string _userTips;
        private int _smsLength;

		public int packageGroupId
        {
            set { _packageGroupId = value; }
            get { return _packageGroupId; }
        }
        public string packageGroupName
        {
            set { _packageGroupName = value; }
            get { return _packageGroupName; }
        }
        public string remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        public int IsMms
        {
            set { _IsMms = value; }
            get { return _IsMms; }
        }
        public string userTips
        {
            set { _userTips = value; }
            get { return _userTips; }
        }
        public int smsLength
        {
            set { _smsLength = value; }
            get { return _smsLength; }
        }
        #endregion Model
    }
}
