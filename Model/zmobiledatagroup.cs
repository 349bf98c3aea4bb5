/*
 * Holds one group row: an id, zgname and zgdocs text, a userid and a createtime, as a serializable
 * holder with direct get/set properties.
 */
using System;

namespace Model
{
    #region zmobiledatagroup

    /// <summary>
    /// zmobiledatagroup:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class zmobiledatagroup
    {
        public zmobiledatagroup()
        { }

        #region Model



        private int _id;
        /// <summary>
        /// zgname and zgdocs start as null and are stored without trimming or length checks.
        /// </summary>
        private string _zgname;
        private string _zgdocs;
        private int _userid;
        /// <summary>
        /// An unassigned createtime reads DateTime.MinValue.
        /// </summary>
        private DateTime _createtime;
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string zgname
        {
            set { _zgname = value; }
            get { return _zgname; }
        }
        public string zgdocs
        {
            set { _zgdocs = value; }
            get { return _zgdocs; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public DateTime createtime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        #endregion Model

    }

    #endregion
}
