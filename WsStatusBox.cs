using System;
using System.Web;

/// <summary>
/// WsStatusResponse 状态报告详细信息
/// </summary>
[Serializable]
public class WsStatusBox
{
    /// <summary>
    /// Keep this public parameterless constructor, because XML serialization needs it.
    /// </summary>
    public WsStatusBox()
    {
    }
    /// <summary>
    /// Status is expected to be 0 for success or 1 for failure, but other values are not rejected.
    /// ErrorCode only matters on failure and may be null or empty otherwise.
    /// </summary>
    public WsStatusBox(string mobile, int taskID, int status, string receiveTime, string errorCode, string extno)
    {
        this.Mobile = mobile;
        this.TaskID = taskID;
        this.Status = status;
        this.ReceiveTime = receiveTime;
        this.ErrorCode = errorCode;
        this.Extno = extno;
    }

    /// <summary>
    /// 状态报告对应的手机号码
    /// </summary>
    public string Mobile { set; get; }
    /// <summary>
    /// 状态报告对应的任务id
    /// </summary>
    public int TaskID { set; get; }
    /// <summary>
    /// 状态报告 0:发送成功 1:发送失败
    /// </summary>
    public int Status { set; get; }
    /// <summary>
    /// 状态报告接收时间
    /// </summary>
    public string ReceiveTime { set; get; }
    /// <summary>
    /// 发送失败时的失败详情
    /// </summary>
    public string ErrorCode { set; get; }
    /// <summary>
    /// 扩展码
    /// </summary>
    public string Extno { set; get; }
}
