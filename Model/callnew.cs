/*
 * Serializable record of one message entry: a log id, interface and user ids, a mobile number,
 * content, an access code, an extension number and a delivery time. Each value is held in a
 * private field behind a pass-through property.
 */
using System;
namespace Model
{
	/// <summary>
	/// callnew:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class callnew
	{
		public callnew()
		{}
		#region Model
		/// <summary>
		/// LOG_ID, InterfaceID and UserID are plain ints and DeliverTime is a non-nullable
		/// DateTime, so an entry built without them reads 0 and DateTime.MinValue rather than null.
		/// </summary>
		private int _LOG_ID;
		private int _InterfaceID;
		private string _Mobile;
		private int _UserID;
		private string _Content;
		private string _AccessCode;
		private string _ExtNo;
		private DateTime _DeliverTime;
		public int LOG_ID
		{
			set{ _LOG_ID=value;}
			get{return _LOG_ID;}
		}
		/// <summary>
		/// 接口ID
		/// </summary>
		public int InterfaceID
		{
			set{ _InterfaceID=value;}
			get{return _InterfaceID;}
		}
		/// <summary>
		/// 手机号码
		/// </summary>
		public string Mobile
		{
			set{ _Mobile=value;}
			get{return _Mobile;}
		}
		/// <summary>
		/// 客户ID
		/// </summary>
		public int UserID
		{
			set{ _UserID=value;}
			get{return _UserID;}
		}
		/// <summary>
		/// 消息内容
		/// </summary>
		public string Content
		{
			set{ _Content=value;}
			get{return _Content;}
		}
		/// <summary>
		/// 接入码
		/// </summary>
		public string AccessCode
		{
			set{ _AccessCode=value;}
			get{return _AccessCode;}
		}
		/// <summary>
		/// 下行扩展号
		/// </summary>
		public string ExtNo
		{
			set{ _ExtNo=value;}
			get{return _ExtNo;}
		}
		/// <summary>
		/// 消息时间
		/// </summary>
		public DateTime DeliverTime
		{
			set{ _DeliverTime=value;}
			get{return _DeliverTime;}
		}
		#endregion Model

	}
}
