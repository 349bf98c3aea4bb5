using System;
using System.Web;

/// <summary>
/// WsCallResponse 上行信息详细信息
/// </summary>
[Serializable]
public class WsCallBox
{
    /// <summary>
    /// Keep this public parameterless constructor, because the web service's XML serializer needs
    /// it to rebuild the type.
    /// </summary>
    public WsCallBox()
    {
    }
    /// <summary>
    /// ReceiveTime is stored as given and is never parsed or checked here.
    /// </summary>
    public WsCallBox(string mobile, int taskID, string content, string receiveTime, string extno)
    {
        this.Mobile = mobile;
        this.TaskID = taskID;
        this.Content = content;
        this.ReceiveTime = receiveTime;
        this.Extno = extno;
    }

    /// <summary>
    /// 上行成功的手机号码
    /// </summary>
    public string Mobile { set; get; }
    /// <summary>
    /// 上行对应的任务id
    /// </summary>
    public int TaskID { set; get; }
    /// <summary>
    /// 上行内容
    /// </summary>
    public string Content { set; get; }
    /// <summary>
    /// 上行接收时间
    /// </summary>
    public string ReceiveTime { set; get; }
    /// <summary>
    /// 扩展码
    /// </summary>
    public string Extno { set; get; }
}
