using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:UserrightDao (tbl_right 用户通道权限: id,type,userid,interfaceid,interfacegroupid);
    /// 通道组关系方法同 InterfaceGroupDao (UserrightBLL 由 InterfaceGroupBLL 复制而来)
    /// </summary>
    public class UserrightDao : InterfaceGroupDao
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.Userright model)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@type", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@interfaceid", SqlDbType.Int,4),
					new SqlParameter("@interfacegroupid", SqlDbType.Int,4)};
            parameters[0].Value = model.type;
            parameters[1].Value = model.userid;
            parameters[2].Value = model.interfaceid;
            parameters[3].Value = model.interfacegroupid;
            object obj = DbHelperSQL.GetSingle("insert into tbl_right(type,userid,interfaceid,interfacegroupid) values (@type,@userid,@interfaceid,@interfacegroupid);select SCOPE_IDENTITY() as id", parameters);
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
        public int Update(Model.Userright model)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@type", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@interfaceid", SqlDbType.Int,4),
					new SqlParameter("@interfacegroupid", SqlDbType.Int,4),
					new SqlParameter("@id", SqlDbType.Int,4)};
            parameters[0].Value = model.type;
            parameters[1].Value = model.userid;
            parameters[2].Value = model.interfaceid;
            parameters[3].Value = model.interfacegroupid;
            parameters[4].Value = model.id;
            return DbHelperSQL.ExecuteSql("update tbl_right set type=@type,userid=@userid,interfaceid=@interfaceid,interfacegroupid=@interfacegroupid where id=@id", parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public new int Delete(int id)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;
            return DbHelperSQL.ExecuteSql("delete from tbl_right where id=@id", parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public new Model.Userright GetModel(int id)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;
            DataSet ds = DbHelperSQL.Query("select  top 1 * from tbl_right where id=@id", parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                Model.Userright model = new Model.Userright();
                model.id = id;
                model.type = row["type"].ToString() != "" ? int.Parse(row["type"].ToString()) : 0;
                model.userid = row["userid"].ToString() != "" ? int.Parse(row["userid"].ToString()) : 0;
                model.interfaceid = row["interfaceid"].ToString() != "" ? int.Parse(row["interfaceid"].ToString()) : 0;
                model.interfacegroupid = row["interfacegroupid"].ToString() != "" ? int.Parse(row["interfacegroupid"].ToString()) : 0;
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public new DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * FROM tbl_right ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public new DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" * FROM tbl_right ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 用户的通道权限
        /// </summary>
        public new DataSet GetRelationList(int userid)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4)			};
            parameters[0].Value = userid;
            return DbHelperSQL.Query("select * from tbl_right where userid=@userid", parameters);
        }

        /// <summary>
        /// 通道权限列表
        /// </summary>
        public new DataSet GetRelationList(string where)
        {
            return GetList(where ?? "");
        }
    }
}
