/*
 * Forwards mail-interface settings to one SQLServerDAL.SmtpConfigDao. GetSmtpConfigModel reads a
 * Model.SmtpConfig without any key, and setSmtpConfig writes one back, returning the DAO's int.
 */
using LTP.Common;

namespace BLL
{
   public class SmtpConfigBLL
    {
        private readonly SQLServerDAL.SmtpConfigDao dal = new SQLServerDAL.SmtpConfigDao();
        public SmtpConfigBLL()
        { }
        /// <summary>
        /// 获得邮件接口数据
        /// </summary>
        public Model.SmtpConfig GetSmtpConfigModel()
        {
            return dal.GetConfigModel();
        }
        public int setSmtpConfig(Model.SmtpConfig smtpConfig)
        {
            return dal.setConfig(smtpConfig);
        }
    }
}
