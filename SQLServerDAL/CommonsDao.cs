namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:CommonsDao (CommonsBLL 持有而未调用其成员)
    /// </summary>
    public class CommonsDao
    {
    }
}
