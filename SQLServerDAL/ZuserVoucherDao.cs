using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:tbl_zuser_voucher
	/// </summary>
	public class ZuserVoucherDao
	{
		public ZuserVoucherDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.ZuserVoucher model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_zuser_voucher(");
			strSql.Append("userid,zmobile_price,zmobile_point,zmobile_usedpoint,zmobile_payinfo)");
			strSql.Append(" values (");
			strSql.Append("@userid,@zmobile_price,@zmobile_point,@zmobile_usedpoint,@zmobile_payinfo)");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@zmobile_price", SqlDbType.Int,4),
					new SqlParameter("@zmobile_point", SqlDbType.Int,4),
					new SqlParameter("@zmobile_usedpoint", SqlDbType.Int,4),
					new SqlParameter("@zmobile_payinfo", SqlDbType.Int,4)};
			parameters[0].Value = model.userid;
			parameters[1].Value = model.zmobile_price;
			parameters[2].Value = model.zmobile_point;
			parameters[3].Value = model.zmobile_usedpoint;
			parameters[4].Value = model.zmobile_payinfo;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			if (obj == null)
			{
				return 0;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.ZuserVoucher model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_zuser_voucher set ");
			strSql.Append("userid=@userid,");
			strSql.Append("zmobile_price=@zmobile_price,");
			strSql.Append("zmobile_point=@zmobile_point,");
			strSql.Append("zmobile_usedpoint=@zmobile_usedpoint,");
			strSql.Append("zmobile_payinfo=@zmobile_payinfo");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@zmobile_price", SqlDbType.Int,4),
					new SqlParameter("@zmobile_point", SqlDbType.Int,4),
					new SqlParameter("@zmobile_usedpoint", SqlDbType.Int,4),
					new SqlParameter("@zmobile_payinfo", SqlDbType.Int,4),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = model.userid;
			parameters[1].Value = model.zmobile_price;
			parameters[2].Value = model.zmobile_point;
			parameters[3].Value = model.zmobile_usedpoint;
			parameters[4].Value = model.zmobile_payinfo;
			parameters[5].Value = model.id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.ZuserVoucher DataRowToModel(DataRow row)
		{
			Model.ZuserVoucher model=new Model.ZuserVoucher();
			if (row != null)
			{
				if (row["id"] != null && row["id"].ToString() != "")
				{
					model.id = int.Parse(row["id"].ToString());
				}
				if (row["userid"] != null && row["userid"].ToString() != "")
				{
					model.userid = int.Parse(row["userid"].ToString());
				}
				if (row["zmobile_price"] != null && row["zmobile_price"].ToString() != "")
				{
					model.zmobile_price = int.Parse(row["zmobile_price"].ToString());
				}
				if (row["zmobile_point"] != null && row["zmobile_point"].ToString() != "")
				{
					model.zmobile_point = int.Parse(row["zmobile_point"].ToString());
				}
				if (row["zmobile_usedpoint"] != null && row["zmobile_usedpoint"].ToString() != "")
				{
					model.zmobile_usedpoint = int.Parse(row["zmobile_usedpoint"].ToString());
				}
				if (row["zmobile_payinfo"] != null && row["zmobile_payinfo"].ToString() != "")
				{
					model.zmobile_payinfo = int.Parse(row["zmobile_payinfo"].ToString());
				}
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM tbl_zuser_voucher with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.ZuserVoucher GetModel(int userid,int zmobile_price)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_zuser_voucher with(nolock) ");
			strSql.Append(" where userid=@userid and zmobile_price=@zmobile_price ");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@zmobile_price", SqlDbType.Int,4)};
			parameters[0].Value = userid;
			parameters[1].Value = zmobile_price;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataRowToModel(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}
		#endregion  BasicMethod
	}
}
