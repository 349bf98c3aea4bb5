/*
 * Holds one record of tename, tenos and tesubjects values, plus id, descs, userid, createtime,
 * stschools and stsigntime members with the same names and types as those on TblExScsubjectclass.
 * It is a mutable object whose properties only store and return their backing fields. tesubjects
 * is a single string, so any list it carries is kept in whatever format the caller writes.
 */
using System;

namespace Model
{
    /// <summary>
    /// The private field names and types below make up the serialized form that this attribute
    /// enables.
    /// </summary>
    [Serializable]
    public class TblExScteacherinfos
    {
       
        private int _id;
        private string _tename;
        private string _tenos;
        private string _tesubjects;
        private string _descs;
        private int _userid;
        private DateTime _createtime;
        private string _stschools;
        private string _stsigntime;
        /// <summary>
        /// The constructor is empty, so every member starts at its type default: null strings, 0
        /// for id and userid, and DateTime.MinValue for createtime.
        /// </summary>
        public TblExScteacherinfos()
        { }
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
        public string tename
        {
            get { return _tename; }
            set { _tename = value; }
        }
        public string tenos
        {
            get { return _tenos; }
            set { _tenos = value; }
        }
        public string tesubjects
        {
            get { return _tesubjects; }
            set { _tesubjects = value; }
        }

        public string stschools
        {
            get { return _stschools; }
            set { _stschools = value; }
        }

        public string descs
        {
            get { return _descs; }
            set { _descs = value; }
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
    }
}
