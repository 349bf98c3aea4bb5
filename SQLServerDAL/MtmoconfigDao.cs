using System;
using System.Data;
using System.Data.SqlClient;
using Common;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:MtmoconfigDao (tbl_mtmoconfig 状态报告/上行处理设置); 通道方法同 InterfaceDao
    /// </summary>
    public class MtmoconfigDao : InterfaceDao
    {
        private static readonly string[] MtmoColumns = { "IsUsed", "dealsttime", "dealettime", "Delivered", "UNDelivered", "SUDelivered", "NOStatus", "RandomStart", "RandomBig", "TaskNum", "MobileRepeatSleepTime", "submitfailed", "reportsuccess", "reportfailed", "reportstarttime", "reportendestime", "UserID", "TaskID", "InterfaceID", "DeliveredStr", "UNDeliveredStr", "SUDeliveredStr" };

        /// <summary>
        /// 查询Mtmo设置
        /// </summary>
        public Model.mtmoconfig getmtmoconfigModel()
        {
            DataSet ds = DbHelperSQL.Query("select  top 1 * from tbl_mtmoconfig ");
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getmtmoconfigall(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 设置Mtmo设置
        /// </summary>
        public int setmtmoconfig(Model.mtmoconfig configInfo)
        {
            SqlParameter[] parameters = ModelParameters(configInfo, MtmoColumns);
            Array.Resize(ref parameters, parameters.Length + 1);
            parameters[parameters.Length - 1] = new SqlParameter("@id", SqlDbType.Int, 4);
            parameters[parameters.Length - 1].Value = configInfo.id;
            return DbHelperSQL.ExecuteSql("update tbl_mtmoconfig set " + SetList(MtmoColumns) + " where id=@id", parameters);
        }
    }
}
