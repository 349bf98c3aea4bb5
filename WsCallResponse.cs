/*
 * Carries the result of an upstream-message query: an integer return code, a message and a list of
 * WsCallBox records, each holding one received message.
 */
using System;
using System.Collections.Generic;
using System.Web;

/// <summary>
/// WsCallResponse 上行记录响应格式
/// </summary>
[Serializable]
public class WsCallResponse
{
    public WsCallResponse()
    {
    }
    /// <summary>
    /// CallList stays null with this constructor, so code reading it must test for null before
    /// iterating.
    /// </summary>
    public WsCallResponse(int returnStatus, string message)
    {
        this.ReturnStatus = returnStatus;
        this.Message = message;
    }
    public WsCallResponse(int returnStatus, string message, List<WsCallBox> callList)
    {
        this.ReturnStatus = returnStatus;
        this.Message = message;
        this.CallList = callList;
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
    /// 上行详细信息列表
    /// </summary>
    public List<WsCallBox> CallList { set; get; }
}
