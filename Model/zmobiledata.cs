/*
 * Holds one record as serializable fields with no logic: a name, a file path and a URL path, a
 * mobile number, an owner id, a creation time, a docs string and three integers.
 */
namespace Model
{
	using System;	
			
		[Serializable]
		public class zmobiledata
		{

			private int _id;
		    private string _zmname;
			/// <summary>
			/// filepath and urlpath are stored separately, and nothing here derives one from the
			/// other.
			/// </summary>
			private string _filepath;
		    private string _urlpath;
           	private string _mobile;
     	    private int _userid;
		    /// <summary>
		    /// createtime is non-nullable, so it reads DateTime.MinValue until assigned.
		    /// </summary>
		    private System.DateTime _createtime;
	        private string _zmdocs;                       
		    /// <summary>
		    /// voucher, pid and num are plain ints that default to 0, and nothing bounds them.
		    /// </summary>
		    private int _voucher;           
		    private int _pid;           
		    private int _num;
        		
		public zmobiledata()
		{}
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		public string zmname
		{
			set{ _zmname=value;}
			get{return _zmname;}
		}
		
		public string filepath
		{
			set{ _filepath=value;}
			get{return _filepath;}
		}
       	public string urlpath
		{
			set{ _urlpath=value;}
			get{return _urlpath;}
		}
		public string mobile
		{
			set{ _mobile=value;}
			get{return _mobile;}
		}
       	public int userid
		{
			set{ _userid=value;}
			get{return _userid;}
		}
       	public System.DateTime createtime
		{
			set{ _createtime=value;}
			get{return _createtime;}
		}
        
        public string zmdocs
		{
			set{ _zmdocs=value;}
			get{return _zmdocs;}
		}
        public int voucher
		{
			set{ _voucher=value;}
			get{return _voucher;}
		}
        public int pid
		{
			set{ _pid=value;}
			get{return _pid;}
		}
        public int num
		{
			set{ _num=value;}
			get{return _num;}
		}     
	}
}
