public partial class p2pimpexcel2 {
    
    /// <summary>
    /// file1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlInputFile file1;
    
    /// <summary>
    /// clientForm 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm clientForm;
}
