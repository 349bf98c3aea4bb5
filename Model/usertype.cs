namespace Model
{
    /// <summary>
    /// tbl_user.usertype codes (1 业务员/客户经理 businessuserid, 2 客服 serviceuserid, 3 财务 financialuserid,
    /// 4 直接客户, 5 间接客户, 6 客户经理/业务经理 manageruserid), as the pages compare them. Pages name them three ways.
    /// </summary>
    public static class usertype
    {
        public const int 客户经理 = 1;
        public const int 客服 = 2;
        public const int 财务 = 3;
        public const int 全国代理商 = 4;
        public const int 地方代理商 = 5;
        public const int 业务经理 = 6;
    }

    public enum UserTypeEnum
    {
        BusinessUser = 1,
        BusinessServiceUser = 2,
        RealTimeManageUser = 3,
        ManageUser = 6
    }

    public static class codedic
    {
        public enum UserType
        {
            downlevel = 1,
            servicestation = 2,
            gd = 3,
            manageruser = 6
        }
    }
}
