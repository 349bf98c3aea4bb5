namespace Common
{
    /// <summary>
    /// 公共参数
    /// </summary>
    public class CommonsParamatersHelper
    {
        #region 变更通知类型(tbl_notify.notify_type)
        /// <summary>系统配置(config)变更</summary>
        public const int SMS_NOTICE_FILTER_SYSCLIENTSITE = 1;
        /// <summary>系统配置分类变更</summary>
        public const int SMS_NOTICE_FILTER_SYSCONFIGSORT = 2;
        /// <summary>屏蔽词变更</summary>
        public const int SMS_NOTICE_FILTER_WORDNOALLS = 3;
        /// <summary>分类屏蔽词变更</summary>
        public const int SMS_NOTICE_FILTER_WORDSNOUSEFORSORT = 4;
        /// <summary>号段/白名单内容分类变更</summary>
        public const int SMS_NOTICE_FILTER_CONTENTSORT = 5;
        /// <summary>大黑名单变更</summary>
        public const int SMS_NOTICE_FILTER_LARGEBALCK = 6;
        /// <summary>大白名单变更</summary>
        public const int SMS_NOTICE_FILTER_LARGEWHITES = 7;
        #endregion

        #region 每页条数
        public const int SMS_WEB_PAGES_PAGES80S = 80;
        public const int SMS_WEB_PAGES_PAGES200S = 200;
        public const int SMS_WEB_PAGES_PAGES10000S = 10000;
        #endregion

        #region 号码所属运营商
        /// <summary>全网</summary>
        public const int SITE_INTERFACE_MOBILE_CHINAWHOLES = 0;
        public const int SITE_INTERFACE_MOBILE_CHINAMOBILE = 1;
        public const int SITE_INTERFACE_MOBILE_CHINAUNICOM = 2;
        public const int SITE_INTERFACE_MOBILE_CHINATELCOM = 3;
        #endregion

        /// <summary>
        /// 系统管理员用户id
        /// </summary>
        public const int SMS_SYS_USER_ADMINS = 10;

        #region SmSWmgwWebService 接口错误码(负数，与余额、流水号区分)
        /// <summary>参数为空或非法</summary>
        public const int SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100001 = -100001;
        /// <summary>提交失败</summary>
        public const int SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 = -100102;
        /// <summary>帐号或密码错误</summary>
        public const int SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110001 = -110001;
        /// <summary>提交内容为空</summary>
        public const int SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110002 = -110002;
        /// <summary>余额不足</summary>
        public const int SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110003 = -110003;
        /// <summary>用户不存在</summary>
        public const int SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110006 = -110006;
        /// <summary>号码或内容格式错误</summary>
        public const int SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110009 = -110009;
        #endregion

        #region 接口返回码与状态
        public const string RETURN_REG_CODE_101 = "101";
        public const string RETURN_COMMON_CODE_10 = "10";
        public const string RETURN_COMMON_CODE_20 = "20";
        public const string RETURN_COMMON_CODE_SUCCESS = "Success";
        public const string RETURN_COMMON_CODE_FAILED = "Faild";
        #endregion
    }

    /// <summary>
    /// 表名
    /// </summary>
    public class TableName
    {
        public const string user = "tbl_user";
    }

    /// <summary>
    /// 字段名
    /// </summary>
    public class DbFields
    {
        public class User
        {
            public const string businessuserid = "businessuserid";
            public const string financialuserid = "financialuserid";
            public const string serviceuserid = "serviceuserid";
            public const string manageruserid = "manageruserid";
        }
    }

    /// <summary>
    /// 管理用户类型(tbl_user.usertype)；与 int 直接比较，故为常量
    /// 1 业务(businessuserid)，2 客服/服务(serviceuserid)，3 财务(financialuserid)，6 经理(manageruserid)
    /// </summary>
    public class UserType
    {
        public const int business = 1;
        public const int service = 2;
        public const int finance = 3;
        public const int manager = 6;
        public const int 业务员 = 1;
        public const int 客户经理 = 1;
        public const int 业务代表 = 2;
        public const int 服务商 = 2;
        public const int 财务 = 3;
        public const int 区域经理 = 6;
        public const int 产品经理 = 6;
    }

    /// <summary>
    /// 管理用户类型(tbl_user.usertype)
    /// </summary>
    public enum usertypeStatus
    {
        商务 = 1,
        代理商 = 2,
        经理 = 6
    }

    /// <summary>
    /// 管理用户类型(tbl_user.usertype)
    /// </summary>
    public enum usertype
    {
        管理员 = 1,
        客服 = 2,
        财务 = 3,
        服务器维护 = 6
    }

    /// <summary>
    /// 任务审核状态(isaudit)：0待审核 1自动通过 2手动通过 3审核不通过 4待鉴定
    /// </summary>
    public enum CheckType
    {
        checkno = 3
    }

    /// <summary>
    /// 客户管理的权限(菜单id，tbl_menu)
    /// </summary>
    public enum EN_Rights
    {
        客户管理 = 41,
        客户管理_查看极简模式 = 410,
        客户管理_查看 = 411,
        客户管理_编辑 = 413,
        客户管理_彩信充值 = 414,
        客户管理_短信充值 = 415,
        客户管理_后台登录 = 4112,
        客户管理_编辑极简模式 = 4113,
        客户管理_语音充值 = 4114,
        客户管理_发送余额提醒 = 4115,
        客户管理_下级 = 42,
        客户管理_转移下级 = 4202,
        客户管理_编辑权限 = 41091,
        客户管理_同步权限 = 41092
    }

    /// <summary>
    /// 权限码
    /// </summary>
    public enum RIGHTCODE
    {
        /// <summary>系统管理员用户id</summary>
        ADMINRIGHT = 10,
        /// <summary>号段内容添加(菜单id)</summary>
        QX_CONTENT_ADD = 237
    }

    public class EnumManager
    {
        /// <summary>
        /// 菜单id
        /// </summary>
        public enum MenuTypes
        {
            回复查询 = 25
        }
    }

    public class CommonEnum
    {
        /// <summary>
        /// 菜单id
        /// </summary>
        public enum MenuNumberEnum
        {
            网站资源文件夹副本 = 211
        }
    }
}

/// <summary>
/// 菜单权限id
/// </summary>
public enum EnumPromissions
{
    /// <summary>白名单</summary>
    Supersms = 63
}
