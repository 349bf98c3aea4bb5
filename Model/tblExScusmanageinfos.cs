/*
 * Holds one record of usnos and usname values, plus the same id, descs, userid, createtime,
 * stschools and stsigntime members as the other two model classes. It is a plain mutable object
 * with pass-through properties and no validation.
 */
using System;

namespace Model
{
    /// <summary>
    /// As in the other model classes, the backing field names form the serialized layout, so
    /// changing them affects stored data.
    /// </summary>
    [Serializable]
    public class TblExScusmanageinfos
    {
       
        private int _id;
        private string _usnos;
        private string _usname;
        private string _descs;
        private int _userid;
        private DateTime _createtime;
        private string _stschools;
        private string _stsigntime;
        /// <summary>
        /// The constructor is empty, so all strings start as null, the ints as 0, and createtime as
        /// DateTime.MinValue.
        /// </summary>
        public TblExScusmanageinfos()
        { }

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
        public string usnos
        {
            get { return _usnos; }
            set { _usnos = value; }
        }
        public string usname
        {
            get { return _usname; }
            set { _usname = value; }
        }
        
        public string descs
        {
            get { return _descs; }
            set { _descs = value; }
        }
        /// <summary>
        /// userid is an int separate from id, and nothing here links the two.
        /// </summary>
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
    }
}
