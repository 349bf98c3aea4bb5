/*
 * Sets up starting data for a new user in two SQL statements: it inserts a default group owned by
 * userid, then copies the menu rights of the account in userinfo to userid.
 */
using Common;

namespace BLL
{
    public class CommonsBLL
    {
        private readonly SQLServerDAL.CommonsDao dal = new SQLServerDAL.CommonsDao();
        public CommonsBLL()
        { }

        /// <summary>
        /// 添加用户时操作表
        /// </summary>
        public void adduser(int userid, Model.user userinfo)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();

            //插入默认分组
            strSql.Append("insert into tbl_group ");
            // The group gets the fixed name below, an empty groupgreet, codees -2, parentscodees 0
            // and levels 1; userid is appended straight into the SQL text.
            strSql.Append("(groupname, userid, groupgreet, codees, parentscodees, levels) ");
            strSql.Append("values ");
            strSql.Append("('不归属组', ");
            strSql.Append(userid).Append(", ");
            strSql.Append("'', -2, 0, 1)");
            DbHelperSQL.ExecuteSql(strSql.ToString());

            //插入用户菜单表
            strSql = new System.Text.StringBuilder();
            strSql.Append("insert into tbl_usermenu_client ");
            strSql.Append("(menuid, userid) ");
            // The source rows belong to userinfo.userid, not the userid parameter: every menuid
            // that account holds, except 905 and 906, is inserted again under userid.
            strSql.Append("select menuid, ").Append(userid).Append(" ");
            strSql.Append("from tbl_usermenu_client ");
            strSql.Append("where userid=").Append(userinfo.userid).Append(" ");
            strSql.Append("and menuid not in (905, 906) ");
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }
        
    }
}
