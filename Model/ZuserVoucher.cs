/*
 * Carries one user's voucher figures as six integer fields behind plain get/set properties, with
 * no validation and no derived values.
 */
namespace Model
{
	using System;	
			
		[Serializable]
		public class ZuserVoucher
		{

			/// <summary>
			/// Every field is a non-nullable int, so an unset value reads 0 and cannot be told
			/// apart from a stored 0.
			/// </summary>
			private int _id;
			private int _userid;
			private int _zmobile_price;
			private int _zmobile_point;
          	private int _zmobile_usedpoint;
			private int _zmobile_payinfo;
           		
		public ZuserVoucher()
		{}
		
			
        #region Model
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		public int userid
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		public int zmobile_price
		{
			set{ _zmobile_price=value;}
			get{return _zmobile_price;}
		}
		public int zmobile_point
		{
			set{ _zmobile_point=value;}
			get{return _zmobile_point;}
		}
      	/// <summary>
      	/// Nothing here ties zmobile_usedpoint to zmobile_point, so any limit between them is left
      	/// to callers.
      	/// </summary>
      	public int zmobile_usedpoint
		{
			set{ _zmobile_usedpoint=value;}
			get{return _zmobile_usedpoint;}
		}
		public int zmobile_payinfo
		{
			set{ _zmobile_payinfo=value;}
			get{return _zmobile_payinfo;}
		}
        #endregion Model

	}
}
