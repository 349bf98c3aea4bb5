/// <summary>
///DataDel 数据清理
/// </summary>
public partial class dataDel : RightCheck.RightCheckClass
{
    /// <summary>
    /// Empty constructor; the page's checkright gates on each purge form come from RightCheckClass.
    /// </summary>
    public dataDel() { }
}
