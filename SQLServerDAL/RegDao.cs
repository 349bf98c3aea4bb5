/*
 * Reads and saves the registration default settings kept in tbl_reg_model, going through
 * DbHelperSQL. Update writes every listed column at once from a Model.reg. GetModel reads the
 * first row and hands it to DataTablesHelper.getregalls for mapping, returning null when the table
 * is empty. Because Update sends every column, the model passed to it should carry all current
 * values, for instance one loaded by GetModel and then edited. Any field left at its default is
 * written as that default.
 */
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:reg
    /// </summary>
    public class RegDao
    {
        /// <summary>
        /// No state is held, so each call builds its own statement and stands alone.
        /// </summary>
        public RegDao()
        { }

        /// <summary>
        /// 更新注册默认设置
        /// </summary>
        public int Update(Model.reg model)
        {
            // The statement is built from many fragments. Each fragment ends with a comma or a
            // space, so the pieces join into one valid update.
            StringBuilder strSql = new StringBuilder();
            // There is no where clause, so every row in tbl_reg_model receives the same values.
            strSql.Append("update tbl_reg_model set ");
            strSql.Append("isopen=@isopen,useip=@useip,usephone=@usephone,point=@point,parentuserid=@parentuserid,");
            strSql.Append("payinfo=@payinfo,iscall=@iscall,islongsms=@islongsms,issub=@issub,charge=@charge,");
            strSql.Append("isstatus=@isstatus,isdownload=@isdownload,isauto=@isauto,deduct=@deduct,smslong=@smslong,");
            strSql.Append("usertype=@usertype,mmspoint=@mmspoint,ismms=@ismms,");
            strSql.Append("businessuserid=@businessuserid,financialuserid=@financialuserid,serviceuserid=@serviceuserid,");
            strSql.Append("isaudit=@isaudit,isalarm=@isalarm,isshowinterface=@isshowinterface,isrestore=@isrestore,");
            strSql.Append("subpackage=@subpackage,isuse=@isuse,isaccumulate=@isaccumulate,accumulate=@accumulate,");
            strSql.Append("previoustime=@previoustime,auditnum=@auditnum,isreissue=@isreissue,manageruserid=@manageruserid,");
            strSql.Append("priority=@priority,isresend=@isresend,deductstart=@deductstart,");
            strSql.Append("interfaceGroupId=@interfaceGroupId,interfaceMMSGroupId=@interfaceMMSGroupId,");
            // Each fragment must keep its separator. Dropping a comma at the end of any line would
            // run two assignments together and make the SQL invalid.
            strSql.Append("sendForceSign=@sendForceSign,forceSign=@forceSign, ");
            strSql.Append("iscollectwhite=@iscollectwhite,isusewhite=@isusewhite,price=@price,regmsg=@regmsg,");
            strSql.Append("isbtnfilter=@isbtnfilter,isbtnsecfilter=@isbtnsecfilter,isbtnsame=@isbtnsame,");
            strSql.Append("isqueryphone=@isqueryphone,isqueryvoucher=@isqueryvoucher,isfileresource=@isfileresource,");
            strSql.Append("isresource=@isresource,isordersms=@isordersms,isrepeat=@isrepeat, ");
            strSql.Append("mobilemaxsend=@mobilemaxsend, regvalicode=@regvalicode, ");
            // This is the last assignment, so it has no trailing comma. A column added after it
            // needs a comma here and a matching entry in the parameter array below.
            strSql.Append("sendusedmsg=@sendusedmsg, sendregsmsg=@sendregsmsg ");
            // Parameters are matched to the SQL by name, so order in this array does not affect
            // the result, but every @name in the statement needs an entry. Values are set inline
            // with object initializers rather than by index. TinyInt values must fit 0 to 255. The
            // VarChar sizes limit how much text is sent, for example 70 characters for forceSign
            // and 140 for regmsg.
            SqlParameter[] parameters = {
                    new SqlParameter("@isopen", SqlDbType.TinyInt,1) { Value = model.isopen },
                    new SqlParameter("@useip", SqlDbType.TinyInt,1) { Value = model.useip },
                    new SqlParameter("@usephone", SqlDbType.TinyInt,1) { Value = model.usephone },
                    new SqlParameter("@point", SqlDbType.Int,4) { Value = model.point },
                    new SqlParameter("@parentuserid", SqlDbType.Int,4) { Value = model.parentuserid },
                    new SqlParameter("@payinfo", SqlDbType.TinyInt,1) { Value = model.payinfo },
                    new SqlParameter("@iscall", SqlDbType.TinyInt,1) { Value = model.iscall },
                    new SqlParameter("@islongsms", SqlDbType.TinyInt,1) { Value = model.islongsms },
                    new SqlParameter("@issub", SqlDbType.TinyInt,1) { Value = model.issub },
                    new SqlParameter("@charge", SqlDbType.TinyInt,1) { Value = model.charge },
                    new SqlParameter("@isstatus", SqlDbType.TinyInt,1) { Value = model.isstatus },
                    new SqlParameter("@isdownload", SqlDbType.TinyInt,1) { Value = model.isdownload },
                    new SqlParameter("@isauto", SqlDbType.TinyInt,1) { Value = model.isauto },
                    new SqlParameter("@deduct", SqlDbType.Int,4) { Value = model.deduct },
                    new SqlParameter("@smslong", SqlDbType.Int,4) { Value = model.smslong },
                    new SqlParameter("@usertype", SqlDbType.TinyInt,1) { Value = model.usertype },
                    new SqlParameter("@mmspoint", SqlDbType.Int,4) { Value = model.mmspoint },
                    new SqlParameter("@ismms", SqlDbType.TinyInt,1) { Value = model.ismms },
                    new SqlParameter("@businessuserid", SqlDbType.Int,4) { Value = model.businessuserid },
                    new SqlParameter("@financialuserid", SqlDbType.Int,4) { Value = model.financialuserid },
                    new SqlParameter("@serviceuserid", SqlDbType.Int,4) { Value = model.serviceuserid },
                    new SqlParameter("@isaudit", SqlDbType.TinyInt,1) { Value = model.isaudit },
                    new SqlParameter("@isalarm", SqlDbType.TinyInt,1) { Value = model.isalarm },
                    new SqlParameter("@isshowinterface", SqlDbType.TinyInt,1) { Value = model.isshowinterface },
                    new SqlParameter("@isrestore", SqlDbType.TinyInt,1) { Value = model.isrestore },
                    new SqlParameter("@subpackage", SqlDbType.Int,4) { Value = model.subpackage },
                    new SqlParameter("@isuse", SqlDbType.TinyInt,1) { Value = model.isuse },
                    new SqlParameter("@isaccumulate", SqlDbType.TinyInt,1) { Value = model.isaccumulate },
                    new SqlParameter("@accumulate", SqlDbType.Int,4) { Value = model.accumulate },
                    new SqlParameter("@previoustime", SqlDbType.Int,4) { Value = model.previoustime },
                    new SqlParameter("@auditnum", SqlDbType.Int,4) { Value = model.auditnum },
                    new SqlParameter("@isreissue", SqlDbType.TinyInt,1) { Value = model.isreissue },
                    new SqlParameter("@manageruserid", SqlDbType.Int,4) { Value = model.manageruserid },
                    new SqlParameter("@priority", SqlDbType.Int,4) { Value = model.priority },
                    new SqlParameter("@isresend", SqlDbType.TinyInt,1) { Value = model.isresend },
                    new SqlParameter("@deductstart", SqlDbType.Int,4) { Value = model.deductstart },
                    new SqlParameter("@interfaceGroupId", SqlDbType.Int,4) { Value = model.interfaceGroupId },
                    new SqlParameter("@interfaceMMSGroupId", SqlDbType.Int,4) { Value = model.interfaceMMSGroupId },
                    new SqlParameter("@sendForceSign", SqlDbType.TinyInt,1) { Value = model.sendForceSign },
                    new SqlParameter("@forceSign", SqlDbType.VarChar,70) { Value = model.forceSign },
                    new SqlParameter("@iscollectwhite", SqlDbType.TinyInt,1) { Value = model.iscollectwhite },
                    new SqlParameter("@isusewhite", SqlDbType.TinyInt,1) { Value = model.isusewhite },
                    new SqlParameter("@price", SqlDbType.Int,4) { Value = model.price },
                    new SqlParameter("@regmsg", SqlDbType.VarChar,140) { Value = model.regmsg },
                    new SqlParameter("@isbtnfilter", SqlDbType.Int,4) { Value = model.isbtnfilter },
                    new SqlParameter("@isbtnsecfilter", SqlDbType.Int,4) { Value = model.isbtnsecfilter },
                    new SqlParameter("@isbtnsame", SqlDbType.Int,4) { Value = model.isbtnsame },
                    new SqlParameter("@isqueryphone", SqlDbType.Int,4) { Value = model.isqueryphone },
                    new SqlParameter("@isqueryvoucher", SqlDbType.Int,4) { Value = model.isqueryvoucher },
                    new SqlParameter("@isfileresource", SqlDbType.Int,4) { Value = model.isfileresource },
                    new SqlParameter("@isresource", SqlDbType.Int,4) { Value = model.isresource },
                    new SqlParameter("@isordersms", SqlDbType.Int,4) { Value = model.isordersms },
                    new SqlParameter("@isrepeat", SqlDbType.Int,4) { Value = model.isrepeat },
                    new SqlParameter("@mobilemaxsend", SqlDbType.Int,4) { Value = model.mobilemaxsend },
                    new SqlParameter("@regvalicode", SqlDbType.VarChar,256) { Value = model.regvalicode },
                    new SqlParameter("@sendusedmsg", SqlDbType.VarChar,512) { Value = model.sendusedmsg },
                    new SqlParameter("@sendregsmsg", SqlDbType.VarChar,512) { Value = model.sendregsmsg }
                    };

            // The helper's result for the update is returned directly; nothing here checks it.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到注册默认设置
        /// </summary>
        public Model.reg GetModel()
        {
            StringBuilder strSql = new StringBuilder();
            // The query takes no parameters. If the table holds more than one row, top 1 without
            // an order by returns whichever row the server picks.
            strSql.Append("select  top 1 * from tbl_reg_model ");
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The column-to-field mapping lives in DataTablesHelper.getregalls, so a new
                // setting column must be handled there as well as in Update.
                return DataTablesHelper.getregalls(ds.Tables[0].Rows[0]);
            }
            else
            {
                // An empty table yields null, so callers must check for null before reading any
                // setting.
                return null;
            }
        }
    }
}
