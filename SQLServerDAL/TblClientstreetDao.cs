using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:TblClientstreet
	/// </summary>
	public class TblClientstreetDao
	{
		public TblClientstreetDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_clientstreet with(nolock) ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool isExists(string mobile)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select count(1) from tbl_clientstreet with(nolock) ");
			strSql.Append(" where familymobiles=@mobile ");
			SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,512)
			};
			parameters[0].Value = mobile;

			return DbHelperSQL.Exists(strSql.ToString(), parameters);
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool isExists(string mobile, string groupid, int userid)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select count(1) from tbl_clientstreet with(nolock) ");
			strSql.Append(" where familymobiles=@mobile ");
			strSql.Append(" and groupid=@groupid ");
			strSql.Append(" and userid=@userid ");
			SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,512),
					new SqlParameter("@groupid", SqlDbType.VarChar,20),
					new SqlParameter("@userid", SqlDbType.Int,4)
			};
			parameters[0].Value = mobile;
			parameters[1].Value = groupid;
			parameters[2].Value = userid;
			return DbHelperSQL.Exists(strSql.ToString(), parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblClientstreet model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_clientstreet ");
			strSql.Append("(userid, groupid, familyid, familyaddr, familycalls, familylives, ");
			strSql.Append("familymoney, familyspecial, familycitizens, familychildbearing, familyalone, familyfront, ");
			strSql.Append("familyhostname, familyhostnos, familymobiles, familynames, familyanothernames, familysexs, ");
			strSql.Append("familyhousehold, familycardnos, familymobiles1, familymobiles2, familypolitics, familyretire, ");
			strSql.Append("familyhealth, familyemployment, familycontacts, familyremark1, familyremark2, familyremark3, ");
			strSql.Append("familyremark4, familyremark5, familyremark6, familyremark7, familyremark8, qq, ");
			strSql.Append("birthday, email, post, remark) ");
			strSql.Append(" values ");
			strSql.Append("(@userid, @groupid, @familyid, @familyaddr, @familycalls, @familylives, ");
			strSql.Append("@familymoney, @familyspecial, @familycitizens, @familychildbearing, @familyalone, @familyfront, ");
			strSql.Append("@familyhostname, @familyhostnos, @familymobiles, @familynames, @familyanothernames, @familysexs, ");
			strSql.Append("@familyhousehold, @familycardnos, @familymobiles1, @familymobiles2, @familypolitics, @familyretire, ");
			strSql.Append("@familyhealth, @familyemployment, @familycontacts, @familyremark1, @familyremark2, @familyremark3, ");
			strSql.Append("@familyremark4, @familyremark5, @familyremark6, @familyremark7, @familyremark8, @qq, ");
			strSql.Append("@birthday, @email, @post, @remark) ");
			strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@groupid", SqlDbType.Int,4),
					new SqlParameter("@familyid", SqlDbType.VarChar,512),
					new SqlParameter("@familyaddr", SqlDbType.VarChar,512),
					new SqlParameter("@familycalls", SqlDbType.VarChar,512),
					new SqlParameter("@familylives", SqlDbType.VarChar,512),
					new SqlParameter("@familymoney", SqlDbType.VarChar,512),
					new SqlParameter("@familyspecial", SqlDbType.VarChar,512),
					new SqlParameter("@familycitizens", SqlDbType.VarChar,512),
					new SqlParameter("@familychildbearing", SqlDbType.VarChar,512),
					new SqlParameter("@familyalone", SqlDbType.VarChar,512),
					new SqlParameter("@familyfront", SqlDbType.VarChar,512),
					new SqlParameter("@familyhostname", SqlDbType.VarChar,512),
					new SqlParameter("@familyhostnos", SqlDbType.VarChar,512),
					new SqlParameter("@familymobiles", SqlDbType.VarChar,512),
					new SqlParameter("@familynames", SqlDbType.VarChar,512),
					new SqlParameter("@familyanothernames", SqlDbType.VarChar,512),
					new SqlParameter("@familysexs", SqlDbType.VarChar,512),
					new SqlParameter("@familyhousehold", SqlDbType.VarChar,512),
					new SqlParameter("@familycardnos", SqlDbType.VarChar,512),
					new SqlParameter("@familymobiles1", SqlDbType.VarChar,512),
					new SqlParameter("@familymobiles2", SqlDbType.VarChar,512),
					new SqlParameter("@familypolitics", SqlDbType.VarChar,512),
					new SqlParameter("@familyretire", SqlDbType.VarChar,512),
					new SqlParameter("@familyhealth", SqlDbType.VarChar,512),
					new SqlParameter("@familyemployment", SqlDbType.VarChar,512),
					new SqlParameter("@familycontacts", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark1", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark2", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark3", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark4", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark5", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark6", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark7", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark8", SqlDbType.VarChar,512),
					new SqlParameter("@qq", SqlDbType.VarChar,50),
					new SqlParameter("@birthday", SqlDbType.VarChar,50),
					new SqlParameter("@email", SqlDbType.VarChar,60),
					new SqlParameter("@post", SqlDbType.VarChar,50),
					new SqlParameter("@remark", SqlDbType.VarChar,400)};
			parameters[0].Value = model.userid;
			parameters[1].Value = model.groupid;
			parameters[2].Value = model.familyid;
			parameters[3].Value = model.familyaddr;
			parameters[4].Value = model.familycalls;
			parameters[5].Value = model.familylives;
			parameters[6].Value = model.familymoney;
			parameters[7].Value = model.familyspecial;
			parameters[8].Value = model.familycitizens;
			parameters[9].Value = model.familychildbearing;
			parameters[10].Value = model.familyalone;
			parameters[11].Value = model.familyfront;
			parameters[12].Value = model.familyhostname;
			parameters[13].Value = model.familyhostnos;
			parameters[14].Value = model.familymobiles;
			parameters[15].Value = model.familynames;
			parameters[16].Value = model.familyanothernames;
			parameters[17].Value = model.familysexs;
			parameters[18].Value = model.familyhousehold;
			parameters[19].Value = model.familycardnos;
			parameters[20].Value = model.familymobiles1;
			parameters[21].Value = model.familymobiles2;
			parameters[22].Value = model.familypolitics;
			parameters[23].Value = model.familyretire;
			parameters[24].Value = model.familyhealth;
			parameters[25].Value = model.familyemployment;
			parameters[26].Value = model.familycontacts;
			parameters[27].Value = model.familyremark1;
			parameters[28].Value = model.familyremark2;
			parameters[29].Value = model.familyremark3;
			parameters[30].Value = model.familyremark4;
			parameters[31].Value = model.familyremark5;
			parameters[32].Value = model.familyremark6;
			parameters[33].Value = model.familyremark7;
			parameters[34].Value = model.familyremark8;
			parameters[35].Value = model.qq;
			parameters[36].Value = model.birthday;
			parameters[37].Value = model.email;
			parameters[38].Value = model.post;
			parameters[39].Value = model.remark;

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
		public int Update(Model.TblClientstreet model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_clientstreet set ");
			strSql.Append("userid=@userid, groupid=@groupid, familyid=@familyid, familyaddr=@familyaddr, ");
			strSql.Append("familycalls=@familycalls, familylives=@familylives, familymoney=@familymoney, familyspecial=@familyspecial, ");
			strSql.Append("familycitizens=@familycitizens, familychildbearing=@familychildbearing, familyalone=@familyalone, familyfront=@familyfront, ");
			strSql.Append("familyhostname=@familyhostname, familyhostnos=@familyhostnos, familymobiles=@familymobiles, familynames=@familynames, ");
			strSql.Append("familyanothernames=@familyanothernames, familysexs=@familysexs, familyhousehold=@familyhousehold, familycardnos=@familycardnos, ");
			strSql.Append("familymobiles1=@familymobiles1, familymobiles2=@familymobiles2, familypolitics=@familypolitics, familyretire=@familyretire, ");
			strSql.Append("familyhealth=@familyhealth, familyemployment=@familyemployment, familycontacts=@familycontacts, familyremark1=@familyremark1, ");
			strSql.Append("familyremark2=@familyremark2, familyremark3=@familyremark3, familyremark4=@familyremark4, familyremark5=@familyremark5, ");
			strSql.Append("familyremark6=@familyremark6, familyremark7=@familyremark7, familyremark8=@familyremark8, qq=@qq, ");
			strSql.Append("birthday=@birthday, email=@email, post=@post, remark=@remark ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@groupid", SqlDbType.Int,4),
					new SqlParameter("@familyid", SqlDbType.VarChar,512),
					new SqlParameter("@familyaddr", SqlDbType.VarChar,512),
					new SqlParameter("@familycalls", SqlDbType.VarChar,512),
					new SqlParameter("@familylives", SqlDbType.VarChar,512),
					new SqlParameter("@familymoney", SqlDbType.VarChar,512),
					new SqlParameter("@familyspecial", SqlDbType.VarChar,512),
					new SqlParameter("@familycitizens", SqlDbType.VarChar,512),
					new SqlParameter("@familychildbearing", SqlDbType.VarChar,512),
					new SqlParameter("@familyalone", SqlDbType.VarChar,512),
					new SqlParameter("@familyfront", SqlDbType.VarChar,512),
					new SqlParameter("@familyhostname", SqlDbType.VarChar,512),
					new SqlParameter("@familyhostnos", SqlDbType.VarChar,512),
					new SqlParameter("@familymobiles", SqlDbType.VarChar,512),
					new SqlParameter("@familynames", SqlDbType.VarChar,512),
					new SqlParameter("@familyanothernames", SqlDbType.VarChar,512),
					new SqlParameter("@familysexs", SqlDbType.VarChar,512),
					new SqlParameter("@familyhousehold", SqlDbType.VarChar,512),
					new SqlParameter("@familycardnos", SqlDbType.VarChar,512),
					new SqlParameter("@familymobiles1", SqlDbType.VarChar,512),
					new SqlParameter("@familymobiles2", SqlDbType.VarChar,512),
					new SqlParameter("@familypolitics", SqlDbType.VarChar,512),
					new SqlParameter("@familyretire", SqlDbType.VarChar,512),
					new SqlParameter("@familyhealth", SqlDbType.VarChar,512),
					new SqlParameter("@familyemployment", SqlDbType.VarChar,512),
					new SqlParameter("@familycontacts", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark1", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark2", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark3", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark4", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark5", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark6", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark7", SqlDbType.VarChar,512),
					new SqlParameter("@familyremark8", SqlDbType.VarChar,512),
					new SqlParameter("@qq", SqlDbType.VarChar,50),
					new SqlParameter("@birthday", SqlDbType.VarChar,50),
					new SqlParameter("@email", SqlDbType.VarChar,60),
					new SqlParameter("@post", SqlDbType.VarChar,50),
					new SqlParameter("@remark", SqlDbType.VarChar,400)};
			parameters[0].Value = model.id;
			parameters[1].Value = model.userid;
			parameters[2].Value = model.groupid;
			parameters[3].Value = model.familyid;
			parameters[4].Value = model.familyaddr;
			parameters[5].Value = model.familycalls;
			parameters[6].Value = model.familylives;
			parameters[7].Value = model.familymoney;
			parameters[8].Value = model.familyspecial;
			parameters[9].Value = model.familycitizens;
			parameters[10].Value = model.familychildbearing;
			parameters[11].Value = model.familyalone;
			parameters[12].Value = model.familyfront;
			parameters[13].Value = model.familyhostname;
			parameters[14].Value = model.familyhostnos;
			parameters[15].Value = model.familymobiles;
			parameters[16].Value = model.familynames;
			parameters[17].Value = model.familyanothernames;
			parameters[18].Value = model.familysexs;
			parameters[19].Value = model.familyhousehold;
			parameters[20].Value = model.familycardnos;
			parameters[21].Value = model.familymobiles1;
			parameters[22].Value = model.familymobiles2;
			parameters[23].Value = model.familypolitics;
			parameters[24].Value = model.familyretire;
			parameters[25].Value = model.familyhealth;
			parameters[26].Value = model.familyemployment;
			parameters[27].Value = model.familycontacts;
			parameters[28].Value = model.familyremark1;
			parameters[29].Value = model.familyremark2;
			parameters[30].Value = model.familyremark3;
			parameters[31].Value = model.familyremark4;
			parameters[32].Value = model.familyremark5;
			parameters[33].Value = model.familyremark6;
			parameters[34].Value = model.familyremark7;
			parameters[35].Value = model.familyremark8;
			parameters[36].Value = model.qq;
			parameters[37].Value = model.birthday;
			parameters[38].Value = model.email;
			parameters[39].Value = model.post;
			parameters[40].Value = model.remark;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_clientstreet ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一个组下的所有数据
		/// </summary>
		public int DeleteGroup(int groupid)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("delete from tbl_clientstreet ");
			strSql.Append(" where groupid=@groupid ");
			SqlParameter[] parameters = {
					new SqlParameter("@groupid", SqlDbType.Int,4)			};
			parameters[0].Value = groupid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblClientstreet GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from group_client_street_view with(nolock) ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getTblClientstreetall(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM group_client_street_view with(nolock) ");
			if (strWhere.Trim() != "")
			{
				strSql.Append(" where " + strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 分组统计
		/// </summary>
		public DataSet GetDateSetGroupby(string selects, string groupbys, string strWhere)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select " + selects);
			strSql.Append(" FROM group_client_street_view with(nolock) ");
			if (strWhere.Trim() != "")
			{
				strSql.Append(" where " + strWhere);
			}
			strSql.Append(" group by " + groupbys);
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM group_client_street_view with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
		{

            SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar, 500),
					new SqlParameter("@TableName", SqlDbType.VarChar, 50),
					new SqlParameter("@SelectWhere", SqlDbType.VarChar, 4000),
					new SqlParameter("@SelectOrderId", SqlDbType.VarChar, 20),
					new SqlParameter("@SelectOrder", SqlDbType.VarChar, 200),
					new SqlParameter("@intPageNo",SqlDbType.Int),
					new SqlParameter("@intPageSize", SqlDbType.Int),
					new SqlParameter("@RecordCount", SqlDbType.Int)};
			parameters[0].Value = TableList;
			parameters[1].Value = TableName;
			parameters[2].Value = strWhere;
			parameters[3].Value = SelectOrderId;
			parameters[4].Value = SelectOrder;
			parameters[5].Value = PageIndex;
			parameters[6].Value = PageSize;
			parameters[7].Direction = ParameterDirection.Output;
			return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
		}

		#endregion  BasicMethod
	}
}
