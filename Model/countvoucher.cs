/*
 * Carries one row of seventeen values: a userid, company and several account names, voucher and
 * mmsvoucher counts, SMS and MMS totals as int counts and float money, averages kept as strings,
 * two more user ids and a statistime string. It only stores values; no total or average is
 * computed from the others, so nothing here keeps mmsaverage or smsaverage in line with the
 * totals.
 */
using System;

namespace Model
{
    #region countvoucher

    /// <summary>
    /// countvoucher:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class countvoucher
    {
        /// <summary>
        /// With no initializers, the counts, user ids and money start at 0 and all eight string
        /// fields at null.
        /// </summary>
        public countvoucher()
        { }

        #region Model



        private int _userid;
        private string _company;
        private int _voucher;
        private int _mmsvoucher;
        private string _account;
        private string _serviceaccount;
        private string _financialaccount;
        private string _businessaccount;
        private int _mmsallvoucher;
        /// <summary>
        /// Money totals are float, unlike the decimal money in package, and C# needs an explicit
        /// cast in either direction between the two types.
        /// </summary>
        private float _mmsallmoney;
        /// <summary>
        /// Averages are strings, so their formatting is fixed by whoever assigns them and they must
        /// be parsed before any arithmetic.
        /// </summary>
        private string _mmsaverage;
        private int _smsallvoucher;
        private float _smsallmoney;
        private string _smsaverage;
        private int _smsoptuserid;
        private int _mmsoptuserid;
        /// <summary>
        /// statistime is text, so sorting by it follows string order unless the caller parses it
        /// first.
        /// </summary>
        private string _statistime;
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public string company
        {
            set { _company = value; }
            get { return _company; }
        }
        public string account
        {
            set { _account = value; }
            get { return _account; }
        }
        public int voucher
        {
            set { _voucher = value; }
            get { return _voucher; }
        }
        public int mmsvoucher
        {
            set { _mmsvoucher = value; }
            get { return _mmsvoucher; }
        }
        public string serviceaccount
        {
            set { _serviceaccount = value; }
            get { return _serviceaccount; }
        }
        public string financialaccount
        {
            set { _financialaccount = value; }
            get { return _financialaccount; }
        }
        public string businessaccount
        {
            set { _businessaccount = value; }
            get { return _businessaccount; }
        }
        public int mmsallvoucher
        {
            set { _mmsallvoucher = value; }
            get { return _mmsallvoucher; }
        }
        public float mmsallmoney
        {
            set { _mmsallmoney = value; }
            get { return _mmsallmoney; }
        }
        public int smsallvoucher
        {
            set { _smsallvoucher = value; }
            get { return _smsallvoucher; }
        }
        public float smsallmoney
        {
            set { _smsallmoney = value; }
            get { return _smsallmoney; }
        }
        public string mmsaverage
        {
            set { _mmsaverage = value; }
            get { return _mmsaverage; }
        }
        public string smsaverage
        {
            set { _smsaverage = value; }
            get { return _smsaverage; }
        }
        public int smsoptuserid
        {
            set { _smsoptuserid = value; }
            get { return _smsoptuserid; }
        }
        public int mmsoptuserid
        {
            set { _mmsoptuserid = value; }
            get { return _mmsoptuserid; }
        }
        public string statistime
        {
            set { _statistime = value; }
            get { return _statistime; }
        }
        #endregion Model

    }

    #endregion
}
