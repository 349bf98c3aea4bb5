using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using Common;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:TblConfigReportDao (tbl_config_report 及按名传入的 tbl_config_report_vms 状态报告设置); 通道方法同 InterfaceDao
    /// </summary>
    public class TblConfigReportDao : InterfaceDao
    {
        /// <summary>
        /// 设置表的列: 实体除 id, updatetime 外的全部属性
        /// </summary>
        private static readonly string[] ReportColumns = typeof(Model.TblConfigReport).GetProperties().Select(p => p.Name).Where(n => n != "id" && n != "updatetime").ToArray();

        /// <summary>
        /// 获取配置信息
        /// </summary>
        public Model.TblConfigReport getConfigReportModel()
        {
            return getConfigReportModel("tbl_config_report");
        }

        /// <summary>
        /// 获取配置信息
        /// </summary>
        public Model.TblConfigReport getConfigReportModel(string table_name)
        {
            DataSet ds = DbHelperSQL.Query("select  top 1 * from " + table_name);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getTblConfigReporta(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 写入配置信息
        /// </summary>
        public int setConfigReport(Model.TblConfigReport configInfo)
        {
            return setConfigReport(configInfo, "tbl_config_report");
        }

        /// <summary>
        /// 写入配置信息
        /// </summary>
        public int setConfigReport(Model.TblConfigReport configInfo, string table_name)
        {
            SqlParameter[] parameters = ModelParameters(configInfo, ReportColumns);
            Array.Resize(ref parameters, parameters.Length + 1);
            parameters[parameters.Length - 1] = new SqlParameter("@id", SqlDbType.Int, 4);
            parameters[parameters.Length - 1].Value = configInfo.id;
            return DbHelperSQL.ExecuteSql("update " + table_name + " set " + SetList(ReportColumns) + ",updatetime=getdate() where id=@id", parameters);
        }
    }
}
