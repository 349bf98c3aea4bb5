/*
 * Holds one pairing of a userid with an interfaceid plus three integer settings, Ismms, isused and
 * daylycount, as a serializable holder with direct get/set properties.
 */
using System;

namespace Model
{
    #region userinterface

    /// <summary>
    /// userinterface:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class userinterface
    {
        public userinterface()
        { }

        #region Model



        private int _userid;
        private int _interfaceid;
        /// <summary>
        /// The explicit zeros equal the int default, so a new instance reads all five properties as
        /// 0.
        /// </summary>
        private int _ismms = 0;

        private int _daylycount = 0;
        private int _isused = 0;
        public int Ismms
        {
            set { _ismms = value; }
            get { return _ismms; }
        }
        public int isused
        {
            set { _isused = value; }
            get { return _isused; }
        }
        public int daylycount
        {
            set { _daylycount = value; }
            get { return _daylycount; }
        }
        public int interfaceid
        {
            set { _interfaceid = value; }
            get { return _interfaceid; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        #endregion Model

    }

    #endregion
}
