using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web.SessionState;

namespace Common
{
    /// <summary>
    /// 页面基类：权限判断与应用程序中缓存的配置、屏蔽词。
    /// 无权限时的提示与跳转由各页面自己处理。
    /// </summary>
    public class Base : System.Web.UI.Page, IRequiresSessionState
    {
        /// <summary>
        /// 当前用户是否有菜单权限 rightCode。
        /// 客户(usertype 4、5)的权限是登录时存入 Session["userright"] 的客户菜单(tbl_usermenu_client)；
        /// 管理用户的权限是其管理菜单(tbl_usermenu)，首次判断时读入 Session["managerright"]。
        /// </summary>
        public bool checkright(int rightCode)
        {
            Model.user u = Session["userinfo"] as Model.user;
            if (u == null)
            {
                return false;
            }
            if (u.usertype == 4 || u.usertype == 5)
            {
                return checknewright(rightCode);
            }
            Dictionary<int, int> rights = Session["managerright"] as Dictionary<int, int>;
            if (rights == null)
            {
                rights = new Dictionary<int, int>();
                SqlParameter[] parameters = { new SqlParameter("@userid", SqlDbType.Int) };
                parameters[0].Value = u.userid;
                DataSet ds = DbHelperSQL.Query("select menuid from tbl_usermenu where userid=@userid", parameters);
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    int menuid = Convert.ToInt32(row["menuid"]);
                    rights[menuid] = menuid;
                }
                Session["managerright"] = rights;
            }
            return rights.ContainsKey(rightCode);
        }

        /// <summary>
        /// 业务(1)、客服(2)、客户经理(6)只管理自己名下客户的记录：列表页按此范围列出，删除也只在此范围内。
        /// </summary>
        public string userScope()
        {
            Model.user u = Session["userinfo"] as Model.user;
            if (u != null && u.usertype == UserType.business)
            {
                return " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
            }
            if (u != null && u.usertype == UserType.service)
            {
                return " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
            }
            if (u != null && u.usertype == UserType.manager)
            {
                return " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
            }
            return "";
        }

        /// <summary>
        /// 当前用户可查看、修改的用户：自己；员工为 userScope 范围内的客户，管理员全部；客户(4、5)只有自己。
        /// </summary>
        public bool isOwnUser(int userid)
        {
            Model.user u = Session["userinfo"] as Model.user;
            if (userid == u.userid)
            {
                return true;
            }
            return u.usertype != 4 && u.usertype != 5 && DbHelperSQL.Exists("select count(1) from tbl_user where userid=@userid" + userScope(), new SqlParameter("@userid", userid));
        }

        /// <summary>
        /// 当前用户可管理的下级账户(下级账户列表 subuser.aspx 的范围)：客户(4、5)自己的下级，
        /// 员工名下客户(businessuserid、financialuserid、serviceuserid、manageruserid)的下级，管理员全部。
        /// </summary>
        public bool isSubUser(int userid)
        {
            Model.user u = Session["userinfo"] as Model.user;
            string owner = u.usertype == UserType.business ? "businessuserid" : u.usertype == UserType.finance ? "financialuserid" : u.usertype == UserType.service ? "serviceuserid" : u.usertype == UserType.manager ? "manageruserid" : "";
            string scope = u.usertype == 4 || u.usertype == 5 ? " and parentuserid=@myuserid" : owner != "" ? " and parentuserid in(select userid from tbl_user where " + owner + "=@myuserid)" : "";
            return DbHelperSQL.Exists("select count(1) from tbl_user where userid=@userid" + scope, new SqlParameter("@userid", userid), new SqlParameter("@myuserid", u.userid));
        }

        /// <summary>
        /// 员工列表(manager.aspx)里当前用户自己添加的下级员工
        /// </summary>
        public bool isOwnStaff(int userid)
        {
            Model.user u = Session["userinfo"] as Model.user;
            return DbHelperSQL.Exists("select count(1) from tbl_user where userid=@userid and usertype in(1,2,3,0,6) and parentuserid=@myuserid", new SqlParameter("@userid", userid), new SqlParameter("@myuserid", u.userid));
        }

        /// <summary>
        /// 待发任务列表(parentdstask、parentdfmmstask)的范围：员工为其名下客户及自己的任务，管理员全部
        /// </summary>
        public string taskScope()
        {
            Model.user u = Session["userinfo"] as Model.user;
            string owner = u.usertype == UserType.business ? "businessuserid" : u.usertype == UserType.finance ? "financialuserid" : u.usertype == UserType.service ? "serviceuserid" : u.usertype == UserType.manager ? "manageruserid" : "";
            return owner == "" ? "" : " and userid in(select userid from tbl_user where " + owner + "=" + u.userid + " or userid=" + u.userid + ")";
        }

        /// <summary>
        /// 任务表(table)里的这个任务是否在列表的范围(scope：userScope、taskScope 等)内
        /// </summary>
        public bool taskInScope(string table, int taskid, string scope)
        {
            return DbHelperSQL.Exists("select count(1) from " + table + " where taskid=@taskid" + scope, new SqlParameter("@taskid", taskid));
        }

        /// <summary>
        /// 彩信帧的图片、音频只取自 mmsfile 下：上传的素材(mmsfile/res)与载入彩信时取出的帧(mmsfile/temp)
        /// </summary>
        protected string MapMediaPath(string relativePath)
        {
            string baseDir = Path.GetFullPath(Server.MapPath("mmsfile")).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Server.MapPath(relativePath));
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("无效的文件路径");
            }
            return fullPath;
        }

        /// <summary>
        /// 当前客户是否有客户菜单权限 rightCode(登录时存入 Session["userright"])
        /// </summary>
        public bool checknewright(int rightCode)
        {
            Dictionary<int, int> rights = Session["userright"] as Dictionary<int, int>;
            return rights != null && rights.ContainsKey(rightCode);
        }

        /// <summary>
        /// 获取服务器配置信息(Globals 启动时读入 Application["config"])
        /// </summary>
        public Model.config getConfigInfo()
        {
            Application.Lock();
            Model.config configInfo = (Model.config)Application["config"];
            Application.UnLock();
            return configInfo;
        }

        /// <summary>
        /// 获取屏蔽字(Globals 启动时读入 Application["keyword"])：通道id => {0:普通屏蔽词, 1:RegexpTester}
        /// </summary>
        public Dictionary<long, Dictionary<int, object>> getMyKeyword()
        {
            Application.Lock();
            Dictionary<long, Dictionary<int, object>> keywordDic = (Dictionary<long, Dictionary<int, object>>)Application["keyword"];
            Application.UnLock();
            return keywordDic;
        }
    }
}
