/*
 * Holds one file record with an id and name, two path strings, a size, the owning user, the
 * creation time and an IsUse int, each behind a plain get/set property.
 */
using System; 
 

namespace Model
{
    /// <summary>
    /// vms:实体类（属性说明自动提取数据库字段的描述信息）
    /// </summary>
    [Serializable]
    public partial class vms
    {
        public vms()
        { }
        
		
        private int _vmsid;
        private string _vmsname;
        /// <summary>
        /// FilePath and FileRelativePath are separate strings; setting one does not derive or
        /// update the other.
        /// </summary>
        private string _filepath;
        private DateTime _createtime;
        private string _filerelativepath;
        /// <summary>
        /// VmsSize is an int, so sizes above int.MaxValue (2,147,483,647) cannot be held; IsUse is
        /// an int flag with no range check.
        /// </summary>
        private int _vmssize;
        private int _userid;
        private int _isuse;
       public int VmsID
	    {
            set { _vmsid = value; }
            get { return _vmsid; }
	    }
       public string VmsName
	    {
            set { _vmsname = value; }
            get { return _vmsname; }
	    }
       public string FilePath
	    {
            set { _filepath = value; }
            get { return _filepath; }
	    }
       public DateTime CreateTime
	    {
            set { _createtime = value; }
            get { return _createtime; }
	    }
       public string FileRelativePath
	    {
            set { _filerelativepath = value; }
            get { return _filerelativepath; }
	    }
       public int VmsSize
	    {
            set { _vmssize = value; }
            get { return _vmssize; }
	    }
       public int UserID
	    {
            set { _userid = value; }
            get { return _userid; }
	    }
       public int IsUse
	    {
            set { _isuse = value; }
            get { return _isuse; }
	    }
    }
}
