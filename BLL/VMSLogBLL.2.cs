namespace BLL
{
    /// <summary>
    /// vmslog (tbl_vms_log) under the name that vmsstatustask.aspx uses; it is VmsLogBLL.
    /// </summary>
    public class VMSLogBLL : VmsLogBLL
    {
    }
}
