/*
 * Holds one message record as plain serializable fields: ids, a type and subtype string, the
 * message text and an isrecommend integer.
 */
namespace Model
{
	using System;	
			
		[Serializable]
		public class _sms
		{

			private int _smsid;
			private string _smstype;
			private string _subsmstype;
			/// <summary>
			/// Unlike its neighbours, this field has no underscore and sits behind the property
			/// named sms, so a search for smsinfo will not find the public name.
			/// </summary>
			private string smsinfo;
			private int _isrecommend;
			private int _userid;
        		
		public _sms()
		{}
		
			
		
		public int smsid
		{
			set{ _smsid=value;}
			get{return _smsid;}
		}       
		public string smstype
		{
			set{ _smstype=value;}
			get{return _smstype;}
		}
		
		public string subsmstype
		{
			set{ _subsmstype=value;}
			get{return _subsmstype;}
		}
		public string sms
		{
			set{ smsinfo=value;}
			get{return smsinfo;}
		}
		public int isrecommend
		{
			set{ _isrecommend=value;}
			get{return _isrecommend;}
		}
       	public int userid
		{
			set{ _userid=value;}
			get{return _userid;}
		}

	}
}
