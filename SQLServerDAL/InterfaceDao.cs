using System;
using System.Data;
using System.Text;
using System.Reflection;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:InterfaceDao (tbl_interface 通道, tbl_config 系统设置)
    /// </summary>
    public class InterfaceDao
    {
        public InterfaceDao()
        { }
        /// <summary>通道新增时写入的列 (interfaceadd.aspx)</summary>
        private static readonly string[] AddColumns = { "interfaceName", "classname", "dllpath", "template", "remark", "interfacetype", "ismms", "iscall", "islong", "payinfo", "price", "point", "remainpoint", "maximum", "priority", "Threshold", "DailyThreshold", "Losm", "ExtNoFlag", "Transparentflag", "manageuserid", "amtime", "pmtime", "AccessCode", "ApproveUrl", "ApproveRespone", "ApproveResponeUrl", "ApproveResponeUrlRespone", "mobileareas", "isusemobileno", "isauditinf", "isuseblackseq", "blackseqnos", "setfocussigninfos", "setfocussignnolocs", "setfocussignnos", "sendForceSignLocs", "sendForceSignAuto", "sendForceSignMove", "minsendsorts", "minsenddedcut", "minsendnum" };
        /// <summary>通道修改时写入的列 (interfaceedit.aspx)</summary>
        private static readonly string[] UpdateColumns = { "interfaceName", "remark", "interfacetype", "ismms", "iscall", "islong", "payinfo", "price", "point", "remainpoint", "maximum", "priority", "Threshold", "DailyThreshold", "Losm", "ExtNoFlag", "Transparentflag", "manageuserid", "amtime", "pmtime", "AccessCode", "ApproveUrl", "ApproveRespone", "ApproveResponeUrl", "ApproveResponeUrlRespone", "mobileareas", "isusemobileno", "isauditinf", "isuseblackseq", "blackseqnos", "setfocussigninfos", "setfocussignnolocs", "setfocussignnos", "sendForceSignLocs", "sendForceSignAuto", "sendForceSignMove", "minsendsorts", "minsenddedcut", "minsendnum" };
        /// <summary>系统设置写入的列 (config.aspx)</summary>
        private static readonly string[] ConfigColumns = { "status", "auditType", "dfAuditType", "iscollectwhite", "isusewhite", "isAlarmSmsSendOnce", "maxWhiteNum", "isCollectTimesWhite", "timesWhiteStartNum", "alarmDX", "alarmLT", "alarmYD", "mustSign", "smslongs", "mmsSizes", "forceLong", "useForceInterface", "forceInterfaceYD", "forceInterfaceLT", "forceInterfaceDX", "useAlarmTips", "useAlarmRing", "useSplit", "alarmSign", "useMobileArea", "useMinMax", "minNum", "maxNum", "showPU", "showBU", "priorityKeyword", "blackKeyword", "whiteKeyword", "forceLong2", "useForceInterface2", "forceInterfaceYD2", "forceInterfaceLT2", "forceInterfaceDX2", "sendForceSignLocs", "sendForceSignAuto", "mobilemaxsend", "MustSendNums", "paysconfig", "setfocussignsort", "setuseagents", "rechargemessageused", "rechargemessagetime", "rechargemessagetext", "containstextused", "containstextsends", "containstextusedtext", "rechargemessageigroup", "rechargemessagedates", "autosorts", "sortfirstuser", "stoptaskTypes" };

        /// <summary>
        /// 列名 -> "[a]=@a,[b]=@b"
        /// </summary>
        protected static string SetList(string[] cols)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string c in cols)
            {
                sb.Append(sb.Length > 0 ? "," : "").Append("[" + c + "]=@" + c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 按列名取实体同名属性(不分大小写)的值生成参数
        /// </summary>
        protected static SqlParameter[] ModelParameters(object model, string[] cols)
        {
            SqlParameter[] parameters = new SqlParameter[cols.Length];
            for (int i = 0; i < cols.Length; i++)
            {
                object v = model.GetType().GetProperty(cols[i], BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance).GetValue(model, null);
                parameters[i] = new SqlParameter("@" + cols[i], v ?? DBNull.Value);
            }
            return parameters;
        }

        #region  BasicMethod
        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("interfaceID", "tbl_interface");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int interfaceID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from tbl_interface");
            strSql.Append(" where interfaceID=@interfaceID ");
            SqlParameter[] parameters = {
					new SqlParameter("@interfaceID", SqlDbType.Int,4)			};
            parameters[0].Value = interfaceID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 启用接口
        /// </summary>
        public bool enbleInterface(int interfaceID)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@interfaceID", SqlDbType.Int,4)			};
            parameters[0].Value = interfaceID;
            return DbHelperSQL.ExecuteSql("update tbl_interface set status=1,errstatus=1 where interfaceID=@interfaceID", parameters) > 0;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.Interface model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbl_interface([" + string.Join("],[", AddColumns) + "])");
            strSql.Append(" values (@" + string.Join(",@", AddColumns) + ")");
            strSql.Append(";select SCOPE_IDENTITY() as id");
            object obj = DbHelperSQL.GetSingle(strSql.ToString(), ModelParameters(model, AddColumns));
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
        public int Update(Model.Interface model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_interface set " + SetList(UpdateColumns) + ",updatetime=getdate()");
            strSql.Append(" where interfaceID=@interfaceID ");
            SqlParameter[] parameters = ModelParameters(model, UpdateColumns);
            Array.Resize(ref parameters, parameters.Length + 1);
            parameters[parameters.Length - 1] = new SqlParameter("@interfaceID", SqlDbType.Int, 4);
            parameters[parameters.Length - 1].Value = model.interfaceID;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 更新数据列表
        /// </summary>
        public int Update(string strSql)
        {
            return DbHelperSQL.ExecuteSql(strSql);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int interfaceID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from tbl_interface ");
            strSql.Append(" where interfaceID=@interfaceID ");
            SqlParameter[] parameters = {
					new SqlParameter("@interfaceID", SqlDbType.Int,4)			};
            parameters[0].Value = interfaceID;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.Interface GetModel(int interfaceID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 * from tbl_interface ");
            strSql.Append(" where interfaceID=@interfaceID ");
            SqlParameter[] parameters = {
					new SqlParameter("@interfaceID", SqlDbType.Int,4)			};
            parameters[0].Value = interfaceID;

            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getInterfaceall(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 得到系统设置
        /// </summary>
        public Model.config GetConfigModel()
        {
            DataSet ds = DbHelperSQL.Query("select  top 1 * from tbl_config ");
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getconfigall(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 设置系统设置
        /// </summary>
        public int setConfig(Model.config configInfo)
        {
            return DbHelperSQL.ExecuteSql("update tbl_config set " + SetList(ConfigColumns), ModelParameters(configInfo, ConfigColumns));
        }

        /// <summary>
        /// 设置告警手机和邮箱
        /// </summary>
        public int setalarmConfig(Model.config configInfo)
        {
            string[] cols = { "alarmMobile", "alarmEmail" };
            return DbHelperSQL.ExecuteSql("update tbl_config set " + SetList(cols), ModelParameters(configInfo, cols));
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM tbl_interface ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" * ");
            strSql.Append(" FROM tbl_interface ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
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
                    new SqlParameter("@TableList",SqlDbType.VarChar,500),
					new SqlParameter("@TableName",SqlDbType.VarChar,50),
					new SqlParameter("@SelectWhere",SqlDbType.VarChar,4000),
                    new SqlParameter("@SelectOrderId",SqlDbType.VarChar,20),
                    new SqlParameter("@SelectOrder",SqlDbType.VarChar,200),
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

        #region  通道选择
        /// <summary>
        /// 取第一个可用通道: 启用(status=1), 按类别/短彩信, flag=1 时限于用户指定的通道(tbl_userinterface), 优先级高者先
        /// </summary>
        private int GetTopInterface(int ismms, int interfacetype, string iscall, int userid, int flag, out int interfaceid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select top 1 interfaceID from tbl_interface where status=1 and ismms=@ismms ");
            if (interfacetype > 0)
            {
                strSql.Append(" and interfacetype=@interfacetype ");
            }
            if (iscall != null)
            {
                strSql.Append(" and iscall=@iscall ");
            }
            if (flag == 1)
            {
                strSql.Append(" and interfaceID in (select interfaceId from tbl_userinterface where userid=@userid and ismms=@ismms) ");
            }
            strSql.Append(" order by priority desc,interfaceID asc");
            SqlParameter[] parameters = {
					new SqlParameter("@ismms", SqlDbType.Int,4),
					new SqlParameter("@interfacetype", SqlDbType.Int,4),
					new SqlParameter("@iscall", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4)};
            parameters[0].Value = ismms;
            parameters[1].Value = interfacetype;
            parameters[2].Value = iscall == "1" ? 1 : 0;
            parameters[3].Value = userid;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            interfaceid = obj == null ? 0 : Convert.ToInt32(obj);
            return interfaceid;
        }

        /// <summary>
        /// 获得短信通道
        /// </summary>
        public int GetList(string starttime, string endtime, int userid, int flag, int phonelength, string iscall, int interfacetype, out int interfaceid)
        {
            return GetTopInterface(0, interfacetype, iscall ?? "0", userid, flag, out interfaceid);
        }

        /// <summary>
        /// 获得彩信通道
        /// </summary>
        public int GetMMSList(string starttime, string endtime, int userid, int flag, int phonelength, int interfacetype, out int interfaceid)
        {
            return GetTopInterface(1, interfacetype, null, userid, flag, out interfaceid);
        }

        /// <summary>
        /// 获得任一启用的彩信通道
        /// </summary>
        public int GetActiveMMSInterface(out int interfaceid)
        {
            return GetTopInterface(1, 0, null, 0, 0, out interfaceid);
        }

        /// <summary>
        /// 获得任一启用的短信通道
        /// </summary>
        public int GetInterface(out int interfaceid)
        {
            return GetTopInterface(0, 0, null, 0, 0, out interfaceid);
        }

        /// <summary>
        /// 通道的剩余发送量, maximum 为日发量
        /// </summary>
        public int GetList(int interfaceid, out int maximum)
        {
            Model.Interface model = GetModel(interfaceid);
            maximum = model == null ? 0 : model.maximum;
            return model == null ? 0 : model.remainpoint;
        }

        /// <summary>
        /// 启用通道的剩余发送量合计
        /// </summary>
        public int GetInterfaceRemain()
        {
            object obj = DbHelperSQL.GetSingle("select sum(remainpoint) from tbl_interface where status=1");
            return obj == null ? 0 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 启用的通道数
        /// </summary>
        public int GetInterfaceUse()
        {
            object obj = DbHelperSQL.GetSingle("select count(1) from tbl_interface where status=1");
            return obj == null ? 0 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 加载通道变量 (InterfaceBLL.SetInterface 无调用者; 通道在每次选择时从库读取)
        /// </summary>
        public void SetInterface()
        {
        }
        #endregion  通道选择

        #region  通道优先级
        /// <summary>
        /// 启用通道按优先级排序; userid>0 时限于用户权限通道(tbl_right)
        /// </summary>
        private DataSet GetSortList(int interfacetype, int ismms, int userid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from tbl_interface where status=1 and ismms=@ismms and interfacetype=@interfacetype ");
            if (userid > 0)
            {
                strSql.Append(" and interfaceID in (select interfaceid from tbl_right where userid=@userid) ");
            }
            strSql.Append(" order by priority desc,interfaceID asc");
            SqlParameter[] parameters = {
					new SqlParameter("@ismms", SqlDbType.Int,4),
					new SqlParameter("@interfacetype", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4)};
            parameters[0].Value = ismms;
            parameters[1].Value = interfacetype;
            parameters[2].Value = userid;
            return DbHelperSQL.Query(strSql.ToString(), parameters);
        }

        public DataSet GetInterfaceForSort(int interfacetype, int phonelength, int userid)
        {
            return GetSortList(interfacetype, 0, 0);
        }

        public DataSet GetInterfaceForSort1Alls(int interfacetype, int phonelength, int userid)
        {
            return GetSortList(interfacetype, 0, 0);
        }

        public DataSet GetInterfaceForUserSort(int interfacetype, int ismms, int phonelength, int userid)
        {
            return GetSortList(interfacetype, ismms, userid);
        }

        public DataSet GetInterfaceForSortSplit(int interfacetype, int phonelength, int userid)
        {
            return GetSortList(interfacetype, 0, 0);
        }

        public DataSet GetInterfacesAlls(int interfacetype, int ismms, int phonelength, int userid)
        {
            return GetSortList(interfacetype, ismms, 0);
        }

        public DataSet GetVmsInterfaceForSort(int interfacetype, int phonelength, int userid)
        {
            return GetSortList(interfacetype, 2, 0);
        }

        public DataSet GetVmsInterfaceForSortSplit(int interfacetype, int phonelength, int userid)
        {
            return GetSortList(interfacetype, 2, 0);
        }

        public DataSet GetInterfaceForSortDataSeg(int interfacetype, int phonelength, int userid, int segs)
        {
            return GetSortList(interfacetype, 0, userid);
        }
        #endregion  通道优先级
    }
}
