/*
 * Reads and writes the SMTP sending configuration kept in tbl_smtp_config. setConfig overwrites
 * every row of the table with the model's values. GetConfigModel reads the first row back into a
 * model and fills in defaults where columns are NULL. The class holds no state, so the two calls
 * can run in any order.
 */
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;

namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:SmtpConfig
	/// </summary>
	public class SmtpConfigDao
	{
		public SmtpConfigDao()
		{}

        /// <summary>
        /// 修改基础配置
        /// </summary>
        /// <param name="smtpConfig"></param>
        /// <returns></returns>
        public int setConfig(Model.SmtpConfig smtpConfig)
        {
            StringBuilder strSql = new StringBuilder();
            // The update has no where clause, so every row is set to the same values, which treats
            // the table as one configuration record. ErrorMsg is not among the columns set, so its
            // stored value survives this call.
            strSql.Append("update tbl_smtp_config set formEmail=@formEmail,fromName=@fromName,smtpName=@smtpName,smtpPwd=@smtpPwd,smtpPort=@smtpPort,smtpHost=@smtpHost,useState=@useState,sendAsync=@sendAsync,useSSL=@useSSL,isUse=@isUse ");
             SqlParameter[] parameters = {
					new SqlParameter("@formEmail", SqlDbType.VarChar,128),
					new SqlParameter("@fromName", SqlDbType.VarChar,128),
					new SqlParameter("@smtpName", SqlDbType.VarChar,128),
					new SqlParameter("@smtpPwd", SqlDbType.VarChar,128),
					new SqlParameter("@smtpPort", SqlDbType.VarChar,128),
                    new SqlParameter("@smtpHost", SqlDbType.VarChar,128),
                    new SqlParameter("@useState", SqlDbType.Int,4),
                    new SqlParameter("@sendAsync", SqlDbType.Int,4),
                    new SqlParameter("@useSSL", SqlDbType.Int,4),
                    new SqlParameter("@isUse", SqlDbType.Int,4)
                                        };
            parameters[0].Value = smtpConfig.FormEmail;
            parameters[1].Value = smtpConfig.FromName;
            parameters[2].Value = smtpConfig.SmtpName;
            parameters[3].Value = smtpConfig.SmtpPwd;
            // SmtpPort is sent as VarChar, although GetConfigModel parses it back with int.Parse.
            parameters[4].Value = smtpConfig.SmtpPort;
            parameters[5].Value = smtpConfig.SmtpHost;
            parameters[6].Value = smtpConfig.UseState;
            parameters[7].Value = smtpConfig.SendAsync;
            parameters[8].Value = smtpConfig.UseSSL;
            parameters[9].Value = smtpConfig.IsUse;
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.SmtpConfig GetConfigModel()
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 * from tbl_smtp_config ");
            SqlParameter[] parameters = new SqlParameter[0];

            // The model is created up front and returned even when the table is empty, so this
            // method never returns null; an empty table yields a model with only its constructor
            // defaults.
            Model.SmtpConfig model = new Model.SmtpConfig();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A NULL isUse arrives as DBNull, whose ToString() is empty, and is stored as 0.
                if (ds.Tables[0].Rows[0]["isUse"].ToString() != "")
                {
                    model.IsUse = int.Parse(ds.Tables[0].Rows[0]["isUse"].ToString());
                }
                else
                {
                    model.IsUse = 0;
                }       
                model.FormEmail = ds.Tables[0].Rows[0]["FormEmail"].ToString();
                model.FromName = ds.Tables[0].Rows[0]["FromName"].ToString();
                model.SmtpName = ds.Tables[0].Rows[0]["SmtpName"].ToString();
                model.SmtpPwd = ds.Tables[0].Rows[0]["SmtpPwd"].ToString();
                model.ErrorMsg = ds.Tables[0].Rows[0]["ErrorMsg"].ToString();
                if (ds.Tables[0].Rows[0]["SmtpPort"].ToString() != "")
                {
                    model.SmtpPort =int.Parse(ds.Tables[0].Rows[0]["SmtpPort"].ToString());
                }
                else
                {
                    // A NULL SmtpPort falls back to 25, the standard SMTP port.
                    model.SmtpPort = 25;
                }            
                model.SmtpHost = ds.Tables[0].Rows[0]["SmtpHost"].ToString();
                // useState, sendAsync and useSSL have no fallback, so a NULL leaves whatever value
                // a new SmtpConfig already holds.
                if (ds.Tables[0].Rows[0]["useState"].ToString() != "")
                {
                    model.UseState = int.Parse(ds.Tables[0].Rows[0]["useState"].ToString());
                }
                if (ds.Tables[0].Rows[0]["sendAsync"].ToString() != "")
                {
                    model.SendAsync = int.Parse(ds.Tables[0].Rows[0]["sendAsync"].ToString());
                }
                if (ds.Tables[0].Rows[0]["useSSL"].ToString() != "")
                {
                    model.UseSSL = int.Parse(ds.Tables[0].Rows[0]["useSSL"].ToString());
                }
            }
            return model;
        }
	}
}
