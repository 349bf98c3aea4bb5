/*
 * Holds one record as a plain mutable object with no behaviour: each public property only reads or
 * writes its own private backing field, with no checks, parsing or conversion. Every value except
 * id, userid and createtime is a string, so values such as starttime, endtime, stweeks and
 * stdaystime are stored exactly as given. Instances share no state, and properties can be set in
 * any order.
 */
using System;

namespace Model
{
    /// <summary>
    /// Serializable makes serializers that honour this attribute write the private fields, so
    /// renaming or retyping a backing field changes the serialized form and can stop older
    /// serialized data from being read back.
    /// </summary>
    [Serializable]
    public class TblExScsubjectclass
    {


        /// <summary>
        /// Until they are set, the string fields are null, _id and _userid are 0, and _createtime
        /// is DateTime.MinValue. Callers must expect these defaults.
        /// </summary>
        private int _id;
        private string _stname;
        private string _styears;
        private string _stschools;
        private string _stsubject;
        private string _stteacher;
        private string _stweeks;
        private string _stdays;
        private string _stdaystime;
        private string _stdayslong;
        private string _stheadmaster;
        private int _userid;
        private DateTime _createtime;
        private string _descs;
        private string _stnos;
        private string _stnremains;
        private string _stsigntime;
        /// <summary>
        /// Both are plain strings, so nothing here checks their format or that starttime comes
        /// before endtime.
        /// </summary>
        private string _starttime;
        private string _endtime;


        /// <summary>
        /// This is the only constructor and it takes no parameters. If another constructor is
        /// added, this one must be declared as well, or parameterless creation (new with an object
        /// initializer, or reflection) stops compiling or working.
        /// </summary>
        public TblExScsubjectclass()
        { }

        /// <summary>
        /// The properties are declared in a different order from the fields. Declaration order has
        /// no effect on what is stored.
        /// </summary>
        public string endtime
        {
            get { return _endtime; }
            set { _endtime = value; }
        }

        public string starttime
        {
            get { return _starttime; }
            set { _starttime = value; }
        }

        public string stschools
        {
            get { return _stschools; }
            set { _stschools = value; }
        }

        public string stsigntime
        {
            get { return _stsigntime; }
            set { _stsigntime = value; }
        }

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string stname
        {
            get { return _stname; }
            set { _stname = value; }
        }
        public string styears
        {
            get { return _styears; }
            set { _styears = value; }
        }
        public string stsubject
        {
            get { return _stsubject; }
            set { _stsubject = value; }
        }
        public string stteacher
        {
            get { return _stteacher; }
            set { _stteacher = value; }
        }
        public string stweeks
        {
            get { return _stweeks; }
            set { _stweeks = value; }
        }
        public string stdays
        {
            get { return _stdays; }
            set { _stdays = value; }
        }
        public string stdaystime
        {
            get { return _stdaystime; }
            set { _stdaystime = value; }
        }
        public string stdayslong
        {
            get { return _stdayslong; }
            set { _stdayslong = value; }
        }
        public string stheadmaster
        {
            get { return _stheadmaster; }
            set { _stheadmaster = value; }
        }
        public int userid
        {
            get { return _userid; }
            set { _userid = value; }
        }
        public DateTime createtime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
        public string descs
        {
            get { return _descs; }
            set { _descs = value; }
        }
        public string stnos
        {
            get { return _stnos; }
            set { _stnos = value; }
        }
        public string stnremains
        {
            get { return _stnremains; }
            set { _stnremains = value; }
        }
    }
}
