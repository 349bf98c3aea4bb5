using System;
using System.Web;

/// <summary>
/// 发送响应返回数据结构
/// </summary>
[Serializable]
public class WsSendResponse
{
    /// <summary>
    /// Keep this public parameterless constructor, because the web service serializer requires it.
    /// </summary>
    public WsSendResponse()
    {
    }

    /// <summary>
    /// Nothing here enforces that RemainPoint is 0 on Error. Code that builds an Error response
    /// must pass 0 itself.
    /// </summary>
    public WsSendResponse(string returnStatus, string message, int remainPoint, int taskID, int successCounts)
    {
        this.ReturnStatus = returnStatus;
        this.Message = message;
        this.RemainPoint = remainPoint;
        this.TaskID = taskID;
        this.SuccessCounts = successCounts;
    }

    /// <summary>
    /// 返回状态，Success:发送成功，Error:发送失败
    /// </summary>
    public string ReturnStatus { set; get; }
    /// <summary>
    /// 返回提示字符串
    /// </summary>
    public string Message { set; get; }
    /// <summary>
    /// 返回余额,当返回Error时，余额为0
    /// </summary>
    public int RemainPoint { set; get; }
    /// <summary>
    /// 返回本批提交的任务编号
    /// </summary>
    public int TaskID { set; get; }
    /// <summary>
    /// 返回成功条数
    /// </summary>
    public int SuccessCounts { set; get; }
}
