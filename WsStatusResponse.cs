/*
 * Carries the result of a status-report query: an integer return code, a message and a list of
 * WsStatusBox records, each reporting success or failure for one number.
 */
using System;
using System.Collections.Generic;
using System.Web;

/// <summary>
/// WsStatusResponse 状态报告响应格式
/// </summary>
[Serializable]
public class WsStatusResponse
{
    public WsStatusResponse()
    {
    }
    /// <summary>
    /// StatusList stays null with this constructor, so code reading it must test for null before
    /// iterating.
    /// </summary>
    public WsStatusResponse(int returnStatus, string message)
    {
        this.ReturnStatus = returnStatus;
        this.Message = message;
    }
    public WsStatusResponse(int returnStatus, string message, List<WsStatusBox> statusList)
    {
        this.ReturnStatus = returnStatus;
        this.Message = message;
        // Stores the caller's list itself, so later changes to that list show through StatusList.
        this.StatusList = statusList;
    }

    /// <summary>
    /// 返回码
    /// </summary>
    public int ReturnStatus { set; get; }
    /// <summary>
    /// 返回消息
    /// </summary>
    public string Message { set; get; }
    /// <summary>
    /// 状态报告详细信息列表
    /// </summary>
    public List<WsStatusBox> StatusList { set; get; }
}
