/*
 * Serializable record for one voucher entry: its id, creation time, voucher value, three separate
 * user ids, company, voucher type, remark, money, price and remainpoint. Every property is a bare
 * get/set over its own private field, with no validation and no link between fields, so keeping
 * them consistent is left to whoever fills the object.
 */
using System;

namespace Model
{
    /// <summary>
    /// Model:Zvoucher
    /// </summary>
    [Serializable]
    public class Zvoucher
    {
        public Zvoucher()
        { }
        #region Model
        private int _id;
        /// <summary>
        /// Unset, this reads DateTime.MinValue rather than null, since DateTime is a value type.
        /// </summary>
        private DateTime _createtime;
        private int _voucher;
        private int _userid;
        private int _optuserid;
        private string _company;
        private string _vouchertype;
        private string _remark;
        /// <summary>
        /// money and price are strings, not numbers, so nothing here parses or checks their format;
        /// callers must convert them themselves.
        /// </summary>
        private string _money;
        private string _price;
        /// <summary>
        /// Plain int with no bound check, so negative values are stored as given.
        /// </summary>
        private int _remainpoint;
        private int _actoptuserid;
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public DateTime createtime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        public int voucher
        {
            set { _voucher = value; }
            get { return _voucher; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public int optuserid
        {
            set { _optuserid = value; }
            get { return _optuserid; }
        }
        public string company
        {
            set { _company = value; }
            get { return _company; }
        }
        public string vouchertype
        {
            set { _vouchertype = value; }
            get { return _vouchertype; }
        }
        public string remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        public string money
        {
            set { _money = value; }
            get { return _money; }
        }
        public string price
        {
            set { _price = value; }
            get { return _price; }
        }
        public int remainpoint
        {
            set { _remainpoint = value; }
            get { return _remainpoint; }
        }
        public int actoptuserid
        {
            set { _actoptuserid = value; }
            get { return _actoptuserid; }
        }
        #endregion Model

    }
}
