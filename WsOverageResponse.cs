using System;
using System.Web;

/// <summary>
/// 剩余信息查询响应数据结构
/// </summary>
[Serializable]
public class WsOverageResponse
{
    /// <summary>
    /// Keep this public parameterless constructor, because the web service serializer requires it.
    /// </summary>
    public WsOverageResponse()
    {
    }

    /// <summary>
    /// ReturnStatus is a string, expected to be Success or Error. PayInfo is a string while Overage
    /// and SendTotal are ints, and nothing here ties them together.
    /// </summary>
    public WsOverageResponse(string returnStatus, string message, string payInfo, int overage, int sendTotal)
    {
        this.ReturnStatus = returnStatus;
        this.Message = message;
        this.PayInfo = payInfo;
        this.Overage = overage;
        this.SendTotal = sendTotal;
    }

    /// <summary>
    /// 返回状态，Success:发送成功，Error:发送失败
    /// </summary>
    public string ReturnStatus { set; get; }
    /// <summary>
    ///返回信息描述
    /// </summary>
    public string Message { set; get; }
    /// <summary>
    /// 付费条数（预付费剩余或后付费本月已使用）
    /// </summary>
    public string PayInfo { set; get; }
    /// <summary>
    /// 剩余条数
    /// </summary>
    public int Overage { set; get; }
    /// <summary>
    /// 本月发送总数(所有品牌，预付费不含测试营销)
    /// </summary>
    public int SendTotal { set; get; }
}
