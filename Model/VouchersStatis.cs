/*
 * Carries per-user voucher counters for one result row: an identity part (userid, company,
 * account) and thirty int counters, plus taskstopvoucher. The counters form three parallel groups,
 * vms, sms and mms, each with the same ten suffixes running from rechargvoucher to delbackvoucher.
 * A change to one group usually needs the same change in the other two to keep them aligned. Every
 * property is a bare get/set pair; the class computes no totals and enforces no relation between
 * counters, so any sum or balance is left to the caller.
 */
using System;

namespace Model
{
    /// <summary>
    /// ModEL VouchersStatis
    /// </summary>
    [Serializable]
    public class vouchersstatis
    {


        /// <summary>
        /// The identity fields start with userid at 0 and both strings at null, so a new instance
        /// has no usable owner until they are assigned.
        /// </summary>
        private int _userid;
        private string _company;
        private string _account;
        /// <summary>
        /// Unlike the sms and mms fields further down, the vms fields have no explicit initializer,
        /// but they still start at 0 by the int default, so all three groups begin equal.
        /// </summary>
        private int _vmsrechargvoucher;
        private int _vmsconsumvoucher;

        /// <summary>
        /// Stored as int, so a caller that accumulates a counter past Int32.MaxValue
        /// (2,147,483,647) gets a negative wrap in an unchecked context rather than an error from
        /// this class.
        /// </summary>
        public int vmsrechargvoucher
        {
            get { return _vmsrechargvoucher; }
            set { _vmsrechargvoucher = value; }
        }

        public int vmsconsumvoucher
        {
            get { return _vmsconsumvoucher; }
            set { _vmsconsumvoucher = value; }
        }
        private int _vmschargebackvoucher;

        public int vmschargebackvoucher
        {
            get { return _vmschargebackvoucher; }
            set { _vmschargebackvoucher = value; }
        }
        private int _vmsreturnvoucher;

        public int vmsreturnvoucher
        {
            get { return _vmsreturnvoucher; }
            set { _vmsreturnvoucher = value; }
        }
        private int _vmsreturnbackvoucher;

        public int vmsreturnbackvoucher
        {
            get { return _vmsreturnbackvoucher; }
            set { _vmsreturnbackvoucher = value; }
        }
        private int _vmsdeductionvoucher;

        public int vmsdeductionvoucher
        {
            get { return _vmsdeductionvoucher; }
            set { _vmsdeductionvoucher = value; }
        }
        private int _vmsfailurereturnvoucher;

        public int vmsfailurereturnvoucher
        {
            get { return _vmsfailurereturnvoucher; }
            set { _vmsfailurereturnvoucher = value; }
        }
        private int _vmsdelchargebackvoucher;

        public int vmsdelchargebackvoucher
        {
            get { return _vmsdelchargebackvoucher; }
            set { _vmsdelchargebackvoucher = value; }
        }
        private int _vmsdelreturnvoucher;

        public int vmsdelreturnvoucher
        {
            get { return _vmsdelreturnvoucher; }
            set { _vmsdelreturnvoucher = value; }
        }
        private int _vmsdelbackvoucher;

        public int vmsdelbackvoucher
        {
            get { return _vmsdelbackvoucher; }
            set { _vmsdelbackvoucher = value; }
        }

        /// <summary>
        /// The explicit = 0 matches the int default, so removing these initializers would not
        /// change the starting state; these ten names mirror the vms and mms suffixes one to one.
        /// </summary>
        private int _smsrechargvoucher = 0;
        private int _smsconsumvoucher = 0;
        private int _smschargebackvoucher = 0;
        private int _smsreturnvoucher = 0;
        private int _smsreturnbackvoucher = 0;
        private int _smsdeductionvoucher = 0;
        private int _smsfailurereturnvoucher = 0;
        private int _smsdelchargebackvoucher = 0;
        private int _smsdelreturnvoucher = 0;
        private int _smsdelbackvoucher = 0;

        /// <summary>
        /// Same ten suffixes as the sms block; for example, mmsreturnvoucher pairs with
        /// smsreturnvoucher and vmsreturnvoucher, and each of the three is stored and read
        /// independently.
        /// </summary>
        private int _mmsrechargvoucher = 0;
        private int _mmsconsumvoucher = 0;
        private int _mmschargebackvoucher = 0;
        private int _mmsreturnvoucher = 0;
        private int _mmsreturnbackvoucher = 0;
        private int _mmsdeductionvoucher = 0;
        private int _mmsfailurereturnvoucher = 0;
        private int _mmsdelchargebackvoucher = 0;
        private int _mmsdelreturnvoucher = 0;
        private int _mmsdelbackvoucher = 0;


        /// <summary>
        /// Stands apart from the three groups: it has no vms, sms or mms counterpart, so code that
        /// walks the groups by suffix must handle it separately.
        /// </summary>
        private int _taskstopvoucher = 0;



        /// <summary>
        /// The setter stores the value unchanged, so a 0 here cannot be told apart from a userid
        /// that was never assigned.
        /// </summary>
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        /// <summary>
        /// May be null if never assigned, since no default string is given; callers that format it
        /// for display should allow for that.
        /// </summary>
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
        /// <summary>
        /// A pure pass-through: negative or any other values are accepted, because no counter
        /// property validates its input.
        /// </summary>
        public int smsrechargvoucher
        {
            set { _smsrechargvoucher = value; }
            get { return _smsrechargvoucher; }
        }
        public int smsconsumvoucher
        {
            set { _smsconsumvoucher = value; }
            get { return _smsconsumvoucher; }
        }
        public int smschargebackvoucher
        {
            set { _smschargebackvoucher = value; }
            get { return _smschargebackvoucher; }
        }
        public int smsreturnvoucher
        {
            set { _smsreturnvoucher = value; }
            get { return _smsreturnvoucher; }
        }
        public int smsreturnbackvoucher
        {
            set { _smsreturnbackvoucher = value; }
            get { return _smsreturnbackvoucher; }
        }
        public int smsdeductionvoucher
        {
            set { _smsdeductionvoucher = value; }
            get { return _smsdeductionvoucher; }
        }
        public int smsfailurereturnvoucher
        {
            set { _smsfailurereturnvoucher = value; }
            get { return _smsfailurereturnvoucher; }
        }
        public int smsdelchargebackvoucher
        {
            set { _smsdelchargebackvoucher = value; }
            get { return _smsdelchargebackvoucher; }
        }
        public int smsdelreturnvoucher
        {
            set { _smsdelreturnvoucher = value; }
            get { return _smsdelreturnvoucher; }
        }
        public int smsdelbackvoucher
        {
            set { _smsdelbackvoucher = value; }
            get { return _smsdelbackvoucher; }
        }
        public int mmsrechargvoucher
        {
            set { _mmsrechargvoucher = value; }
            get { return _mmsrechargvoucher; }
        }
        public int mmsconsumvoucher
        {
            set { _mmsconsumvoucher = value; }
            get { return _mmsconsumvoucher; }
        }
        public int mmschargebackvoucher
        {
            set { _mmschargebackvoucher = value; }
            get { return _mmschargebackvoucher; }
        }
        public int mmsreturnvoucher
        {
            set { _mmsreturnvoucher = value; }
            get { return _mmsreturnvoucher; }
        }
        public int mmsreturnbackvoucher
        {
            set { _mmsreturnbackvoucher = value; }
            get { return _mmsreturnbackvoucher; }
        }
        public int mmsdeductionvoucher
        {
            set { _mmsdeductionvoucher = value; }
            get { return _mmsdeductionvoucher; }
        }
        public int mmsfailurereturnvoucher
        {
            set { _mmsfailurereturnvoucher = value; }
            get { return _mmsfailurereturnvoucher; }
        }
        public int mmsdelchargebackvoucher
        {
            set { _mmsdelchargebackvoucher = value; }
            get { return _mmsdelchargebackvoucher; }
        }
        public int mmsdelreturnvoucher
        {
            set { _mmsdelreturnvoucher = value; }
            get { return _mmsdelreturnvoucher; }
        }
        public int mmsdelbackvoucher
        {
            set { _mmsdelbackvoucher = value; }
            get { return _mmsdelbackvoucher; }
        }
        /// <summary>
        /// Reads and writes _taskstopvoucher directly; a caller that wants it in a group total must
        /// add it explicitly, because nothing here sums it in.
        /// </summary>
        public int taskstopvoucher
        {
            set { _taskstopvoucher = value; }
            get { return _taskstopvoucher; }
        }



    }
}
