/*
 * Holds one package row: id, point, packageinfo and packagedesc text, a packagetype code, a
 * decimal money amount and an ismms flag, with properties that store values without checks.
 */
using System;

namespace Model
{
    #region package

    /// <summary>
    /// package:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class package
    {
        public package()
        { }

        #region Model



        private int _id;
        private int _point;
        private string _packageinfo;
        private int _packagetype;
        /// <summary>
        /// money is decimal, so an amount such as 9.90 is held exactly in base ten rather than
        /// rounded as a float would be.
        /// </summary>
        private decimal _money;
        /// <summary>
        /// The explicit 0 matches the int default, so ismms reads 0 until set.
        /// </summary>
        private int _ismms = 0;
        private string _packagedesc;
        public string packagedesc
        {
            set { _packagedesc = value; }
            get { return _packagedesc; }
        }
        public int ismms
        {
            set { _ismms = value; }
            get { return _ismms; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int point
        {
            set { _point = value; }
            get { return _point; }
        }
        public string packageinfo
        {
            set { _packageinfo = value; }
            get { return _packageinfo; }
        }
        public int packagetype
        {
            set { _packagetype = value; }
            get { return _packagetype; }
        }
        public decimal money
        {
            set { _money = value; }
            get { return _money; }
        }
        #endregion Model

    }

    #endregion
}
