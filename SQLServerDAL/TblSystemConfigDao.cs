namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:TblSystemConfigDao. TblSystemConfigBLL 由 TblExconfigParamsBLL 复制而来,
    /// 用同一实体 Model.TblExconfigParams, 方法同 TblExconfigParamsDao
    /// </summary>
    public class TblSystemConfigDao : TblExconfigParamsDao
    {
    }
}
